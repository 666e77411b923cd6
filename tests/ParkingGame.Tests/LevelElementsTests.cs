using System;
using System.Linq;
using ParkingGame.Gameplay;
using ParkingGame.Levels;
using UnityEngine;
using Xunit;

namespace ParkingGame.Tests
{
	/// <summary>The level files' elements, built from the prefabs the start registers per Resources path.</summary>
	public class LevelElementsTests : HostTest
	{
		static void LoadLevel(string level)
		{
			Settings.GameSettings.Instance.levelSettings.LevelName = level;
			Start.Scenes.Register();
			Host.LoadScene(UnitySceneManager.GameSceneName);
			Host.RunFrames(2);
		}

		[Fact]
		public void ALevelFilesConesComeFromTheirPrefabWithItsComponentsAtTheirPlaces()
		{
			LoadLevel("level1");
			Obstacle[] cones = UnityEngine.Object.FindObjectsOfType<Obstacle>().Where(o => o.name == "Cone").OrderBy(o => o.transform.position.x).ToArray();
			Assert.Equal(2, cones.Length);
			Assert.Equal(new Vector3(-2.5f, 0f, 20f), cones[0].transform.position);
			Assert.Equal("LevelElements/Cone", cones[0].elementPath);
			Assert.NotNull(cones[1].GetComponent<BoxCollider>());
			Assert.Same(Resources.Load<GameObject>("LevelElements/Cone"), Resources.Load("LevelElements/Cone"));
			Assert.False(Resources.Load<GameObject>("LevelElements/Cone").GetComponent<Obstacle>().Colliders != null);
		}
	}
}
