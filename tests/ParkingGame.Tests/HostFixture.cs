using System.IO;
using UnityEngine;
using Xunit;

// The game and the engine stand-in keep static state (objects, time, prefs): tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ParkingGame.Tests
{
	/// <summary>A fresh host for each test: no objects, time at zero, prefs in a new folder.</summary>
	public abstract class HostTest
	{
		protected HostTest()
		{
			Host.Reset();
			string data = Path.Combine(Path.GetTempPath(), "ParkingGameTests", System.Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(data);
			Application.persistentDataPath = data;
		}
	}
}
