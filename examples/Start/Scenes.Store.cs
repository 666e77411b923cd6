// The store's part of the menu scene: store, device performance, audio and dimming, and the currency display.
using IAP;
using Performance;
using UnityEngine;

namespace Start
{
	public static partial class Scenes
	{
		static void MenuStore(Transform root, Transform managers)
		{
			if (managers != null)
			{
				Make("Store Manager", managers).AddComponent<StoreManager>();
				Make("Device Performance", managers).AddComponent<DevicePerformance>();

				GameObject audio = Make("Audio Manager", managers);
				AudioManager audioManager = audio.AddComponent<AudioManager>();
				audioManager.soundSource = audio.AddComponent<AudioSource>();
				audioManager.musicSource = audio.AddComponent<AudioSource>();
			}

			GameObject dimm = Make("Dimm Manager", root);
			GameObject everything = Make("Dimm Everything", dimm.transform);
			everything.SetActive(false);
			dimm.AddComponent<DimmManager>().everythingDimm = everything;

			GameObject currency = Make("Currency", root, new Vector3(3f, 4f, 0f));
			currency.AddComponent<exSpriteFont>();
			Label label = currency.AddComponent<Label>();
			DisplayItemCount count = currency.AddComponent<DisplayItemCount>();
			count.label = label;
			count.animate = false;
			currency.AddComponent<DisplayCurrencyCount>().countDisplay = count;
		}
	}
}
