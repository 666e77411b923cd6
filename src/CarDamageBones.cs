/*
 * Turns collisions into vehicle damage: each hit above a force threshold dents part meshes or
 * pushes bones inward around the contact points, takes health from the parts and from the car,
 * loops a part's animation at half health, and breaks a detachable part off as its own physics
 * body. Start caches squared limits and registers every part's bones once in a shared list, so a
 * per-collision bit array can stop a bone shared by two parts from moving twice. OnCollisionEnter
 * drives the chain through DeformPart or WasPartHit, then scales the car's damage by which side of
 * each car was involved. Update plays loose-part animations only while the car moves and, while
 * repair is set, eases dented vertices back until they settle.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;
using ParkingGame.VehicleDamage;



/// <summary>
/// Per-part settings edited in the inspector; the hidden fields are filled by InitializeParts, and
/// a part either deforms its mesh vertices (when it has no bones) or moves its listed bones.
/// </summary>
[Serializable]
public class DeformablePart {
	public MeshFilter meshFilter;
	/// <summary>
	/// Current health; InitializeParts copies it into maxHitPoints, and when it reaches zero a
	/// detachable part breaks off.
	/// </summary>
	public float hitPoints;
	public float collateralDamage = .25f;
	public bool deformable = true;
	public List<Transform> bones = new List<Transform>();
	public bool detachable;
	/// <summary>
	/// Critical parts are still deformed but never lose hit points in OnCollisionEnter.
	/// </summary>
	public bool critical;
	
	[HideInInspector]
	public float maxHitPoints;
	[NonSerialized]
	[HideInInspector]
	public GameObject gameObject;

	[HideInInspector]	
	public Vector3[] originalMeshData;
	[HideInInspector]
	public int[] boneIds;				// Note: We map from bone index in bones to bone ID (index in allBones)

	[HideInInspector]
	public List<Vector3> debugContactPoints = new List<Vector3>();
}

// Script to simulate deformable body for vehicles
public class CarDamageBones : MonoBehaviour {

	public float minimalAnimVel = 1f;

	/// <summary>
	/// 1 while the car moves faster than minimalAnimVel, else 0, so loose-part animations freeze
	/// when the car stands still.
	/// </summary>
	private float playAnimationsSpeed;

	public List<DeformablePart> deformableParts = new List<DeformablePart>();
	private List<DeformablePart> criticalParts = new List<DeformablePart>();

	[HideInInspector]
	public bool repair;

	// Vars
	public float deformNoise = .005f;				// Randomness of deformation
	public float deformRadius = .5f;				// Bump size
	private float bounceBackSleepCap = .002f;		// Vertex position when CarDamage can be put to sleep

	public float bounceBackSpeed = 2;							// Vertex bounce back speed
	/// <summary>
	/// Cleared by any collision over the threshold; Update runs the repair pass only while this is
	/// false.
	/// </summary>
	private bool sleep = true;										// Asleep?
	public float maxDeform = .5f;					// Max vertex distance from original position
	private float maxDeformSq;						// Cached

	private float minForce = 5;					// Minimum force threshold for deformation
	public float multiplier = .1f;						// Deformation multiplier

	public float YforceDamp = 1;					// Y axis velocity damping. Useful for slopes. Inspector slider is 0-1

	public float maxBoneDeform = .1f;				// Max bone to origin distance
	private float maxBoneDeformSq;					// Cached

	//unit upward angle sensetive 
	public float forntAngleWide = 45;
	public float backAngleWide = 45;

	public float forntDamageMultiplayer = 1.1f;
	public float sideDamageMultiplayer = 0.7f;
	public float backDamageMultiplayer = 0.4f;

	public float attackForntDamageMultiplayer =1;
	public float attackSideDamageMultiplayer = 1;
	public float attackBackDamageMultiplayer = 1;


	public float carMaxHitPoints = 100;
	private float carHitPoints = 100;
	
	private float deformRadiusSq;
	private Vector3 colRelVel;
	private Vector3[] colliderVerts;
	private Vector3 vec;
	private Transform trs;
	private Transform myTransform;
	private CarDamageBones other;
	private Rigidbody body;
	private int i;

	/// <summary>
	/// One bit per entry in allBones; cleared at the start of each collision and set when a bone
	/// moves, so a bone listed in several parts is pushed only once per hit.
	/// </summary>
	private BitArray dirtyBones;
	private List<Transform> allBones;
	private List<BoneTransform> initialBoneTransforms;
	private Dictionary<Transform, BoneTransform> dictInitialBoneTransforms;

	/// <summary>
	/// States of animations started at half health; Update sets all their speeds together, and
	/// DetachPart removes a part's states when it breaks off.
	/// </summary>
	private List<AnimationState> partsAnimations;
	
	// Use this for initialization
	void Start () {
		carHitPoints = carMaxHitPoints;
		// Stored as its complement, so with the default 45 a hit counts as frontal when the
		// horizontal angle in OnCollisionEnter exceeds 135 degrees; backAngleWide is compared as
		// entered.
		forntAngleWide = 180 - forntAngleWide;
		myTransform = transform;
		body = GetComponent<Rigidbody>();
		maxDeformSq = maxDeform * maxDeform;

		maxBoneDeformSq = maxBoneDeform * maxBoneDeform;
		deformRadiusSq = deformRadius * deformRadius;

		allBones = new List<Transform>(deformableParts.Count * 2);
		initialBoneTransforms = new List<BoneTransform>(deformableParts.Count * 2);
		dictInitialBoneTransforms = new Dictionary<Transform, BoneTransform>(deformableParts.Count * 2);

		partsAnimations = new List<AnimationState>(deformableParts.Count);
		
		InitializeParts();

		VehicleDamageManager.Instance.Init();
	}

	/// <summary>
	/// Rebuilds the bone registry and caches from the current state, so calling it again after
	/// damage takes the dented mesh as original and the current health as maximum.
	/// </summary>
	public void InitializeParts()
	{
		allBones.Clear();
		initialBoneTransforms.Clear();
		dictInitialBoneTransforms.Clear();
		criticalParts.Clear();

		for(int i = 0; i < deformableParts.Count; ++i)
		{
			var part = deformableParts[i];
			if(part.bones.Count == 0)
			{
				// Reading mesh gives this renderer its own mesh instance, so denting one car
				// leaves other objects that share the asset unchanged.
				part.originalMeshData = part.meshFilter.mesh.vertices;
			}

			part.gameObject = part.meshFilter.gameObject;
			part.maxHitPoints = part.hitPoints;

			part.boneIds = new int[part.bones.Count];
			for(int j = 0; j < part.bones.Count; ++j)
			{
				var bone = part.bones[j];
				// IndexOf removes duplicates among bones shared between parts; each distinct bone
				// gets one id, one recorded initial local transform and one dirty bit.
				int boneId = allBones.IndexOf(bone);
				if(boneId < 0)
				{
					boneId = allBones.Count;
					allBones.Add(bone);

					BoneTransform boneTransform = new BoneTransform(bone);
					dictInitialBoneTransforms.Add(bone, boneTransform);
					initialBoneTransforms.Add(boneTransform);
				}

				part.boneIds[j] = boneId;
			}

			if(part.critical)
			{
				criticalParts.Add(part);
			}
		}

		// Sized after all bones are registered, so it must be rebuilt whenever allBones changes.
		dirtyBones = new BitArray(allBones.Count);
		dirtyBones.SetAll(false);
	}

	private struct BoneTransform {
		public Vector3 position;
		public Quaternion rotation;

		public BoneTransform(Vector3 _position, Quaternion _rotation)
		{
			position = _position;
			rotation = _rotation;
		}

		public BoneTransform(Transform transform)
		{
			position = transform.localPosition;
			rotation = transform.localRotation;
		}
	}
	
	// Update is called once per frame
	void Update () {
		playAnimationsSpeed =
			body.velocity.magnitude > minimalAnimVel ? 1f : 0f;
		// Only the first state is checked because every registered state is always set to the same
		// speed.
		if (partsAnimations.Count != 0 && partsAnimations [0].speed != playAnimationsSpeed) {
			for (int i = 0; i < partsAnimations.Count; i++) {
				partsAnimations [i].speed = playAnimationsSpeed;
			}
		}
		// Repair runs only after a collision has woken the component, and the flag clears itself
		// once every vertex and bone is back within bounceBackSleepCap.
		if(!sleep && repair && bounceBackSpeed > 0f)
		{
			sleep = true;
			
			for(int j = 0; j < deformableParts.Count; j++)
			{
				var part = deformableParts[j];
				// Health returns to maxHitPoints on the first repair frame.
				part.hitPoints = part.maxHitPoints;
				if(part.originalMeshData == null)
				{
					for(int b = 0; b < part.bones.Count; b++)
					{
						Vector3 initialPosition = initialBoneTransforms[part.boneIds[b]].position;
						Transform boneToRepair = part.bones[b];
						boneToRepair.localPosition += (initialPosition - boneToRepair.localPosition) * (Time.deltaTime * bounceBackSpeed);
						if((initialPosition - boneToRepair.localPosition).magnitude >= bounceBackSleepCap)
							sleep = false;
					}
					continue;
				}
				var vertices = part.meshFilter.mesh.vertices;
				for(int i = 0; i < vertices.Length; i++)
				{
					// Each frame closes the fraction deltaTime * bounceBackSpeed of the remaining
					// gap; at 50 fps and speed 2 that is 4 percent, so the dent shrinks
					// geometrically rather than linearly.
					vertices[i] += (part.originalMeshData[i] - vertices[i]) * (Time.deltaTime * bounceBackSpeed);

					if((part.originalMeshData[i] - vertices[i]).magnitude >= bounceBackSleepCap)
						sleep = false;
				}
				
				part.meshFilter.mesh.vertices = vertices;
				part.meshFilter.mesh.RecalculateNormals();
				part.meshFilter.mesh.RecalculateBounds();
			}
			
			if(sleep)
				repair = false;
		}
		
		if(Application.isEditor)
		{
			// Clamp in editor so we can't go beyond that max in the editor at runtime
			// Editor slider is 0-1. Just don't want the users accitentally messing it up more than that :)
			YforceDamp = Mathf.Clamp01(YforceDamp);
		}
	}

	/// <summary>
	/// Handles the whole damage chain for one collision: filter by force, deform parts, update part
	/// health and effects, then charge the car by impact side.
	/// </summary>
	void OnCollisionEnter(Collision collision)
	{
		if(collision.contacts.Length > 0 && myTransform != null)			// sometimes myTransform can be destroyed too
		{
			// Fetch other object's CarDamage
			other = collision.gameObject.GetComponent<CarDamageBones>();

			// Relative collision velocity. This is the along which we will deform
			colRelVel = collision.relativeVelocity;
			// The damping below scales the whole vector, not only its Y part: a contact normal
			// parallel to the car's up with YforceDamp 1 zeroes it, so such hits never pass the
			// threshold.
			Debug.DrawLine(transform.position, new Vector3(transform.position.x + colRelVel.x, transform.position.y + colRelVel.y, transform.position.z + colRelVel.z), Color.yellow);

			// Y axis velocity is damped in the direction of the contact normal up vector
			colRelVel *= 1f - (Mathf.Abs(Vector3.Dot(myTransform.up, collision.contacts[0].normal)) * YforceDamp);

			// Angle of contact.
			float contactAngle = Mathf.Abs(Vector3.Dot(collision.contacts[0].normal, colRelVel.normalized));

			// Threshold
			if(colRelVel.magnitude * contactAngle >= minForce)
			{
				// Reached when the speed component along the contact normal is at least minForce;
				// 10 m/s at 60 degrees from the normal gives 10 * 0.5 = 5, just enough.
				sleep = false;
				
				// Recalculate relative velocity vector into object space. This is the normal against which we apply the deformation.
				vec = myTransform.InverseTransformDirection(colRelVel) * multiplier * 0.1f;
				// A direction change keeps length, so this is the relative speed times multiplier
				// * 0.1; 10 m/s with the default 0.1 gives 0.1, used both as dent size and as
				// health loss.
				float collisionMagnitude = vec.magnitude;
				
				Vector3 colRelVelObj = myTransform.InverseTransformDirection(colRelVel);
				Debug.DrawLine(transform.position, new Vector3(transform.position.x + colRelVelObj.x, transform.position.y + colRelVelObj.y, transform.position.z + colRelVelObj.z), Color.cyan);

				dirtyBones.SetAll(false);

				// Loop through assigned verts to deform them
				for(int i = 0; i < deformableParts.Count; i++)
				{
					var part = deformableParts[i];
					if(part == null || part.hitPoints <= 0)
					{
						continue;
					}

					// In order for collateral damage to occur, the part needs to pass
					// the deformRadius and need to be deformable.
					// If it has bones, they need to actually be activated as well.
					if(!part.deformable && WasPartHit(part, collision) || DeformPart(part, collision, collisionMagnitude))
					{
						// && binds before ||, so a non-deformable part counts as hit when
						// WasPartHit finds contact, while a deformable one counts only if
						// DeformPart actually moved a vertex or bone.
						if(!part.critical)
						{
							part.hitPoints = Mathf.Max(0, part.hitPoints - collisionMagnitude);
						}

						if(part.hitPoints <= 0)
						{
							// At zero health a detachable part leaves the car; any other part
							// stays at zero and is skipped by the health check above on later
							// hits.
							if(part.detachable)
							{
								DetachPart(part);
								i--;
							}
						}
						else if(part.hitPoints <= part.maxHitPoints / 2 && part.gameObject.GetComponent<Animation>() != null)
						{
							// Starts the loop once at half health; its states are registered with
							// the current speed so they freeze together with the car.
							Animation partAnimation = part.gameObject.GetComponent<Animation>();
							if(!partAnimation.isPlaying)
							{
								partAnimation.wrapMode = WrapMode.Loop;
								partAnimation.Play();
								foreach(AnimationState state in partAnimation)
								{
									partsAnimations.Add(state);
									state.speed = playAnimationsSpeed;
								}
							}
						}
					}
				}
				// Angle in the horizontal plane, 0 to 180 degrees; with defaults, above 135 is
				// front (x1.1), below 45 is rear (x0.4), anything between is side (x0.7).
				float angleA = Vector2.Angle(new Vector2(colRelVel.x, colRelVel.z), new Vector2(myTransform.forward.x, myTransform.forward.z));
				float finalMltp = 1f;
				if(forntAngleWide < angleA)
				{
					finalMltp *= forntDamageMultiplayer;
				}else if(backAngleWide > angleA)
				{
					finalMltp *= backDamageMultiplayer;
				}else
				{
					finalMltp *= sideDamageMultiplayer;
				}
				if(other!=null)
				{
					// The other car measures the opposite velocity against its own forward and
					// contributes its attack multiplier, so with defaults a front-classified hit
					// gives 1.1 * 1 = 1.1.
					float angleB = Vector2.Angle(new Vector2(-colRelVel.x, -colRelVel.z), new Vector2(other.transform.forward.x, other.transform.forward.z));
					if(other.forntAngleWide < angleB)
					{
						finalMltp *= other.attackForntDamageMultiplayer;
					}else if(other.backAngleWide > angleB)
					{
						finalMltp *= other.attackBackDamageMultiplayer;
					}else
					{
						finalMltp *= other.attackSideDamageMultiplayer;
					}
				}
				// For example, collisionMagnitude 0.1 on a side hit removes 0.1 * 0.7 = 0.07 from
				// the default 100.
				carHitPoints -= collisionMagnitude*finalMltp;
				if(carHitPoints <= 0)
				{
					carHitPoints = Mathf.Max(0, carHitPoints);
					Debug.Log(name + "CAR DESTROYED");
				}
			}
		}
	}

	/// <summary>
	/// Breaks a part off as a free physics body: health is zeroed, its animation is stopped and
	/// unregistered, a collider and rigidbody are added, and the part is dropped from
	/// deformableParts so no later collision touches it.
	/// </summary>
	private void DetachPart(DeformablePart part)
	{
		MeshFilter meshFilter = part.meshFilter;
		part.hitPoints = 0;
		GameObject meshGameObject = part.gameObject;


		Debug.Log(part + ":" + meshGameObject + ":" + part.gameObject);

		if(meshGameObject.GetComponent<Animation>() != null)
		{
			Animation anim = meshGameObject.GetComponent<Animation>();
			if(anim.isPlaying)
			{
				anim.Stop();
				foreach(AnimationState state in anim)
				{
					partsAnimations.Remove(state);
				}
			}
		}

		MeshCollider collider = meshGameObject.AddComponent<MeshCollider>();
		// Unity only allows convex mesh colliders on non-kinematic rigidbodies; the collider uses
		// the current dented mesh.
		collider.convex = true;
		collider.sharedMesh = meshFilter.mesh;

		var rigidBody = meshGameObject.AddComponent<Rigidbody>();
		rigidBody.mass = 1;
		rigidBody.interpolation = RigidbodyInterpolation.Interpolate;

		meshGameObject.transform.position = meshFilter.transform.position;
		meshGameObject.transform.rotation = meshFilter.transform.rotation;

		// DetachedPart later freezes the body once it settles.
		meshGameObject.AddComponent<DetachedPart>();
		meshGameObject.transform.parent = myTransform.root;

		deformableParts.Remove(part);
	}

	/// <summary>
	/// Hit test that deforms nothing, used for non-deformable parts.
	/// </summary>
	private bool WasPartHit(DeformablePart part, Collision collision)
	{
		bool hitPart = false;
		if(part.bones.Count > 0)
		{
			hitPart = WereBonesHit(part, collision);
		}
		else
		{
			hitPart = WereVerticesHit(part, collision);
		}

		return hitPart;
	}

	/// <summary>
	/// Compares in the mesh's local space, so deformRadius is in unscaled mesh units here; returns
	/// on the first vertex within the radius.
	/// </summary>
	private bool WereVerticesHit(DeformablePart part, Collision collision)
	{
		Transform tr = part.meshFilter.transform;
		Vector3[] vertices = part.meshFilter.mesh.vertices;
		for(int i = 0; i < collision.contacts.Length; i++)
		{
			ContactPoint contact = collision.contacts[i];
			Vector3 dirtyPoint = tr.InverseTransformPoint(contact.point);
			for(int j = 0; j < vertices.Length; j++)
			{
				if((dirtyPoint - vertices[j]).sqrMagnitude < deformRadiusSq)
				{
					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// World-space test against bone positions; bones already moved during this collision are
	/// skipped and do not count as a hit.
	/// </summary>
	private bool WereBonesHit(DeformablePart part, Collision collision)
	{
		bool hitPart = false;

		// Loop through registered contact points
		// Collisions contain a normal so the same amount of contact points can hit more than 1 collider
		for(int i = 0; !hitPart && i < collision.contacts.Length; i++)
		{
			ContactPoint contact = collision.contacts[i];
			Vector3 contactPoint = contact.point;

			// Check wether we can deform any bones in the part
			for(int j = 0; j < part.bones.Count; j++)
			{
				int boneId = part.boneIds[j];
				if(dirtyBones[boneId])
				{
					continue;
				}

				Transform bone = part.bones[j];
				Vector3 bonePosition = bone.position;
				if((contactPoint - bonePosition).sqrMagnitude < deformRadiusSq)
				{
					hitPart = true;
					break;
				}
			}
		}

		return hitPart;
	}

	/// <summary>
	/// Routes deformable parts to bone or vertex deformation; non-deformable parts always return
	/// false here.
	/// </summary>
	private bool DeformPart(DeformablePart part, Collision collision, float collisionMagnitude)
	{
		bool deformedPart = false;
		if(part.bones.Count > 0 && part.deformable)
		{
			deformedPart = DeformBones(part, collision, collisionMagnitude);
		}
		else if(part.deformable)
		{
			deformedPart = DeformVertices(part, collision, collisionMagnitude);
		}

		return deformedPart;
	}

	/// <summary>
	/// Pushes every vertex within deformRadius of any contact toward the car centre; contacts add
	/// up, with the total offset capped by maxDeform.
	/// </summary>
	private bool DeformVertices(DeformablePart part, Collision collision, float collisionMagnitude)
	{
		// - Vars
		float deformRadiusInverse = 1f / deformRadius;
		
		// Flag to only process when needed
		bool deformedAny = false;

		Transform tr = part.meshFilter.transform;
		Mesh deformingMesh = part.meshFilter.mesh;

		// Original and local copy of mesh vertices plus Transform for conversion
		// to local space
		Vector3[] origMesh = part.originalMeshData;
		Vector3[] verts = deformingMesh.vertices;

		// Loop through registered contact points
		// Collisions contain a normal so the same amount of contact points can hit more than 1 collider
		for(int i = 0; i < collision.contacts.Length; i++)
		{
			ContactPoint contact = collision.contacts[i];

			// Contact normal
			Vector3 contactNormV = tr.InverseTransformDirection((myTransform.position - contact.point).normalized);
			
			// Contact position in object space for deforming
			Vector3 contactPos = tr.InverseTransformPoint(contact.point);

			// Vertex count
			for(int j = 0; j < verts.Length; j++)
			{
				// Deform vertex inside bounds if the contact point bump is close enough to the actual vertex
				if((contactPos - verts[j]).sqrMagnitude < deformRadiusSq)
				{
					// The push falls off linearly: with radius 0.5, a vertex 0.1 from the contact
					// and collisionMagnitude 0.1 moves 0.1 * 0.4 / 0.5 = 0.08 toward the centre,
					// plus up to deformNoise of random jitter.
					deformedAny = true;
					
					// Move vertex inversely along the contacts normal
					// vertex far away from the hit will deform less than a vertex closer
					verts[j] += collisionMagnitude * contactNormV * (deformRadius - (contactPos - verts[j]).magnitude) * deformRadiusInverse + (UnityEngine.Random.onUnitSphere * deformNoise);

					if(maxDeform > 0)
					{
						// Cap distance from original vertex pos
						if((verts[j] - origMesh[j]).sqrMagnitude > maxDeformSq)
						{
							// Keeps the offset's direction but shortens it to maxDeform (0.5 by
							// default).
							verts[j] = origMesh[j] + Vector3.ClampMagnitude(verts[j] - origMesh[j], maxDeform);
						}
					}
				}
			}
		}

		// Update meshes
		if(deformedAny)
		{
			// Only bounds are recalculated here; normals stay as they were until the repair pass
			// recalculates them.
			deformingMesh.vertices = verts;
			deformingMesh.RecalculateBounds();
		}

		return deformedAny;
	}

	/// <summary>
	/// Pushes each bone within deformRadius of a contact toward the car centre, at most once per
	/// collision across all parts.
	/// </summary>
	private bool DeformBones(DeformablePart part, Collision collision, float collisionMagnitude)
	{
		// - Vars
		float deformRadiusInverse = 1f / deformRadius;
		
		// Flag to only process when needed
		bool deformedAny = false;

		// Loop through registered contact points
		// Collisions contain a normal so the same amount of contact points can hit more than 1 collider
		for(int i = 0; i < collision.contacts.Length; i++)
		{
			ContactPoint contact = collision.contacts[i];

			// Contact position in world space
			Vector3 contactPoint = contact.point;

			// Check wether we can deform any bones in the part
			for(int j = 0; j < part.bones.Count; j++)
			{
				int boneId = part.boneIds[j];
				if(dirtyBones[boneId])
				{
					continue;
				}

				Transform bone = part.bones[j];
				Vector3 bonePosition = bone.position;
				if((contactPoint - bonePosition).sqrMagnitude < deformRadiusSq)
				{
					BoneTransform boneTransform;
					// Every part bone was registered in InitializeParts, so this finds the local
					// transform recorded there.
					dictInitialBoneTransforms.TryGetValue(bone, out boneTransform);

					// Contact normal
					Vector3 contactNormV = (myTransform.position - bonePosition).normalized;

					deformedAny = true;

					// Move the bone inversely along the contacts normal
					Vector3 deformDelta = collisionMagnitude * contactNormV * deformRadiusInverse + (UnityEngine.Random.onUnitSphere * deformNoise);
					bonePosition += deformDelta;

					// The pushed position is kept within maxBoneDeform of the stored original
					// position, both taken in world space.
					Vector3 origPosition = bone.parent != null ? bone.parent.TransformPoint(boneTransform.position) : boneTransform.position;
					Vector3 posDiff = bonePosition - origPosition;
					if(posDiff.sqrMagnitude > maxBoneDeformSq)
					{
						// Cap distance from original bone pos
						posDiff = Vector3.ClampMagnitude(posDiff, maxBoneDeform);
					}

					bone.position = origPosition + posDiff;

					dirtyBones[boneId] = true;
				}
			}
		}

		return deformedAny;
	}


	/// <summary>
	/// Returns 1 at full health and 0 once destroyed; a carMaxHitPoints of zero yields a non-finite
	/// float.
	/// </summary>
	public float carHitPointsPercent()
	{
		return carHitPoints / carMaxHitPoints;
	}
}
