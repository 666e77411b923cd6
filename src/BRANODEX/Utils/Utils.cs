/*
 * Provides an extension method that joins a list's items into one delimited string.
 */
using System.Collections.Generic;
using System.Text;


namespace BRANODEX.Utils
{
	public static class Utils
	{
		public static string ListToDelimitedString<T>( this List<T> list, char delimiter = ',' )
		{
			var sb = new StringBuilder();

			for( var i = 0; i < list.Count; i++ )
			{
				sb.Append( list[i] );

				// No delimiter is added after the last item, so [1,2,3] gives "1,2,3" and an empty
				// list returns an empty string.
				if( i != list.Count - 1 )
				{
					sb.Append( delimiter );
				}
			}

			return sb.ToString();
		}
	}
}
