using UnityEngine;
using System.Collections;

/// <summary>
/// Class which controls the message bubble. Has all functionality needed for displaying, animating and hiding the bubble
/// </summary>
public class MessageBubble : MonoBehaviour
{
    /// <summary>
    /// Gets or sets the border , value corresponds to where we want to place the message bubble
    /// </summary>
    /// <value>
    /// The border.
    /// </value>
    public exSpriteBorder border;
    /// <summary>
    /// Gets or sets the containign message text
    /// </summary>
    /// <value>
    /// The font.
    /// </value>
    public exSpriteFont font;
    /// <summary>
    /// Gets or sets the animation controller for going off screen
    /// </summary>
    /// <value>
    /// The offscreen animation.
    /// </value>
    public GameObjectAnimation offscreenAnimation;
    /// <summary>
    /// Gets or sets the animation controller for idle mode
    /// </summary>
    /// <value>
    /// The idle animation.
    /// </value>
    public GameObjectAnimation idleAnimation;
    /// <summary>
    /// Gets or sets the margin , value corresponds to where we want to place the message bubble
    /// </summary>
    /// <value>
    /// The margin.
    /// </value>
	public Vector2 margin;
	
    /// <summary>
    /// Displays the message when called
    /// </summary>
    /// <param name='text'>
    /// text to be displayed
    /// </param>
    /// <param name='duration'>
    /// duration for which text and bubble will be visible
    /// </param>
	public void DisplayMessage(string text, float duration)
	{
		font.text = text;
		// The bounding rect is measured only after Commit, so the text must be committed before
		// sizing the border.
		font.Commit();
        // The font bounds are multiplied by 10 to reach border units, and the collider below
        // divides by 10 again, so both stay the same size. For example, a width of 12 with
        // margin.x of 20 gives a border width of 140 and a collider width of 14.
        border.width = font.boundingRect.width*10f + margin.x;
		border.height = font.boundingRect.height * 10f + margin.y;
	    BoxCollider boxcollider=offscreenAnimation.GetComponent<Collider>() as BoxCollider;
        boxcollider.size=new Vector3(border.width/10f, border.height/10f, 0);
		offscreenAnimation.Play();
		idleAnimation.Play();
		// The hide timer waits for the show animation plus the duration before it plays the
		// offscreen animation.
		StartCoroutine(DisplayBubble(text, duration));
	}
	
    /// <summary>
    /// Hides the message by calling reverse animation
    /// </summary>
	public void HideMessage()
	{
		// Stopping the pending timer keeps a previous DisplayBubble from playing the animation
		// again after the hide.
		StopAllCoroutines();
		idleAnimation.Stop();
		offscreenAnimation.PlayReverse();
	}
	
    /// <summary>
    /// Hides the message immediately.
    /// </summary>
	public void HideMessageImmediate()
	{
		StopAllCoroutines();
		idleAnimation.Rewind();
		offscreenAnimation.Rewind();		
	}
	
    /// <summary>
    /// capable of hiding the bubble after the duration is completed
    /// </summary>
    /// <returns>
    /// The bubble.
    /// </returns>
    /// <param name='text'>
    /// Text.
    /// </param>
    /// <param name='duration'>
    /// Duration.
    /// </param>
	private IEnumerator DisplayBubble(string text, float duration)
	{
		// The wait includes the slide-in time, so the text stays fully visible for the whole
		// duration.
		yield return new WaitForSeconds(duration+offscreenAnimation.animationTime);
		offscreenAnimation.PlayReverse();
		idleAnimation.Stop();
	}
}
