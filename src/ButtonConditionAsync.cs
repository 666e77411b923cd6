using System;
using UnityEngine;

/// <summary>
/// A condition that can be met later: when IsFullfiled is false the ConditionalButton calls
/// TryFulfilling (a purchase, a video ad...), and the subclass reports the outcome through
/// OnConditionFullfilled or OnConditionFailedEvent.
/// </summary>
public abstract class ButtonConditionAsync : MonoBehaviour
{
	public event Action<ButtonConditionAsync> ConditionFullfilled;
	public event Action<ButtonConditionAsync> ConditionFailed;

	public virtual bool IsFullfiled()
	{
		return true;
	}

	public virtual void TryFulfilling()
	{
		OnConditionFullfilled();
	}

	protected void OnConditionFullfilled()
	{
		if (ConditionFullfilled != null) ConditionFullfilled(this);
	}

	protected void OnConditionFailedEvent()
	{
		if (ConditionFailed != null) ConditionFailed(this);
	}
}
