/*
 * Data objects for a Facebook invitable friends result: paging plus a list of friends, each with
 * an id, a name and a picture whose data holds a url and a silhouette flag.
 */
namespace Prime31
{
	public class FacebookInvitableFriendsResult : FacebookBaseDTO
	{
		public FacebookResultsPaging paging;
		/// <summary>
		/// Starts as an empty list rather than null.
		/// </summary>
		public System.Collections.Generic.List<FacebookInvitableFriend> data = new System.Collections.Generic.List<FacebookInvitableFriend>();
	}

	public class FacebookInvitableFriend : FacebookBaseDTO
	{
		public class Data : FacebookBaseDTO
		{
			public bool is_silhouette;
			public string url;
		}
		
		public class Picture : FacebookBaseDTO
		{
			public FacebookInvitableFriend.Data data;
		}
		
		public string id;
		public string name;
		public FacebookInvitableFriend.Picture picture;
	}
}
