/*
 * A waypoint that shows a sprite-font label picked from the Message enum. The label's alpha
 * follows the waypoint's visibility, and the chosen message is written to and read from the level
 * element parameters.
 */
using UnityEngine;
using ParkingGame.UI;

namespace ParkingGame.Waypoints {
	public class LabeledWaypoint : Waypoint {

		public enum Message
		{
			Message1,
			Message2,
			Message3
		}

		public Message message;
		public exSpriteFont font;

		#region Unity Methods

		protected override void Start ()
		{
		    base.Start();

			switch(message)
			{
			case Message.Message1:
				font.text = "Msg 1";
				break;
			case Message.Message2:
				font.text = "Msg 2";
				break;
			case Message.Message3:
				font.text = "Msg 3";
				break;
			}
			
			// Inverts the waypoint's scale so the label keeps its size: a waypoint scale of 2
			// gives a label scale of 0.5.
			font.transform.localScale = new Vector3(1/transform.localScale.x, 1/transform.localScale.y, 1/transform.localScale.z);
		}
		#endregion
		public override void VisitWaypoint ()
		{
			base.VisitWaypoint ();
		}
		public override void SetActive (float visibility)
		{
			base.SetActive (visibility);
			Color topColor = font.topColor;
			topColor.a = visibility;
			font.topColor = topColor;
			
			Color botColor = font.botColor;
			botColor.a = visibility;
			font.botColor = botColor;
			
			// At zero visibility the label object is deactivated; any positive visibility
			// reactivates it if needed.
			if(visibility == 0)
				font.gameObject.SetActive(false);
			else if(!font.gameObject.activeInHierarchy)
				font.gameObject.SetActive(true);
		}
		
		#region ISerializableLevelElement implementation
		
		protected override void ElementParametersSaving ()
		{
			base.ElementParametersSaving ();
			
			elementParameters["message"] = message;
		}
		
		protected override void ElementParametersLoaded ()
		{
			base.ElementParametersLoaded ();
			
			// The cast expects the stored value to be a Message, as saving writes it.
			message = (Message)elementParameters["message"];
		}
		
		#endregion
	}
}
