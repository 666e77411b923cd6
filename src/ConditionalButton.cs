using UnityEngine;

/// <summary>
/// A button whose press goes on (ButtonUp) only when every ButtonCondition on its object is met and
/// every ButtonConditionAsync is met or, after TryFulfilling, reports fulfilment. The asynchronous
/// conditions are tried one at a time; a failure drops the press, and so does a new press.
/// </summary>
public class ConditionalButton : Button
{
	private ButtonConditionAsync pending;

	protected override void OnButtonUp()
	{
		// A condition still pending from an earlier press (one that handed the purchase to a menu, as IAPCondition does
		// with the currency menu, never reports) is dropped, and the conditions are checked afresh.
		Detach();
		foreach (ButtonCondition condition in GetComponents<ButtonCondition>())
		{
			if (!condition.IsFullfiled()) return;
		}
		ContinueAsyncConditions();
	}

	private void ContinueAsyncConditions(ButtonConditionAsync fulfilled = null)
	{
		foreach (ButtonConditionAsync condition in GetComponents<ButtonConditionAsync>())
		{
			if (condition != fulfilled && !condition.IsFullfiled())
			{
				pending = condition;
				condition.ConditionFullfilled += HandleConditionFullfilled;
				condition.ConditionFailed += HandleConditionFailed;
				condition.TryFulfilling();
				return;
			}
		}
		base.OnButtonUp();
	}

	private void Detach()
	{
		if (pending == null) return;
		pending.ConditionFullfilled -= HandleConditionFullfilled;
		pending.ConditionFailed -= HandleConditionFailed;
		pending = null;
	}

	private void HandleConditionFullfilled(ButtonConditionAsync condition)
	{
		Detach();
		// The condition that just reported fulfilment may have used up what fulfilled it (a video's credit).
		ContinueAsyncConditions(condition);
	}

	private void HandleConditionFailed(ButtonConditionAsync condition)
	{
		Detach();
	}
}
