// Stand-in for the Unity engine: legacy Animation, AnimationState, AnimationClip and Animator, kept as data.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		Dictionary<string, float> ends = new Dictionary<string, float>();
		// The time of the last key of the longest curve.
		public float length { get { return ends.Count == 0 ? 0 : ends.Values.Max(); } }
		public WrapMode wrapMode { get; set; }
		public bool legacy { get; set; }
		/// <summary>
		/// Only the time of each curve's last key is kept, so playing a clip moves nothing in this
		/// stub, unlike Unity, which samples the curves onto the object's properties.
		/// </summary>
		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
		{
			string key = relativePath + "/" + type + "." + propertyName;
			if (curve == null) ends.Remove(key);
			else ends[key] = curve.keys.Length == 0 ? 0 : curve.keys.Max(k => k.time);
		}
	}

	public class AnimationState
	{
		internal Animation owner;
		WrapMode? mode;
		internal AnimationState(Animation owner, AnimationClip clip, string name) { this.owner = owner; this.clip = clip; this.name = name; }
		public string name { get; private set; }
		public AnimationClip clip { get; private set; }
		public bool enabled { get; set; }
		public float time { get; set; }
		public float speed { get; set; } = 1;
		public float length { get { return clip.length; } }
		public float normalizedTime { get { return length == 0 ? 0 : time / length; } set { time = value * length; } }
		// Unless set here, the clip's wrap mode, else the Animation's.
		public WrapMode wrapMode
		{
			get { return mode ?? (clip.wrapMode != WrapMode.Default ? clip.wrapMode : owner.wrapMode); }
			set { mode = value; }
		}
		bool Looping { get { return wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong; } }
		bool AtEnd { get { return speed < 0 ? time <= 0 : time >= length; } }
		// Stopped, or held on its last frame: a queued animation may start.
		internal bool Done { get { return !enabled || (!Looping && AtEnd); } }

		internal void Advance(float dt)
		{
			time += dt * speed;
			if (Looping || !AtEnd) return;
			if (wrapMode == WrapMode.ClampForever) time = Math.Clamp(time, 0, length);
			else Stop();
		}
		internal void Stop() { enabled = false; time = 0; }
		internal AnimationState CopyFor(Animation owner) { var s = (AnimationState)MemberwiseClone(); s.owner = owner; return s; }
	}

	public class Animation : Behaviour, IEnumerable
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		List<AnimationState> queue = new List<AnimationState>();
		public AnimationClip clip { get; set; }
		public WrapMode wrapMode { get; set; }
		public AnimationState this[string name] { get { AnimationState s; return states.TryGetValue(name, out s) ? s : null; } }
		public bool isPlaying { get { return states.Values.Any(s => s.enabled); } }
		public bool IsPlaying(string name) { var s = this[name]; return s != null && s.enabled; }
		public IEnumerator GetEnumerator() { return states.Values.GetEnumerator(); }

		public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState(this, clip, newName); }

		public bool Play()
		{
			if (clip == null) return false;
			var s = states.Values.FirstOrDefault(x => x.clip == clip);
			if (s == null) AddClip(clip, clip.name);
			return Play(s == null ? clip.name : s.name);
		}

		// Stops the others; a state already playing goes on from where it is, a stopped one from its time.
		public bool Play(string animation)
		{
			var s = this[animation];
			if (s == null) return false;
			queue.Clear();
			foreach (var o in states.Values) if (o != s && o.enabled) o.Stop();
			s.enabled = true;
			return true;
		}

		// Starts when the ones playing are done, from the beginning.
		public AnimationState PlayQueued(string animation)
		{
			var s = this[animation];
			if (s == null) return null;
			queue.Add(s);
			StartQueued();
			return s;
		}

		public void Stop()
		{
			queue.Clear();
			foreach (var s in states.Values) s.Stop();
		}

		void StartQueued()
		{
			if (queue.Count == 0 || !states.Values.All(x => x.Done)) return;
			var s = queue[0];
			queue.RemoveAt(0);
			foreach (var o in states.Values) o.Stop();
			s.time = s.speed < 0 ? s.length : 0;
			s.enabled = true;
		}

		internal override void EngineFrame()
		{
			foreach (var s in states.Values.Where(x => x.enabled).ToList()) s.Advance(Time.deltaTime);
			StartQueued();
		}

		internal override void AfterClone()
		{
			states = states.ToDictionary(p => p.Key, p => p.Value.CopyFor(this));
			queue = queue.Select(s => states[s.name]).ToList();
		}
	}

	public class Animator : Behaviour
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public float GetFloat(string name) { return Get<float>(name); }
		public int GetInteger(string name) { return Get<int>(name); }
		public bool GetBool(string name) { return Get<bool>(name); }
		T Get<T>(string name) { object v; return parameters.TryGetValue(name, out v) && v is T ? (T)v : default(T); }
		internal override void AfterClone() { parameters = new Dictionary<string, object>(parameters); }
	}
}
