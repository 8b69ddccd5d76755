// Stands in for iTween (Bob Berkebile's tweening library): MoveTo, MoveBy, ScaleTo, ShakePosition, PunchScale and Stop.
// As in iTween, each tween is an iTween component added to the tweened object, advanced in its Update; keys match
// case-insensitively. Arguments: "position" (Vector3 or Transform) or "x"/"y"/"z", "amount", "scale", "islocal", "time"
// (default 1 s), "speed" (units per second, instead of time), "delay", "easetype" (default easeOutExpo), "ignoretimescale",
// "oncomplete" and "oncompletetarget". At the end the exact end value is set, the component removed and "oncomplete" sent with
// SendMessage(name, null, DontRequireReceiver) to "oncompletetarget" (or the tweened object). A new tween of the same kind on the
// same object replaces the running one, unless it has the very same arguments (then the running one goes on).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeInQuad, easeOutQuad, easeInOutQuad,
		easeInCubic, easeOutCubic, easeInOutCubic,
		easeInQuart, easeOutQuart, easeInOutQuart,
		easeInQuint, easeOutQuint, easeInOutQuint,
		easeInSine, easeOutSine, easeInOutSine,
		easeInExpo, easeOutExpo, easeInOutExpo,
		easeInCirc, easeOutCirc, easeInOutCirc,
		linear, spring,
		easeInBounce, easeOutBounce, easeInOutBounce,
		easeInBack, easeOutBack, easeInOutBack,
		easeInElastic, easeOutElastic, easeInOutElastic,
		punch
	}

	enum Kind { Move, MoveBy, Scale, Shake, Punch }

	// Every running tween, so Stop and the replace rule find them without a component search.
	static readonly List<iTween> running = new List<iTween>();

	static iTween()
	{
		EngineHost.OnReset += running.Clear;
	}

	Kind kind;
	Hashtable args;
	GameObject target;
	bool isLocal, ignoreTimeScale, started, stopped;
	float duration, speed, delay, elapsed;
	EaseType easeType;
	Vector3 from, to, amount, moved;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable(args.Length / 2);
		// An odd last argument is dropped here; iTween logs an error and returns null.
		for (int i = 0; i + 1 < args.Length; i += 2) hash.Add(args[i], args[i + 1]);
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, Kind.MoveBy); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, Kind.Shake); }

	public static void PunchScale(GameObject target, Vector3 amount, float time)
	{
		Launch(target, Hash("amount", amount, "time", time), Kind.Punch);
	}

	// Ends the object's tweens where they are, without oncomplete.
	public static void Stop(GameObject target)
	{
		foreach (iTween tween in running.ToArray())
			if (tween.target == target) tween.Dispose();
	}

	static void Launch(GameObject target, Hashtable raw, Kind kind)
	{
		Hashtable args = new Hashtable();
		foreach (DictionaryEntry e in raw) args[e.Key.ToString().ToLowerInvariant()] = e.Value;
		running.RemoveAll(t => t == null);
		foreach (iTween other in running.ToArray())
		{
			if (other.target != target || other.kind != kind) continue;
			if (SameArgs(other.args, args)) return;
			other.Dispose();
		}
		iTween tween = target.AddComponent<iTween>();
		tween.Setup(target, args, kind);
		running.Add(tween);
	}

	static bool SameArgs(Hashtable a, Hashtable b)
	{
		if (a.Count != b.Count) return false;
		foreach (DictionaryEntry e in b)
			if (!a.ContainsKey(e.Key) || !Equals(a[e.Key], e.Value)) return false;
		return true;
	}

	void Setup(GameObject target, Hashtable args, Kind kind)
	{
		this.target = target;
		this.args = args;
		this.kind = kind;
		duration = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		speed = args.ContainsKey("speed") ? Convert.ToSingle(args["speed"]) : 0f;
		delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
		easeType = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo;
		isLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
		ignoreTimeScale = args.ContainsKey("ignoretimescale") && (bool)args["ignoretimescale"];
		if (kind == Kind.Shake || kind == Kind.Punch) easeType = EaseType.linear;
	}

	void Update()
	{
		if (stopped) return;
		float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!started)
		{
			if (delay > 0f)
			{
				delay -= dt;
				if (delay > 0f) return;
				dt = -delay;
			}
			Begin();
		}
		elapsed += dt;
		float t = duration <= 0f ? 1f : Math.Min(elapsed / duration, 1f);
		Apply(t);
		if (t >= 1f) Finish();
	}

	// Takes the start values when the tween starts (after its delay), as iTween does.
	void Begin()
	{
		started = true;
		Transform tr = target.transform;
		switch (kind)
		{
			case Kind.Move:
				from = isLocal ? tr.localPosition : tr.position;
				to = TargetVector("position", from, isLocal);
				break;
			case Kind.MoveBy:
				from = Vector3.zero;
				to = args.ContainsKey("amount") ? (Vector3)args["amount"] : AxisVector(Vector3.zero);
				moved = Vector3.zero;
				break;
			case Kind.Scale:
				from = tr.localScale;
				to = TargetVector("scale", from, true);
				break;
			case Kind.Shake:
				from = isLocal ? tr.localPosition : tr.position;
				amount = args.ContainsKey("amount") ? (Vector3)args["amount"] : AxisVector(Vector3.zero);
				break;
			case Kind.Punch:
				from = tr.localScale;
				amount = (Vector3)args["amount"];
				break;
		}
		if (speed > 0f) duration = Distance(from, to) / speed;
	}

	void Apply(float t)
	{
		Transform tr = target.transform;
		switch (kind)
		{
			case Kind.Move:
				SetPosition(tr, t >= 1f ? to : Ease(from, to, t));
				break;
			case Kind.MoveBy:
				Vector3 now = t >= 1f ? to : Ease(from, to, t);
				tr.Translate(new Vector3(now.x - moved.x, now.y - moved.y, now.z - moved.z));
				moved = now;
				break;
			case Kind.Scale:
				tr.localScale = t >= 1f ? to : Ease(from, to, t);
				break;
			case Kind.Shake:
				if (t >= 1f)
				{
					SetPosition(tr, from);
					break;
				}
				float left = 1f - t;
				SetPosition(tr, new Vector3(
					from.x + UnityEngine.Random.Range(-amount.x, amount.x) * left,
					from.y + UnityEngine.Random.Range(-amount.y, amount.y) * left,
					from.z + UnityEngine.Random.Range(-amount.z, amount.z) * left));
				break;
			case Kind.Punch:
				tr.localScale = t >= 1f ? from : new Vector3(
					from.x + Punch(amount.x, t), from.y + Punch(amount.y, t), from.z + Punch(amount.z, t));
				break;
		}
	}

	void Finish()
	{
		Dispose();
		if (!args.ContainsKey("oncomplete")) return;
		string method = args["oncomplete"] as string;
		if (string.IsNullOrEmpty(method)) return;
		GameObject receiver = args.ContainsKey("oncompletetarget") ? args["oncompletetarget"] as GameObject : target;
		if (receiver != null) receiver.SendMessage(method, null, SendMessageOptions.DontRequireReceiver);
	}

	void Dispose()
	{
		stopped = true;
		running.Remove(this);
		Destroy(this);
	}

	void SetPosition(Transform tr, Vector3 v)
	{
		if (isLocal) tr.localPosition = v;
		else tr.position = v;
	}

	// "position"/"scale" (a Vector3, or a Transform meaning its position/scale), else the "x", "y", "z" keys over the start value.
	Vector3 TargetVector(string key, Vector3 start, bool local)
	{
		if (args.ContainsKey(key))
		{
			Transform t = args[key] as Transform;
			if (t != null)
			{
				if (kind == Kind.Scale) return t.localScale;
				return local ? t.localPosition : t.position;
			}
			return (Vector3)args[key];
		}
		return AxisVector(start);
	}

	Vector3 AxisVector(Vector3 v)
	{
		if (args.ContainsKey("x")) v.x = Convert.ToSingle(args["x"]);
		if (args.ContainsKey("y")) v.y = Convert.ToSingle(args["y"]);
		if (args.ContainsKey("z")) v.z = Convert.ToSingle(args["z"]);
		return v;
	}

	static float Distance(Vector3 a, Vector3 b)
	{
		float dx = b.x - a.x, dy = b.y - a.y, dz = b.z - a.z;
		return (float)Math.Sqrt(dx * dx + dy * dy + dz * dz);
	}

	Vector3 Ease(Vector3 a, Vector3 b, float t)
	{
		return new Vector3(Ease(easeType, a.x, b.x, t), Ease(easeType, a.y, b.y, t), Ease(easeType, a.z, b.z, t));
	}

	// iTween's easing equations (Robert Penner's), from start to end at t in [0, 1].
	static float Ease(EaseType type, float start, float end, float t)
	{
		float d = end - start;
		const float PI = (float)Math.PI;
		switch (type)
		{
			case EaseType.easeInQuad: return d * t * t + start;
			case EaseType.easeOutQuad: return -d * t * (t - 2f) + start;
			case EaseType.easeInOutQuad:
				t *= 2f;
				if (t < 1f) return d * 0.5f * t * t + start;
				t--;
				return -d * 0.5f * (t * (t - 2f) - 1f) + start;
			case EaseType.easeInCubic: return d * t * t * t + start;
			case EaseType.easeOutCubic: t--; return d * (t * t * t + 1f) + start;
			case EaseType.easeInOutCubic:
				t *= 2f;
				if (t < 1f) return d * 0.5f * t * t * t + start;
				t -= 2f;
				return d * 0.5f * (t * t * t + 2f) + start;
			case EaseType.easeInQuart: return d * t * t * t * t + start;
			case EaseType.easeOutQuart: t--; return -d * (t * t * t * t - 1f) + start;
			case EaseType.easeInOutQuart:
				t *= 2f;
				if (t < 1f) return d * 0.5f * t * t * t * t + start;
				t -= 2f;
				return -d * 0.5f * (t * t * t * t - 2f) + start;
			case EaseType.easeInQuint: return d * t * t * t * t * t + start;
			case EaseType.easeOutQuint: t--; return d * (t * t * t * t * t + 1f) + start;
			case EaseType.easeInOutQuint:
				t *= 2f;
				if (t < 1f) return d * 0.5f * t * t * t * t * t + start;
				t -= 2f;
				return d * 0.5f * (t * t * t * t * t + 2f) + start;
			case EaseType.easeInSine: return -d * (float)Math.Cos(t * (PI * 0.5f)) + d + start;
			case EaseType.easeOutSine: return d * (float)Math.Sin(t * (PI * 0.5f)) + start;
			case EaseType.easeInOutSine: return -d * 0.5f * ((float)Math.Cos(PI * t) - 1f) + start;
			case EaseType.easeInExpo: return d * (float)Math.Pow(2, 10 * (t - 1)) + start;
			case EaseType.easeOutExpo: return d * (-(float)Math.Pow(2, -10 * t) + 1f) + start;
			case EaseType.easeInOutExpo:
				t *= 2f;
				if (t < 1f) return d * 0.5f * (float)Math.Pow(2, 10 * (t - 1)) + start;
				t--;
				return d * 0.5f * (-(float)Math.Pow(2, -10 * t) + 2f) + start;
			case EaseType.easeInCirc: return -d * ((float)Math.Sqrt(1f - t * t) - 1f) + start;
			case EaseType.easeOutCirc: t--; return d * (float)Math.Sqrt(1f - t * t) + start;
			case EaseType.easeInOutCirc:
				t *= 2f;
				if (t < 1f) return -d * 0.5f * ((float)Math.Sqrt(1f - t * t) - 1f) + start;
				t -= 2f;
				return d * 0.5f * ((float)Math.Sqrt(1f - t * t) + 1f) + start;
			case EaseType.spring:
				float s = ((float)Math.Sin(t * PI * (0.2f + 2.5f * t * t * t)) * (float)Math.Pow(1f - t, 2.2f) + t) * (1f + (1.2f * (1f - t)));
				return start + d * s;
			case EaseType.easeInBounce: return d - Ease(EaseType.easeOutBounce, 0f, d, 1f - t) + start;
			case EaseType.easeOutBounce:
				if (t < (1f / 2.75f)) return d * (7.5625f * t * t) + start;
				if (t < (2f / 2.75f)) { t -= (1.5f / 2.75f); return d * (7.5625f * t * t + 0.75f) + start; }
				if (t < (2.5f / 2.75f)) { t -= (2.25f / 2.75f); return d * (7.5625f * t * t + 0.9375f) + start; }
				t -= (2.625f / 2.75f);
				return d * (7.5625f * t * t + 0.984375f) + start;
			case EaseType.easeInOutBounce:
				if (t < 0.5f) return Ease(EaseType.easeInBounce, 0f, d, t * 2f) * 0.5f + start;
				return Ease(EaseType.easeOutBounce, 0f, d, t * 2f - 1f) * 0.5f + d * 0.5f + start;
			case EaseType.easeInBack: { const float b = 1.70158f; return d * t * t * ((b + 1f) * t - b) + start; }
			case EaseType.easeOutBack: { const float b = 1.70158f; t--; return d * (t * t * ((b + 1f) * t + b) + 1f) + start; }
			case EaseType.easeInOutBack:
				{
					const float b = 1.70158f * 1.525f;
					t *= 2f;
					if (t < 1f) return d * 0.5f * (t * t * ((b + 1f) * t - b)) + start;
					t -= 2f;
					return d * 0.5f * (t * t * ((b + 1f) * t + b) + 2f) + start;
				}
			case EaseType.easeInElastic:
				{
					if (t <= 0f) return start;
					if (t >= 1f) return end;
					const float p = 0.3f;
					float sh = p / 4f;
					t--;
					return -(d * (float)Math.Pow(2, 10 * t) * (float)Math.Sin((t - sh) * (2f * PI) / p)) + start;
				}
			case EaseType.easeOutElastic:
				{
					if (t <= 0f) return start;
					if (t >= 1f) return end;
					const float p = 0.3f;
					float sh = p / 4f;
					return d * (float)Math.Pow(2, -10 * t) * (float)Math.Sin((t - sh) * (2f * PI) / p) + d + start;
				}
			case EaseType.easeInOutElastic:
				{
					if (t <= 0f) return start;
					if (t >= 1f) return end;
					const float p = 0.3f * 1.5f;
					float sh = p / 4f;
					t = t * 2f - 1f;
					if (t < 0f) return -0.5f * (d * (float)Math.Pow(2, 10 * t) * (float)Math.Sin((t - sh) * (2f * PI) / p)) + start;
					return d * (float)Math.Pow(2, -10 * t) * (float)Math.Sin((t - sh) * (2f * PI) / p) * 0.5f + d + start;
				}
			case EaseType.punch: return start + Punch(d, t);
			default: return start + d * t;
		}
	}

	// iTween's punch curve: a decaying wobble that starts and ends at 0.
	static float Punch(float amplitude, float t)
	{
		if (t <= 0f || t >= 1f) return 0f;
		const float period = 0.3f;
		return amplitude * (float)Math.Pow(2, -10 * t) * (float)Math.Sin(t * (2f * Math.PI) / period);
	}
}
