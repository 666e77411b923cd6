using UnityEngine;

/// <summary>
/// A check a ConditionalButton makes before it passes a press on; a failing condition may show the
/// player why (open a menu) itself.
/// </summary>
public abstract class ButtonCondition : MonoBehaviour
{
	public virtual bool IsFullfiled()
	{
		return true;
	}
}
