// Stand-in for the Unity engine: ParticleSystem (legacy start/emission settings, play state) and the legacy ParticleEmitter; no particles are simulated.
namespace UnityEngine
{
	/// <summary>
	/// Holds its settings and whether it is playing. Play, Stop and Clear also act on the particle
	/// systems below it, as Unity's default withChildren does.
	/// </summary>
	public sealed class ParticleSystem : Component
	{
		public ParticleSystem() { }

		public float emissionRate { get; set; } = 10f;
		public Color startColor { get; set; } = new Color(1f, 1f, 1f, 1f);
		public float startSize { get; set; } = 1f;
		public float startSpeed { get; set; } = 5f;

		public bool isPlaying { get; private set; }

		public void Play() { Play(true); }
		public void Play(bool withChildren) { foreach (ParticleSystem p in Targets(withChildren)) p.isPlaying = true; }

		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { foreach (ParticleSystem p in Targets(withChildren)) p.isPlaying = false; }

		/// <summary>Removes the live particles; there are none to remove.</summary>
		public void Clear() { Clear(true); }
		public void Clear(bool withChildren) { }

		ParticleSystem[] Targets(bool withChildren)
		{
			if (!withChildren || gameObject == null) return new[] { this };
			return GetComponentsInChildren<ParticleSystem>(true);
		}
	}

	/// <summary>Legacy emitter: only its on/off switch.</summary>
	public class ParticleEmitter : Component
	{
		public ParticleEmitter() { }

		public bool enabled { get; set; } = true;
	}
}
