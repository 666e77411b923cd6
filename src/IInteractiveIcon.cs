/*
 * Icon contract: show for an app id, hide with a given time, reposition from the old screen
 * resolution; events report show, click, hide and show failure.
 */
using UnityEngine;

public interface IInteractiveIcon
{
	event PMAction<GameObjectAnimationPMGUI, int> ShowIconFailEvent;

	event PMActionInt IconClikedEvent;

	event PMAction<GameObjectAnimationPMGUI, int> IconHideEvent;

	event PMActionInt IconShowEvent;

	bool IsSceneIcon { get; }

	string Appid { get; }

	int X { get; }

	int Y { get; }

	int Id { get; set; }

	bool Show(string appId);

	void Hide(float timeToHide);

	void RepositionIcon(Vector2 oldScreenResolution);

	bool IconObjectExists();

	string GetCreative();
}
