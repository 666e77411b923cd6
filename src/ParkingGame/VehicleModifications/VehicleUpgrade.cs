/*
 * Defines five car upgrades. Each one multiplies a per-level step by its Level and adds the result
 * onto the car's current brake, shift, grip, power or steering values. UnityCarUpgrades builds
 * every upgrade at Level 0 and fills its list once in a fixed order. It passes the vehicle on to
 * the base application only when it is a Car, which guards the casts each upgrade makes.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ParkingGame.VehicleModifications
{
	public class UnityCarBrakesUpgrade : VehicleUpgrade
	{
		public float BrakeIncreaseFront { get; set; }
		public float BrakeIncreaseRear { get; set; }
		public float BrakeIncreaseOther { get; set; }

		public UnityCarBrakesUpgrade()
		{
			Name = "Brakes";
			Level = 0;
			BrakeIncreaseFront = 300f;
			BrakeIncreaseRear = 300f;
			BrakeIncreaseOther = 300f;
		}

		public override void ApplyUpgrade(Vehicle vehicle)
		{
			// The cast throws for a vehicle that is not a Car, so callers must pass a Car.
			var car = (Car)vehicle;

			var axles = car.GetComponent<Axles>();
			// Unity's object test is false when the component is missing or destroyed, and then
			// the brakes stay unchanged.
			if (axles)
			{
				ApplyBrakeSettings(axles.frontAxle, BrakeIncreaseFront);
				ApplyBrakeSettings(axles.rearAxle, BrakeIncreaseRear);
				for (var i = 0; i < axles.otherAxles.Length; i++)
					ApplyBrakeSettings(axles.otherAxles[i], BrakeIncreaseOther);
			}
		}

		private void ApplyBrakeSettings(Axle axle, float brakeForceIncrease)
		{
			// Adds onto the axle's current torque, so calls stack: Level 2 with the default 300
			// adds 600 on top of what the axle already holds.
			axle.brakeFrictionTorque += (Level * brakeForceIncrease);
		}
	}

	public class UnityCarGearUpgrade : VehicleUpgrade
	{
		public float GearTimeDecrease { get; set; }

		public UnityCarGearUpgrade()
		{
			Name = "Gears";
			Level = 0;
			GearTimeDecrease = 0.15f;

		}

		public override void ApplyUpgrade(Vehicle vehicle)
		{
			var car = (Car)vehicle;

			var time = car.Drivetrain.shiftTime - GearTimeDecrease * Level;
			// Using the value as its own maximum only floors it at zero. A 0.5 s shift time at
			// Level 4 gives 0.5 - 0.6 = -0.1, which becomes 0.
			time = Mathf.Clamp(time, 0f, time);
			car.Drivetrain.shiftTime = time;
		}
	}

	public class UnityCarGripUpgrade : VehicleUpgrade
	{
		public float GripForwardIncrease { get; set; }
		public float GripSidewaysIncrease { get; set; }

		public UnityCarGripUpgrade()
		{
			Name = "Grip";
			Level = 0;
			GripForwardIncrease = 0.1f;
			GripSidewaysIncrease = 0.1f;

		}

		public override void ApplyUpgrade(Vehicle vehicle)
		{
			var car = (Car)vehicle;
			var axles = car.GetComponent<Axles>();
			if (axles)
			{
				ApplyGripSettings(axles.frontAxle);
				ApplyGripSettings(axles.rearAxle);
				for (var i = 0; i < axles.otherAxles.Length; i++)
					ApplyGripSettings(axles.otherAxles[i]);
			}
		}

		private void ApplyGripSettings(Axle axle)
		{
			// At Level 1 with the defaults, both grip factors rise by 0.1 on every axle, again on
			// top of the current values.
			axle.forwardGripFactor += Level * GripForwardIncrease;
			axle.sidewaysGripFactor += Level * GripSidewaysIncrease;
		}
	}

	public class UnityCarSpeedUpgrade : VehicleUpgrade
	{
		public float MaxTorqueIncrease { get; set; }
		public float MaxPowerIncrease { get; set; }

		public UnityCarSpeedUpgrade()
		{
			Name = "Speed";
			Level = 0;
			MaxTorqueIncrease = 50f;
			MaxPowerIncrease = 50f;

		}

		public override void ApplyUpgrade(Vehicle vehicle)
		{
			var car = (Car)vehicle;
			car.Drivetrain.maxPower += Level * MaxPowerIncrease;
			car.Drivetrain.maxTorque += Level * MaxTorqueIncrease;
		}
	}

	public class UnityCarSteerUpgrade : VehicleUpgrade
	{
		public float SteerReleaseTimeDecrease { get; set; }
		public float SteerTimeDecrease { get; set; }

		public UnityCarSteerUpgrade()
		{
			Name = "Steer";
			Level = 0;
			SteerReleaseTimeDecrease = 0.15f;
			SteerTimeDecrease = 0.15f;

		}

		public override void ApplyUpgrade(Vehicle vehicle)
		{
			var car = (Car)vehicle;
			car.CarController.steerTime -= Level * SteerTimeDecrease;
			car.CarController.steerReleaseTime -= Level * SteerReleaseTimeDecrease;
		}
	}

	public class UnityCarUpgrades : VehicleUpgrades
	{
		public UnityCarGearUpgrade GearUpgrade { get; set; }
		public UnityCarSpeedUpgrade SpeedUpgrade { get; set; }
		public UnityCarSteerUpgrade SteerUpgrade { get; set; }
		public UnityCarGripUpgrade GripUpgrade { get; set; }
		public UnityCarBrakesUpgrade BrakesUpgrade { get; set; }

		public override void InitUpgrades()
		{
			// Filling only an empty list keeps repeated ApplyUpgrades calls from adding
			// duplicates. The list then holds gear, speed, steer, grip and brakes, in that order.
			if (Upgrades.Count == 0)
			{
				Upgrades.Add(GearUpgrade);
				Upgrades.Add(SpeedUpgrade);
				Upgrades.Add(SteerUpgrade);
				Upgrades.Add(GripUpgrade);
				Upgrades.Add(BrakesUpgrade);
			}
		}

		public override void ApplyUpgrades(Vehicle vehicle)
		{
			InitUpgrades();

			// Other vehicles get no changes, which keeps the upgrades' Car casts from throwing.
			if(vehicle is Car)
			{
				base.ApplyUpgrades(vehicle);
			}
		}

		public UnityCarUpgrades()
		{
			this.Upgrades = new List<VehicleUpgrade>();
			GearUpgrade = new UnityCarGearUpgrade();
			SpeedUpgrade = new UnityCarSpeedUpgrade();
			SteerUpgrade = new UnityCarSteerUpgrade();
			GripUpgrade = new UnityCarGripUpgrade();
			BrakesUpgrade = new UnityCarBrakesUpgrade();
		}
	}
}
