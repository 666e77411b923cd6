using System.Collections.Generic;
using ParkingGame.Traffic_v2;
using UnityEngine;

namespace Start
{
	public static partial class Scenes
	{
		/// <summary>
		/// The GPS's map parts, a UI in front of the game camera: the minimap camera high above the
		/// vehicle (GPSCameraPlayer, the GPS's minimapCamera); the Minimap (GPSMiniMap), where the GPS
		/// puts an icon (GPSMarker) for each traffic car; the full map GPSMap, closed at first, with the
		/// route (GPSPath), the player's icon (GPSMarkerPlayer) and GPSMapGetTarget, so a tap on the map
		/// chooses the GPS's target; MapButton opens and closes the map in the minimap's place
		/// (GPSMapUITmp). The Minimap and Map readouts show where the icons and the route lie.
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

			GameObject ui = Make("GPSUI", root, new Vector3(-7f, 0.5f, -5f));
			GameObject minimap = UIRect("Minimap", ui.transform, Vector3.zero, 0.01f);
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

			GameObject map = UIRect("GPSMap", ui.transform, new Vector3(7f, -0.5f, 0f), 0.1f);
			map.GetComponent<RectTransform>().sizeDelta = new Vector2(160f, 80f);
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

			GPSMapUITmp mapUI = ui.AddComponent<GPSMapUITmp>();
			mapUI.minimap = minimap;
			mapUI.map = map;
			GameObject mapButton = Make("MapButton", ui.transform, new Vector3(0f, -2f, 0f));
			mapButton.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(mapUI.OpenMap);
		}

		/// <summary>A UI element: its rect in the parent's, scaled from UI units to the parent's.</summary>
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
