using ParkingGame.Levels;
using UnityEngine;

namespace Start
{
	public static partial class Scenes
	{
		/// <summary>
		/// The prefabs under Resources that the level files name (GameManager.CreateElements loads each element by its path):
		/// each is built once, as Unity's prefab asset, with its components and children.
		/// </summary>
		static void RegisterPrefabs()
		{
			Host.RegisterPrefab("LevelElements/Cone", Cone);
		}

		/// <summary>A traffic cone: a solid collider the car crashes into, with its time penalty.</summary>
		static void Cone(GameObject cone)
		{
			BoxCollider box = cone.AddComponent<BoxCollider>();
			box.center = new Vector3(0f, 0.5f, 0f);
			box.size = new Vector3(0.5f, 1f, 0.5f);
			cone.AddComponent<Obstacle>().collisionPenalty = 5f;
		}
	}
}
