/*
 * Switch button command backed by an integer pref. On Awake, the button's default state takes the
 * stored value. Each toggle stores the new state and applies it through SetValue, which is also
 * called with the current state on each level load.
 */
using PluginAgents;
using UnityEngine;
using ParkingGame;
using ParkingGame.Gameplay;

public class PrefSwitchButtonCommand : SwitchButtonCommand
{
    public PrefNamesInt pref;

    protected override void Awake()
	{
		base.Awake();

		// The button's own default, converted to an int, is the fallback when the pref has no
		// stored value.
		bool defaultValue = Util.IntToBool( RemotePrefsAgent.GetInt(pref.ToString(), Util.BoolToInt(button.defaultState)) );
		button.defaultState = defaultValue;
	}

	void Start()
	{
		if(GameManager.Instance != null)
		{
			GameManager.Instance.LevelLoaded += HandleLevelLoaded;
		}
	}

	void HandleLevelLoaded ()
	{
		SetValue( button.State );
	}

	/// <summary>
	/// Does nothing here; subclasses override it to apply the value, as the gearshift command does.
	/// </summary>
	protected virtual void SetValue( bool val )
	{

	}

	protected override void HandleButtonStateChange(bool obj, SwitchButton button)
	{
		base.HandleButtonStateChange(obj, button);

		RemotePrefsAgent.SetInt( pref.ToString(), Util.BoolToInt(obj) );

		SetValue(obj);
	}
}
