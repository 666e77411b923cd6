using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A list of ListElements under content, laid out elementSpacing apart along the alignment axis
/// (rightwards, or downwards for Vertical), one of which is in focus at the list's origin. Dragging
/// moves the content and, on release, it settles on the nearest element; SetCurrentElement and
/// SwitchToElementByOne move to an element. BeginMove is raised as a drag or a move to an element
/// begins. With Rotation bounds stepping past an end wraps round.
/// </summary>
public class SlideList : TouchSurface
{
	public enum Alignment
	{
		Horizontal = 0,
		Vertical = 1
	}

	public enum ElementMovementBounds
	{
		Bounded,
		Rotation
	}

	/// <summary>The object the elements sit under and that moves; this object when not set.</summary>
	public Transform content;
	public Alignment alignment;
	public ElementMovementBounds movementBounds;
	public float elementSpacing = 2f;
	public float moveTime = 0.3f;
	[SerializeField]
	private Vector2 visibleArea = new Vector2(4f, 2f);

	public List<ListElement> elements = new List<ListElement>();

	public event Action<ListElement> ElementAdded;
	public event Action<ListElement> FocusChange;
	public event Action ListCleared;
	public event Action ListCreated;
	public event Action BeginMove;

	private int currentElement;
	private bool placing;
	private Vector3 lastTouchWorld;

	public Vector2 VisibleArea
	{
		get { return visibleArea; }
	}

	public BoxCollider BoxCol
	{
		get { return GetComponent<BoxCollider>(); }
	}

	/// <summary>+1 along x, -1 along y: the direction from one element to the next.</summary>
	private float Direction
	{
		get { return alignment == Alignment.Horizontal ? 1f : -1f; }
	}

	protected override void Start()
	{
		base.Start();
		if (content == null)
		{
			content = transform;
		}
		CreateList();
	}

	/// <summary>Collects the ListElements under content in order and lays them out.</summary>
	private void CreateList()
	{
		elements.Clear();
		foreach (Transform child in content)
		{
			ListElement element = child.GetComponent<ListElement>();
			if (element == null) continue;
			element.slideList = this;
			Vector3 position = Vector3.zero;
			position[(int)alignment] = elements.Count * elementSpacing * Direction;
			position.z = child.localPosition.z;
			child.localPosition = position;
			elements.Add(element);
			if (ElementAdded != null) ElementAdded(element);
		}
		// The element its ListCreated handlers choose (the first by default) is put in place at once, with no move.
		placing = true;
		if (ListCreated != null) ListCreated();
		placing = false;
		if (elements.Count > 0)
		{
			SetOffset(currentElement);
			OnFocusChange();
		}
	}

	/// <summary>The element nearest the list's origin, from the content's offset (not clamped).</summary>
	public int CalculateCurrentElement()
	{
		if (elementSpacing <= 0f) return 0;
		return Mathf.RoundToInt(-content.localPosition[(int)alignment] * Direction / elementSpacing);
	}

	public void SetCurrentElement(int index)
	{
		if (index < 0 || index >= elements.Count)
		{
			return;
		}
		currentElement = index;
		StopAllCoroutines();
		// Made or already in place: the focus changes now, not at the end of a move that a choice made
		// meanwhile would outlive.
		if (moveTime > 0f && !placing && gameObject.activeInHierarchy && content.localPosition != OffsetFor(index))
		{
			if (BeginMove != null) BeginMove();
			StartCoroutine(MoveToElement(index));
		}
		else
		{
			SetOffset(index);
			OnFocusChange();
		}
	}

	/// <summary>Moves by step elements from the current one.</summary>
	public void SwitchToElementByOne(int step)
	{
		if (elements.Count == 0) return;
		int index = currentElement + step;
		if (movementBounds == ElementMovementBounds.Rotation)
			index = (index % elements.Count + elements.Count) % elements.Count;
		else
			index = Mathf.Clamp(index, 0, elements.Count - 1);
		SetCurrentElement(index);
	}

	private IEnumerator MoveToElement(int index)
	{
		yield return StartCoroutine(AnimationContainers.Animator.MoveToRealTime(content, OffsetFor(index), moveTime, Ease.EaseOutExpo));
		OnFocusChange();
	}

	private Vector3 OffsetFor(int index)
	{
		Vector3 position = content.localPosition;
		position[(int)alignment] = -index * elementSpacing * Direction;
		return position;
	}

	private void SetOffset(int index)
	{
		content.localPosition = OffsetFor(index);
	}

	private void OnFocusChange()
	{
		if (FocusChange != null) FocusChange(elements[currentElement]);
	}

	public override void HandleColliderBeginMove(ObserverTouch touch)
	{
		StopAllCoroutines();
		// The content follows the finger from where it went down.
		lastTouchWorld = touch.startWorldPosition;
		if (BeginMove != null) BeginMove();
	}

	public override void HandleColliderMoving(ObserverTouch touch)
	{
		Vector3 position = content.localPosition;
		position[(int)alignment] += (touch.worldPosition - lastTouchWorld)[(int)alignment];
		content.localPosition = position;
		lastTouchWorld = touch.worldPosition;
	}

	public override void HandleColliderEndMove(ObserverTouch touch)
	{
		SetCurrentElement(Mathf.Clamp(CalculateCurrentElement(), 0, Mathf.Max(elements.Count - 1, 0)));
	}
}
