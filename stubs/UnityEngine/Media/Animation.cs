// Stand-in for the Unity engine: legacy Animation with its AnimationStates and AnimationClips, and WrapMode; time runs from Time.time, poses are not applied.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	/// <summary>A clip holds only its name, length in seconds and wrap mode; it animates nothing.</summary>
	public sealed class AnimationClip : Object
	{
		public AnimationClip() { name = ""; }

		public float length { get; set; }
		public WrapMode wrapMode { get; set; }
	}

	/// <summary>
	/// Playback of one clip in an Animation. Its time advances with Time.time times speed while
	/// enabled. A Once/Clamp state stops and rewinds when its time reaches the clip length;
	/// ClampForever holds at the end and keeps playing; Loop and PingPong never end.
	/// </summary>
	public sealed class AnimationState
	{
		internal readonly Animation owner;
		internal readonly AnimationClip clip;
		bool running;
		float baseTime;
		float baseClock;
		float stateSpeed = 1f;

		internal AnimationState(Animation owner, AnimationClip clip, string name)
		{
			this.owner = owner;
			this.clip = clip;
			this.name = name;
		}

		public string name { get; set; }
		public WrapMode wrapMode { get; set; }
		public float length { get { return clip != null ? clip.length : 0f; } }

		internal WrapMode EffectiveWrap
		{
			get
			{
				if (wrapMode != WrapMode.Default) return wrapMode;
				if (clip != null && clip.wrapMode != WrapMode.Default) return clip.wrapMode;
				if (owner != null && owner.wrapMode != WrapMode.Default) return owner.wrapMode;
				return WrapMode.Once;
			}
		}

		/// <summary>Playing when enabled and (for Once/Clamp) not yet past the end, or waiting in a queue.</summary>
		public bool enabled
		{
			get { Settle(); return running; }
			set
			{
				Settle();
				if (value == running) return;
				if (value) { baseClock = Now; running = true; }
				else { baseTime = RawTime; running = false; }
			}
		}

		public float speed
		{
			get { return stateSpeed; }
			set { Settle(); baseTime = RawTime; baseClock = System.Math.Max(baseClock, Now); stateSpeed = value; }
		}

		public float time
		{
			get { Settle(); return RawTime; }
			set { Settle(); baseTime = value; if (running) baseClock = Now; }
		}

		/// <summary>Whether it has started (it may still be waiting behind the clips it was queued after).</summary>
		internal bool Started { get { return running && Now >= baseClock; } }

		/// <summary>Seconds of game time until a Once/Clamp state ends; infinite for the others.</summary>
		internal float Remaining
		{
			get
			{
				if (!enabled) return 0f;
				WrapMode w = EffectiveWrap;
				if ((w != WrapMode.Once) || stateSpeed <= 0f) return float.PositiveInfinity;
				return System.Math.Max(0f, baseClock - Now) + System.Math.Max(0f, length - RawTime) / stateSpeed;
			}
		}

		internal void Begin(float startDelay)
		{
			baseTime = 0f;
			baseClock = Now + startDelay;
			running = true;
		}

		internal void Halt()
		{
			running = false;
			baseTime = 0f;
		}

		static float Now { get { return Time.time; } }

		float RawTime
		{
			get
			{
				if (!running) return baseTime;
				float elapsed = Now - baseClock;
				float t = elapsed > 0f ? baseTime + elapsed * stateSpeed : baseTime;
				// ClampForever holds at the last frame and keeps playing.
				if (EffectiveWrap == WrapMode.ClampForever && t > length) t = length;
				return t;
			}
		}

		/// <summary>Ends a Once/Clamp state that has run past its clip, rewinding it.</summary>
		void Settle()
		{
			if (!running || EffectiveWrap != WrapMode.Once) return;
			float t = RawTime;
			if (stateSpeed >= 0f ? t >= length : t <= 0f)
			{
				running = false;
				baseTime = 0f;
			}
		}
	}

	/// <summary>
	/// Legacy animation component: a set of named states, one per added clip. Nothing is posed;
	/// Sample has nothing to apply. Play starts a state from the beginning unless it is already
	/// playing, and stops the others.
	/// </summary>
	public sealed class Animation : Behaviour, IEnumerable
	{
		AnimationClip[] clips = new AnimationClip[0];
		string[] clipNames = new string[0];
		List<AnimationState> states;

		public Animation() { }

		/// <summary>The default clip, played by Play().</summary>
		public AnimationClip clip { get; set; }
		public WrapMode wrapMode { get; set; }
		/// <summary>As in Unity, on by default: the default clip plays when the component is enabled.</summary>
		public bool playAutomatically { get; set; } = true;

		void OnEnable() { if (playAutomatically && !isPlaying) Play(); }

		/// <summary>States belong to this component; a copy made by Instantiate rebuilds its own from the clips.</summary>
		List<AnimationState> States
		{
			get
			{
				if (states == null || (states.Count > 0 && !ReferenceEquals(states[0].owner, this)))
				{
					states = new List<AnimationState>();
					for (int i = 0; i < clips.Length; i++) states.Add(new AnimationState(this, clips[i], clipNames[i]));
				}
				return states;
			}
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			if (clip == null) return;
			List<AnimationClip> c = new List<AnimationClip>(clips);
			List<string> n = new List<string>(clipNames);
			int existing = n.IndexOf(newName);
			if (existing >= 0) { c[existing] = clip; States[existing] = new AnimationState(this, clip, newName); }
			else { c.Add(clip); n.Add(newName); States.Add(new AnimationState(this, clip, newName)); }
			clips = c.ToArray();
			clipNames = n.ToArray();
			if (this.clip == null) this.clip = clip;
		}

		public AnimationState this[string name]
		{
			get
			{
				foreach (AnimationState s in States) if (s.name == name) return s;
				return null;
			}
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in States) if (s.enabled) return true;
				return false;
			}
		}

		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			return s != null && s.enabled && s.Started;
		}

		public bool Play()
		{
			if (clip == null) return false;
			foreach (AnimationState s in States)
				if (s.clip == clip) return Play(s.name);
			return false;
		}

		public bool Play(string animation)
		{
			AnimationState target = this[animation];
			if (target == null) return false;
			foreach (AnimationState s in States) if (s != target) s.Halt();
			if (!target.enabled || !target.Started) target.Begin(0f);
			return true;
		}

		/// <summary>No blending here: the fade is immediate.</summary>
		public void CrossFade(string animation, float fadeLength)
		{
			Play(animation);
		}

		/// <summary>Starts the state once every playing state has ended (at once if none is playing).</summary>
		public AnimationState PlayQueued(string animation)
		{
			AnimationState target = this[animation];
			if (target == null) return null;
			float wait = 0f;
			foreach (AnimationState s in States)
				if (s != target && s.enabled) wait = System.Math.Max(wait, s.Remaining);
			if (float.IsPositiveInfinity(wait)) return target;
			target.Begin(wait);
			return target;
		}

		/// <summary>Stops and rewinds every state.</summary>
		public void Stop()
		{
			foreach (AnimationState s in States) s.Halt();
		}

		public void Stop(string name)
		{
			AnimationState s = this[name];
			if (s != null) s.Halt();
		}

		public void Sample() { }

		public IEnumerator GetEnumerator()
		{
			return new List<AnimationState>(States).GetEnumerator();
		}
	}
}
