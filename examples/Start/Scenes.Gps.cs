using System.Collections.Generic;
using ParkingGame.Traffic_v2;
using UnityEngine;

namespace Start
{
	public static partial class Scenes
	{
		/// <summary>
		/// The GPS's map parts: the minimap camera high above the vehicle (GPSCameraPlayer, the GPS's
		/// minimapCamera) and a UI in screen pixels: the Minimap (GPSMiniMap) at the top left, where the
		/// GPS puts an icon (GPSMarker) for each traffic car; the full map GPSMap, closed at first, in
		/// the screen's middle, one pixel a map unit (half a metre of the world, from the world's
		/// origin), with the route (GPSPath), the player's icon (GPSMarkerPlayer) and GPSMapGetTarget,
		/// so a tap on the map chooses the GPS's target; MapButton under the minimap opens and closes the
		/// map in the minimap's place (GPSMapUITmp). The MinimapView and MapView readouts show where the
		/// icons and the route lie.
		/// </summary>
		static void GameGps(Transform root)
		{
			TrafficGPS gps = Object.FindObjectOfType<TrafficGPS>();
			GameObject minimapCamera = Make("Minimap Camera", root);
			minimapCamera.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
			gps.minimapCamera = minimapCamera.AddComponent<UnityEngine.Camera>();
			gps.minimapCamera.orthographic = true;
			gps.minimapCamera.orthographicSize = 90f;
			minimapCamera.AddComponent<GPSCameraPlayer>();

			GameObject minimap = UIRect("Minimap", root, new Vector3(130f, 590f, 0f), 0.5f);
			GPSMiniMap miniMap = minimap.AddComponent<GPSMiniMap>();
			GameObject icon = UIRect("TrafficCarIcon", minimap.transform, Vector3.zero, 1f);
			icon.AddComponent<MeshRenderer>();
			GPSMarker carMarker = icon.AddComponent<GPSMarker>();
			carMarker.minimapMarker = true;
			carMarker.applyCameraRotation = true;
			carMarker.constantUpdate = true;
			icon.SetActive(false);
			miniMap.trafficCarIconPrefab = icon;
			Readout.Add(minimap.transform, "MinimapView", () => MinimapStatus(gps, minimap.transform));

			GameObject map = UIRect("GPSMap", root, new Vector3(Screen.width / 2f, Screen.height / 2f, 0f), 1f);
			map.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
			map.AddComponent<GPSMapGetTarget>();
			map.AddComponent<CanvasRenderer>();
			GPSPath route = map.AddComponent<GPSPath>();
			route.isMap = true;
			GPSMarkerPlayer player = UIRect("MapPlayerIcon", map.transform, Vector3.zero, 1f).AddComponent<GPSMarkerPlayer>();
			player.modifier = route.modifier;
			player.applyRotation = true;
			player.constantUpdate = true;
			Readout.Add(map.transform, "MapView", () => "Map: player icon " + player.GetComponent<RectTransform>().anchoredPosition + " turned " + (player.transform.localEulerAngles.z + 0f).ToString("0")
				+ "; route from " + Middle(route._vericles, 0) + " to " + Middle(route._vericles, route._vericles.Length - 2));
			map.SetActive(false);

			GPSMapUITmp mapUI = root.gameObject.AddComponent<GPSMapUITmp>();
			mapUI.minimap = minimap;
			mapUI.map = map;
			GameObject mapButton = UIRect("MapButton", root, new Vector3(130f, 440f, 0f), 1f);
			mapButton.GetComponent<RectTransform>().sizeDelta = new Vector2(120f, 40f);
			mapButton.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(mapUI.OpenMap);
		}

		/// <summary>A UI element at a place in its parent, scaled from its UI units to the parent's.</summary>
		static GameObject UIRect(string name, Transform parent, Vector3 position, float scale)
		{
			GameObject go = new GameObject(name, typeof(RectTransform));
			go.transform.SetParent(parent, false);
			go.transform.localPosition = position;
			go.transform.localScale = Vector3.one * scale;
			return go;
		}

		/// <summary>The middle of the ribbon's vertex pair at index i, in map units.</summary>
		static Vector2 Middle(Vector3[] ribbon, int i)
		{
			return ribbon == null ? Vector2.zero : (Vector2)((ribbon[i] + ribbon[i + 1]) / 2f);
		}

		/// <summary>The minimap camera's place and the traffic icons' places on the minimap.</summary>
		static string MinimapStatus(TrafficGPS gps, Transform minimap)
		{
			Transform cam = gps.minimapCamera.transform;
			List<string> icons = new List<string>();
			foreach (GPSMarker marker in minimap.GetComponentsInChildren<GPSMarker>())
			{
				icons.Add(marker.GetComponent<Renderer>().enabled ? marker.GetComponent<RectTransform>().anchoredPosition.ToString() : "hidden");
			}
			return "Minimap: camera at (" + cam.position.x.ToString("0") + ", " + cam.position.y.ToString("0") + ", " + cam.position.z.ToString("0") + ") turned "
				+ (cam.eulerAngles.y + 0f).ToString("0") + "; traffic icons " + string.Join(", ", icons);
		}
	}
}
