using System;
using PluginAgents;
using UnityEngine;

/// <summary>
/// The on-screen steering layout: its type (1 buttons, 2 tilt: SteeringType + 1, as FlightSimulator reads it) and the hand the
/// controls sit for. Both are kept in the prefs; Start announces the saved ones through
/// SteeringTypeSet / SteeringHandSet, and each change through SteeringTypeChanged /
/// SteeringHandChanged. The layout object of the current type is shown, the others hidden. The options' layout
/// picker, where there is one, steps the type and shows it.
/// </summary>
public class SteeringButtonsControll : MonoBehaviour
{
	public static SteeringButtonsControll Instance { get; private set; }

	public event Action<int> SteeringTypeSet;
	public event Action<int> SteeringTypeChanged;
	public event Action<SteeringHand> SteeringHandSet;
	public event Action<SteeringHand> SteeringHandChanged;

	/// <summary>
	/// Control groups by steering type (index = type); may be empty.
	/// </summary>
	public GameObject[] typeLayouts;

	/// <summary>
	/// The options' layout picker (state = type - 1); may be unset.
	/// </summary>
	public StateControll layoutPicker;

	public int CurrentType { get; private set; }
	public SteeringHand CurrentHand { get; private set; }

	void Awake()
	{
		Instance = this;
		CurrentType = RemotePrefsAgent.GetInt(PrefNamesInt.SteeringType.ToString(), (int)SteeringType.buttons + 1);
		CurrentHand = (SteeringHand)RemotePrefsAgent.GetInt(PrefNamesInt.SteeringHand.ToString(), (int)SteeringHand.Right);
		if (layoutPicker != null) layoutPicker.defaultState = CurrentType - 1;
		if (layoutPicker != null) layoutPicker.StateChange += (state, lastState) => { if (state + 1 != CurrentType) SetSteeringType(state + 1); };
	}

	void Start()
	{
		ShowLayout();
		if (SteeringTypeSet != null) SteeringTypeSet(CurrentType);
		if (SteeringHandSet != null) SteeringHandSet(CurrentHand);
	}

	void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	public void SetSteeringType(int type)
	{
		CurrentType = type;
		RemotePrefsAgent.SetInt(PrefNamesInt.SteeringType.ToString(), type);
		ShowLayout();
		if (layoutPicker != null && layoutPicker.State != type - 1) layoutPicker.State = type - 1;
		if (SteeringTypeChanged != null) SteeringTypeChanged(type);
	}

	public void SetSteeringHand(SteeringHand hand)
	{
		CurrentHand = hand;
		RemotePrefsAgent.SetInt(PrefNamesInt.SteeringHand.ToString(), (int)hand);
		if (SteeringHandChanged != null) SteeringHandChanged(hand);
	}

	private void ShowLayout()
	{
		if (typeLayouts == null)
		{
			return;
		}
		for (int i = 0; i < typeLayouts.Length; i++)
		{
			if (typeLayouts[i] != null) typeLayouts[i].SetActive(i == CurrentType);
		}
	}
}
