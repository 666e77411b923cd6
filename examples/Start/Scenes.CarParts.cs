// The car's parts of the game scene: the truck's body, the car's damage model and effects, a group of loose props behind
// the start, and the touch-control groups that place themselves at the screen's corners.
using ParkingGame.VehicleDamage;
using UnityEngine;

namespace Start
{
	public static partial class Scenes
	{
		/// <summary>The player's body as chosen in the menu: the truck is longer, wider and heavier than the car.</summary>
		static void CarBody(Rigidbody body, BoxCollider collider, VehicleType type)
		{
			if (type != VehicleType.Truck)
			{
				return;
			}
			body.mass = 6000f;
			collider.size = new Vector3(2.5f, 3f, 7f);
		}

		/// <summary>
		/// The car's damage and effects: CarDamageBones with a front and a rear bumper (meshes that dent; the
		/// rear one comes off, as a DetachedPart, when its hit points are gone) and the CarHealth readout; the
		/// VehicleEffectsManager's two sparks (Spark1, Spark2) at a collision; the exhaust (ExhaustParticleController);
		/// the blob shadow (BlobShadowController). Behind the start lie two loose crates (Props, AdditionalRigidbodyHelper
		/// wakes them on each level load) that the car hits when it reverses from the start.
		/// </summary>
		static void CarParts(Transform root, GameObject car, Drivetrain drivetrain)
		{
			Car player = car.GetComponent<Car>();
			CarDamageBones damage = car.AddComponent<CarDamageBones>();
			damage.deformableParts.Add(CarPart(car.transform, "FrontBumper", 2.1f, 40f, false));
			damage.deformableParts.Add(CarPart(car.transform, "RearBumper", -2.1f, 0.1f, true));
			Readout.Add(root, "CarHealth", () => VehicleDamageManager.Instance.Damage == null ? "-" : Mathf.RoundToInt(VehicleDamageManager.Instance.Damage.carHitPointsPercent() * 1000f) / 10f + "%");

			VehicleEffectsManager effects = Make("VehicleEffects", root).AddComponent<VehicleEffectsManager>();
			effects.vehicle = player;
			effects.collisionEffect = new[] { Make("Spark1", effects.transform).AddComponent<ParticleSystem>(), Make("Spark2", effects.transform).AddComponent<ParticleSystem>() };
			Readout.Add(effects.transform, "Sparks", () => string.Join(", ", System.Array.ConvertAll(effects.collisionEffect, p => p.name + (p.isPlaying ? " at " + p.transform.position : " off"))));

			ExhaustParticleController exhaust = Make("Exhaust", car.transform, new Vector3(0.5f, 0.3f, -2.2f)).AddComponent<ExhaustParticleController>();
			exhaust.particle = exhaust.gameObject.AddComponent<ParticleSystem>();
			exhaust.drivetrain = drivetrain;
			Readout.Add(exhaust.transform, "ExhaustRate", () => exhaust.particle.emissionRate.ToString("0.0"));

			Make("BlobShadow", car.transform).AddComponent<BlobShadowController>();

			GameObject props = Make("Props", root, new Vector3(0f, 0f, -6f));
			for (int i = 0; i < 2; i++)
			{
				GameObject crate = Make("Crate" + (i + 1), props.transform, new Vector3(i * 1.2f - 0.6f, 0.5f, 0f));
				crate.AddComponent<BoxCollider>().size = Vector3.one;
				crate.AddComponent<Rigidbody>().useGravity = false;
			}
			props.AddComponent<AdditionalRigidbodyHelper>();
		}

		/// <summary>A bumper at z of the car: a grid of vertices across its width that a hit dents.</summary>
		static DeformablePart CarPart(Transform car, string name, float z, float hitPoints, bool detachable)
		{
			GameObject go = Make(name, car, new Vector3(0f, 0f, z));
			Vector3[] vertices = new Vector3[10];
			for (int i = 0; i < vertices.Length; i++)
			{
				vertices[i] = new Vector3(-0.9f + (i % 5) * 0.45f, i < 5 ? -0.3f : 0.3f, 0f);
			}
			Mesh mesh = new Mesh();
			mesh.vertices = vertices;
			go.AddComponent<MeshFilter>().sharedMesh = mesh;
			go.AddComponent<MeshRenderer>();
			return new DeformablePart { meshFilter = go.GetComponent<MeshFilter>(), hitPoints = hitPoints, detachable = detachable };
		}

		/// <summary>
		/// The touch controls in corner groups: the steering buttons under SteerGroup (bottom left) and the pedals
		/// under PedalGroup (bottom right). Each group places itself (CorneredElement) and then takes the touches
		/// of its area, pressing whichever control lies under the finger (SeamlessButtonGroup, SeamlessControllGroup).
		/// </summary>
		static void CarControlGroups(Transform controls)
		{
			GameObject steer = CarGroup(controls, "SteerGroup", new Vector3(-7.25f, -4f, 0f), ScreenEdgePosition.BottomLeft, "SteerLeftButton", "SteerRightButton");
			SeamlessButtonGroup steerGroup = steer.AddComponent<SeamlessButtonGroup>();
			steerGroup.controlls = new TouchSurface[] { steer.transform.Find("SteerLeftButton").GetComponent<Button>(), steer.transform.Find("SteerRightButton").GetComponent<Button>() };

			GameObject pedals = CarGroup(controls, "PedalGroup", new Vector3(7.25f, -4f, 0f), ScreenEdgePosition.BottomRight, "BrakePedal", "ThrottlePedal");
			pedals.AddComponent<SeamlessControllGroup>().controlls = new[] { pedals.transform.Find("BrakePedal").GetComponent<Pedal>(), pedals.transform.Find("ThrottlePedal").GetComponent<Pedal>() };
		}

		static GameObject CarGroup(Transform controls, string name, Vector3 position, ScreenEdgePosition corner, string left, string right)
		{
			GameObject group = Make(name, controls, position);
			group.AddComponent<BoxCollider>().size = new Vector3(2.7f, 1.2f, 0.1f);
			group.AddComponent<ObserverCollider>();
			CorneredElement cornered = group.AddComponent<CorneredElement>();
			cornered.corner = corner;
			cornered.margin = new Vector2(1.64f, 1f);
			controls.Find(left).SetParent(group.transform, true);
			controls.Find(right).SetParent(group.transform, true);
			return group;
		}
	}
}
