/*
 * Bundles a text color, an outline flag and an icon for a message, with shared Warning and Default
 * presets.
 */
using UnityEngine;

public class MessageStyle
{
	public static MessageStyle Warning = new MessageStyle(Color.yellow, true, MessageIcon.Warning);
	public static MessageStyle Default = new MessageStyle();
		
	public bool outline;
	public Color color;
	public MessageIcon icon;
	
	/// <summary>
	/// The default style is white, outlined and has no icon.
	/// </summary>
	public MessageStyle()
	{
		color = Color.white;
		outline = true;
		icon = MessageIcon.None;
	}
	
	public MessageStyle(Color color, bool outline, MessageIcon icon)
	{
		this.color = color;
		this.outline = outline;
		this.icon = icon;
	}
}
