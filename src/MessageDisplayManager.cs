using System;
using System.Collections.Generic;
using ParkingGame.Gameplay;
using UnityEngine;

public class MessageDisplayManager : MonoBehaviour 
{
	public enum TextDisplayMode
	{
		Normal,
		ForceUpper,
		ForceLower
	}

	public class Message
	{
		public Vector3 position;
		public int priority;
		public string text;
		public int index;

		public Message()
		{
			priority = 1;
			position = Vector3.zero;
		}
		
	}
    /// <summary>
    /// Which text should be displayed (upper , lower or normal)
    /// </summary>
	public TextDisplayMode textDisplayMode;
	public MessageLabel label;	
	/// <summary>
	/// Label instance pool
	/// </summary>
	public MessageLabel[] labels;

	/// <summary>
	/// Default visible time in seconds used by the overloads that take no duration.
	/// </summary>
	private float displayMessageDurationDefault = 0.5f;
	private Camera guiCamera;
	private Vector3 defaultPosition;
	private int labelIndex;
	private MessageBubble currentBubble;
	/// <summary>
	/// Default text animation time in seconds used by the overloads that take no animation time.
	/// </summary>
	private float messageTextAnimationTimeDefault  = 0.25f;
	
	/// <summary>
	/// How many messages active at same time is allowed, default = 10
	/// </summary>
	public int messageElementPool = 10;
	
	/// <summary>
	/// Messages currently displaying
	/// </summary>
	private List<Message> messages= new List<Message>();

	private static MessageDisplayManager instance;
	
	/// <summary>
	/// Gets the current instance of the class
	/// </summary>
	/// <value>
	/// The instance.
	/// </value>
	public static MessageDisplayManager Instance {
		get {
			if (instance == null)
				instance = FindObjectOfType(typeof(MessageDisplayManager)) as MessageDisplayManager;
			return instance;
		}
	}

	/// <summary>
	/// Gets the default position of the message.
	/// </summary>
	/// <value>
	/// The default position.
	/// </value>
	public Vector3 DefaultPosition {
		get {
			return defaultPosition;
		}
	}

    // Use this for initialization
    private void Start()
    {
        // Init needs the GUI camera; if it is not ready yet, Init waits for the CameraLoaded
        // event.
        if (PlacementManager.Instance.Cam != null)
        {
            Init();
        }
        else
        {
            PlacementManager.Instance.CameraLoaded += HandleCameraLoaded;
        }
            
    }
    
    /// <summary>
    /// Raises the destroy event.
    /// </summary>
    private void OnDestroy()
    {
        PlacementManager.Instance.CameraLoaded -= HandleCameraLoaded;
    }

    /// <summary>
    /// Handles event if camera loaded, then after initialize again
    /// </summary>
    private void HandleCameraLoaded()
    {
        //Disable checking for if camera is loaded
        PlacementManager.Instance.CameraLoaded -= HandleCameraLoaded;
        // Unsubscribing first makes Init run only once even if the camera loads again.
        Init();
    }
    
    /// <summary>
    /// Init this instance the message display manager
    /// </summary>
    private void Init()
    {
        // Sets default position so that the messages are located at the center and Z plane same as current scene
        guiCamera = PlacementManager.Instance.Cam;
        // Messages default to the camera centre, using this object's z so they share its depth
        // plane.
        defaultPosition = guiCamera.transform.position;
        defaultPosition.z = transform.position.z;
        
        InitializeLabelInstances();
        
        // Hides any icons being shown in the message
        HideAllIcons();
        
        GameManager.Instance.GameFinished += HandleGameFinished;
        // Loading a level uses the same handler, so labels still animating from the previous level
        // are stopped.
        GameManager.Instance.LevelLoaded += HandleGameFinished;
    }

    /// <summary>
    /// Handles the event when game is over
    /// </summary>
    private void HandleGameFinished()
    {
        foreach (var element in labels)
        {
            element.StopAnimation();
        }
    }

    /// <summary>
    /// Initializes the label instances.
    /// </summary>
	private void InitializeLabelInstances()
	{
	    // The pool size is fixed here; changing messageElementPool afterwards breaks the
	    // wraparound in DisplayMessage.
	    labels= new MessageLabel[messageElementPool];
        for (var l = 0; l < messageElementPool; l++)
        {
            labels[l] = Instantiate(label) as MessageLabel;
            labels[l].transform.parent = transform;
            labels[l].AnimationFinished += HandleAnimationFinished;
        }
    }
    
    /// <summary>
    /// Handles the event when animation finish
    /// </summary>
    /// <param name="obj">
    /// an instance of message class
    /// </param>
    private void HandleAnimationFinished(Message obj)
    {
        // A message leaves the active list only when its label's animation finishes, which frees
        // its position for new messages.
        messages.Remove(obj);
    }

    /// <summary>
    /// Hides all the icon which are active
    /// </summary>
	private void HideAllIcons()
	{
		foreach (var c in labels)
		{
			c.HideAllIcons();
		}
	}
	
	/// <summary>
	/// Displays a message in the defined position.
	/// </summary>
	/// <returns>
	/// The message.
	/// </returns>
	/// <param name='message'>
	/// Message which we want to display
	/// </param>
	public int DisplayMessage(string message)
	{
		return DisplayMessage(message, defaultPosition);
	}

    /// <summary>
    /// Displays the message with defined text animation and bottom on the default possition.
    /// </summary>
    /// <returns>
    /// Message Id
    /// </returns>
    /// <param name='duration'>
    /// Duration of the message displayed
    /// </param>
    /// <param name='text_animation_time'>
    /// Animation time for the text box.
    /// </param>
    /// <param name='message'>
    /// Message to be displayed.
    /// </param>
	public int DisplayMessage(string message, float textAnimationTime, float duration)
	{
		return DisplayMessage(message, MessageStyle.Default, defaultPosition, textAnimationTime, duration);
	}

    /// <summary>
    /// Displays the message with defined position.
    /// </summary>
    /// <returns>
    /// Message ID
    /// </returns>
    /// <param name='message'>
    /// Message which we want to display
    /// </param>
    /// <param name='position'>
    /// Position where we want to display.
    /// </param>
	public int DisplayMessage(string message, Vector3 position)
	{
		return DisplayMessage( message, MessageStyle.Default, 
							   position, messageTextAnimationTimeDefault, displayMessageDurationDefault);
	}

    /// <summary>
    /// Displays the message with defined style.
    /// </summary>
    /// <returns>
    /// some intiger value specific to each unique message
    /// </returns>
    /// <param name='style'>
    /// Style like icon, color defined in MessageStyle file, which we want to display
    /// </param>
    /// <param name='message'>
    /// Message which we want to display
    /// </param>
	public int DisplayMessage(string message, MessageStyle style)
	{
		return DisplayMessage(message, style, defaultPosition,
		                      messageTextAnimationTimeDefault, displayMessageDurationDefault);
	}

    /// <summary>
    /// Displays the message with defined style and on the detined possition.
    /// </summary>
    /// <returns>
    /// Message ID
    /// </returns>
    /// <param name='style'>
    /// Style like icon, color defined in MessageStyle file, which we want to display
    /// </param>
    /// <param name='message'>
    /// Message which we want to display
    /// </param>
    /// <param name='position'>
    /// Position where we want to display.
    /// </param>
    public int DisplayMessage(string message, MessageStyle style, Vector3 position)
	{
		return DisplayMessage(message, style, position, 
		                      messageTextAnimationTimeDefault, displayMessageDurationDefault);
	}

    /// <summary>
    /// Displays the message with defined style.
    /// </summary>
    /// <returns>
    /// Message ID
    /// </returns>
    /// <param name='message'>
    /// Message which we want to display
    /// </param>
    /// <param name='text_animation_time'>
    /// Animation time for the text box.
    /// </param>
    /// <param name='duration'>
    /// Duration of the message displayed
    /// </param>
    /// <param name='style'>
    /// Style like icon, color defined in MessageStyle file, which we want to display
    /// </param>
	public int DisplayMessage(string message, MessageStyle style, float textAnimationTime, float duration)
	{
		return DisplayMessage(message, style, defaultPosition, textAnimationTime, duration);
	}
	
    /// <summary>
    /// Displays the message woth messageText, style and other values.
    /// </summary>
    /// <returns>
    /// Message Id
    /// </returns>
    /// <param name='messageText'>
    /// Message which we want to display
    /// </param>
    /// <param name='style'>
    /// Style like icon, color defined in MessageStyle file, which we want to display
    /// </param>
    /// <param name='position'>
    /// Position where we want to display.
    /// </param>
    /// <param name='text_animation_time'>
    /// Animation time for the text box.
    /// </param>
    /// <param name='duration'>
    /// Duration of the message displayed
    /// </param>
	public int DisplayMessage(string messageText, MessageStyle style, Vector3 position, 
	                          float textAnimationTime, float duration)
	{
		Message msg = new Message();
		msg.position = position;

		// Based on the display mode message text is being converted appropriately
		switch (textDisplayMode)
		{
		case TextDisplayMode.ForceUpper:
			msg.text = messageText.ToUpper();
			break;
		case TextDisplayMode.ForceLower:
			msg.text = messageText.ToLower();
			break;
		case TextDisplayMode.Normal:
		default:
			msg.text = messageText;
			break;
		}

		// The message takes the next pool slot in round robin order, so with the default pool of
		// 10 the eleventh message reuses the first label even if it is still showing.
		msg.index = labelIndex;

        // Checks if the message is already being displayed in the same position then based on prioty it is either suppressed
        // or replaced by new message.
		Message existingMessageInPosition = GetMessageInPosition(position);	
		// Positions are compared with Vector3 ==, which treats nearly equal positions as the same,
		// so only messages at effectively the same spot compete.
		if (existingMessageInPosition != null)
		{
			// Suppress the message if the current message in the same position has a higher priority
			if (existingMessageInPosition.priority >= msg.priority)
			{
				// New messages always get priority 1, so a message at a position that is already
				// taken is normally suppressed and -1 is returned.
				return -1;
			}
			// Stop current message in the given position to replace it with the new one
			labels[msg.index].StopAnimation();
		}
		messages.Add(msg);
		
		// Init and run the animation
		MessageLabel lbl = labels[labelIndex];
		// The reused slot's label is stopped first so any message it still shows is cut off before
		// being restyled.
		lbl.StopAnimation();
		lbl.ApplyStyle(style);
		lbl.StartAnimation(duration, textAnimationTime, msg);
		
		int msgid = labelIndex;
	    // The returned id is the pool slot, which is valid for StopMessageDisplay only until the
	    // slot is reused.
	    labelIndex = (labelIndex + 1) % messageElementPool;
		
		return msgid;
	}

    /// <summary>
    /// Stops the message display.
    /// </summary>
    /// <param name='messageId'>
    /// Message identifier.
    /// </param>
	public void StopMessageDisplay(int messageId)
	{
        // Ids outside the pool, including -1 for suppressed messages, are ignored.
        if (messageId >= 0 && messageId < labels.Length)
            labels[messageId].StopAnimation();
	}
	
    /// <summary>
    /// Gets the message in given position.
    /// </summary>
    /// <returns>
    /// The message object in defined position
    /// </returns>
    /// <param name='position'>
    /// Position.
    /// </param>
	private Message GetMessageInPosition(Vector3 position)
	{
		foreach (var m in messages)
		{
			if (m.position == position) return m;
		}
		return null;
	}
}
