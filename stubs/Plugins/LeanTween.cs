// Stand-in for the LeanTween plug-in: a small working tween engine with only the calls the project makes. Values move
// over the engine's simulated time with the named easing, and the callbacks fire when the tween starts, updates and ends.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public enum LeanTweenType
{
	notUsed,
	linear,
	easeOutQuad,
	easeInQuad,
	easeInOutQuad,
	easeInQuart,
	easeOutQuart,
	easeInOutQuart,
	easeInQuint,
	easeOutQuint,
	easeInOutQuint,
	easeInBounce,
	easeOutBounce,
	easeInBack,
	easeOutBack,
	easeInOutBack,
	once,
	clamp,
	pingPong
}

public class LTDescr
{
	static int nextid;

	public int id = ++nextid;

	internal GameObject target;

	internal bool hastarget;

	internal float time;

	internal float delay;

	internal float passed;

	internal bool started;

	internal LeanTweenType ease = LeanTweenType.linear;

	internal LeanTweenType loopType = LeanTweenType.once;

	internal int loopCount;

	internal bool reverse;

	internal bool paused;

	internal Action begin;

	internal Action<float> apply;

	internal Action onStart;

	internal Action onComplete;

	internal Action<float> onUpdateFloat;

	public LTDescr setDelay(float d) { delay = d; return this; }

	public LTDescr pause() { paused = true; return this; }

	public LTDescr resume() { paused = false; return this; }

	public LTDescr setEase(LeanTweenType type) { ease = type; return this; }

	public LTDescr setEaseLinear() { return setEase(LeanTweenType.linear); }

	public LTDescr setEaseInQuad() { return setEase(LeanTweenType.easeInQuad); }

	public LTDescr setEaseOutQuad() { return setEase(LeanTweenType.easeOutQuad); }

	public LTDescr setEaseInOutQuad() { return setEase(LeanTweenType.easeInOutQuad); }

	public LTDescr setEaseInQuart() { return setEase(LeanTweenType.easeInQuart); }

	public LTDescr setEaseOutQuart() { return setEase(LeanTweenType.easeOutQuart); }

	public LTDescr setEaseInOutQuart() { return setEase(LeanTweenType.easeInOutQuart); }

	public LTDescr setEaseInQuint() { return setEase(LeanTweenType.easeInQuint); }

	public LTDescr setEaseOutQuint() { return setEase(LeanTweenType.easeOutQuint); }

	public LTDescr setEaseInOutQuint() { return setEase(LeanTweenType.easeInOutQuint); }

	public LTDescr setEaseInBounce() { return setEase(LeanTweenType.easeInBounce); }

	public LTDescr setEaseOutBounce() { return setEase(LeanTweenType.easeOutBounce); }

	public LTDescr setEaseInBack() { return setEase(LeanTweenType.easeInBack); }

	public LTDescr setEaseOutBack() { return setEase(LeanTweenType.easeOutBack); }

	public LTDescr setEaseInOutBack() { return setEase(LeanTweenType.easeInOutBack); }

	public LTDescr setLoopClamp()
	{
		loopType = LeanTweenType.clamp;
		if (loopCount == 0) loopCount = -1;
		return this;
	}

	public LTDescr setLoopPingPong()
	{
		loopType = LeanTweenType.pingPong;
		if (loopCount == 0) loopCount = -1;
		return this;
	}

	public LTDescr setLoopCount(int count)
	{
		if (loopType == LeanTweenType.once) loopType = LeanTweenType.clamp;
		loopCount = count;
		return this;
	}

	public LTDescr setOnStart(Action a) { onStart = a; return this; }

	public LTDescr setOnComplete(Action a) { onComplete = a; return this; }

	public LTDescr setOnUpdate(Action<float> a) { onUpdateFloat = a; return this; }


	internal float eased(float r)
	{
		switch (ease)
		{
		case LeanTweenType.easeInQuad: return r * r;
		case LeanTweenType.easeOutQuad: return 1f - (1f - r) * (1f - r);
		case LeanTweenType.easeInOutQuad: return r < 0.5f ? 2f * r * r : 1f - Mathf.Pow(-2f * r + 2f, 2f) / 2f;
		case LeanTweenType.easeInQuart: return r * r * r * r;
		case LeanTweenType.easeOutQuart: return 1f - Mathf.Pow(1f - r, 4f);
		case LeanTweenType.easeInOutQuart: return r < 0.5f ? 8f * r * r * r * r : 1f - Mathf.Pow(-2f * r + 2f, 4f) / 2f;
		case LeanTweenType.easeInQuint: return r * r * r * r * r;
		case LeanTweenType.easeOutQuint: return 1f - Mathf.Pow(1f - r, 5f);
		case LeanTweenType.easeInOutQuint: return r < 0.5f ? 16f * r * r * r * r * r : 1f - Mathf.Pow(-2f * r + 2f, 5f) / 2f;
		case LeanTweenType.easeOutBounce: return bounce(r);
		case LeanTweenType.easeInBounce: return 1f - bounce(1f - r);
		case LeanTweenType.easeInBack: return 2.70158f * r * r * r - 1.70158f * r * r;
		case LeanTweenType.easeOutBack: return 1f + 2.70158f * Mathf.Pow(r - 1f, 3f) + 1.70158f * Mathf.Pow(r - 1f, 2f);
		case LeanTweenType.easeInOutBack:
			return r < 0.5f ? Mathf.Pow(2f * r, 2f) * (3.5949095f * 2f * r - 2.5949095f) / 2f : (Mathf.Pow(2f * r - 2f, 2f) * (3.5949095f * (r * 2f - 2f) + 2.5949095f) + 2f) / 2f;
		default: return r;
		}
	}

	static float bounce(float r)
	{
		if (r < 1f / 2.75f) return 7.5625f * r * r;
		if (r < 2f / 2.75f) return 7.5625f * (r -= 1.5f / 2.75f) * r + 0.75f;
		if (r < 2.5f / 2.75f) return 7.5625f * (r -= 2.25f / 2.75f) * r + 0.9375f;
		return 7.5625f * (r -= 2.625f / 2.75f) * r + 0.984375f;
	}

	/// <summary>Moves the tween on by dt; true when it has ended.</summary>
	internal bool update(float dt)
	{
		if (hastarget && !target) return true;
		if (paused) return false;
		if (!started)
		{
			delay -= dt;
			if (delay > 0f) return false;
			started = true;
			dt = -delay;
			if (begin != null) begin();
			if (onStart != null) onStart();
		}
		passed += dt;
		float r = time <= 0f ? 1f : Mathf.Clamp01(passed / time);
		apply(eased(reverse ? 1f - r : r));
		if (r < 1f) return false;
		if (loopType == LeanTweenType.once || loopCount == 0 || loopCount > 0 && --loopCount == 0)
		{
			if (onComplete != null) onComplete();
			return true;
		}
		passed = 0f;
		if (loopType == LeanTweenType.pingPong) reverse = !reverse;
		return false;
	}
}

public class LeanTween : MonoBehaviour
{
	static LeanTween runner;

	static List<LTDescr> tweens = new List<LTDescr>();

	private void Update()
	{
		foreach (LTDescr d in tweens.ToArray())
		{
			bool ended;
			try
			{
				ended = d.update(Time.deltaTime);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				ended = true;
			}
			if (ended) tweens.Remove(d);
		}
	}

	static LTDescr add(GameObject target, float time, Action<float> apply)
	{
		if (!runner)
		{
			tweens.Clear();
			GameObject holder = new GameObject("~LeanTween");
			DontDestroyOnLoad(holder);
			runner = holder.AddComponent<LeanTween>();
		}
		LTDescr d = new LTDescr { target = target, hastarget = !ReferenceEquals(target, null), time = time, apply = apply };
		// This list grows with no limit in this stub. LeanTween itself keeps a fixed number of
		// tween slots, 400 unless LeanTween.init sets more, and logs an error when they run out.
		tweens.Add(d);
		return d;
	}

	static LTDescr tweenFloat(GameObject target, Func<float> get, Action<float> set, float to, float time)
	{
		float from = 0f;
		LTDescr d = add(target, time, r => set(from + (to - from) * r));
		d.begin = () => from = get();
		return d;
	}

	static LTDescr tweenVector(GameObject target, Func<Vector3> get, Action<Vector3> set, Vector3 to, float time)
	{
		Vector3 from = Vector3.zero;
		LTDescr d = add(target, time, r => set(Vector3.LerpUnclamped(from, to, r)));
		d.begin = () => from = get();
		return d;
	}

	static LTDescr tweenAlpha(GameObject go, float to, float time)
	{
		Graphic g = go.GetComponent<Graphic>();
		SpriteRenderer sr = go.GetComponent<Renderer>() as SpriteRenderer;
		if (g != null) return tweenFloat(go, () => g.color.a, a => g.color = new Color(g.color.r, g.color.g, g.color.b, a), to, time);
		if (sr != null) return tweenFloat(go, () => sr.color.a, a => sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, a), to, time);
		return tweenFloat(go, () => 1f, a => { }, to, time);
	}

	public static LTDescr alpha(GameObject go, float to, float time) { return tweenAlpha(go, to, time); }

	public static LTDescr alphaText(RectTransform rt, float to, float time) { return tweenAlpha(rt.gameObject, to, time); }

	public static LTDescr alphaCanvas(CanvasGroup cg, float to, float time) { return tweenFloat(cg.gameObject, () => cg.alpha, a => cg.alpha = a, to, time); }

	public static LTDescr move(GameObject go, Vector3 to, float time) { Transform t = go.transform; return tweenVector(go, () => t.position, v => t.position = v, to, time); }

	public static LTDescr moveLocal(GameObject go, Vector3 to, float time) { Transform t = go.transform; return tweenVector(go, () => t.localPosition, v => t.localPosition = v, to, time); }

	public static LTDescr moveX(GameObject go, float to, float time) { Transform t = go.transform; return tweenFloat(go, () => t.position.x, f => t.position = new Vector3(f, t.position.y, t.position.z), to, time); }

	public static LTDescr moveY(GameObject go, float to, float time) { Transform t = go.transform; return tweenFloat(go, () => t.position.y, f => t.position = new Vector3(t.position.x, f, t.position.z), to, time); }

	public static LTDescr moveLocalX(GameObject go, float to, float time) { Transform t = go.transform; return tweenFloat(go, () => t.localPosition.x, f => t.localPosition.x = f, to, time); }

	public static LTDescr moveLocalY(GameObject go, float to, float time) { Transform t = go.transform; return tweenFloat(go, () => t.localPosition.y, f => t.localPosition.y = f, to, time); }

	public static LTDescr moveLocalZ(GameObject go, float to, float time) { Transform t = go.transform; return tweenFloat(go, () => t.localPosition.z, f => t.localPosition.z = f, to, time); }

	public static LTDescr scale(GameObject go, Vector3 to, float time) { Transform t = go.transform; return tweenVector(go, () => t.localScale, v => t.localScale = v, to, time); }

	public static LTDescr scaleX(GameObject go, float to, float time) { Transform t = go.transform; return tweenFloat(go, () => t.localScale.x, f => t.localScale.x = f, to, time); }

	public static LTDescr scaleY(GameObject go, float to, float time) { Transform t = go.transform; return tweenFloat(go, () => t.localScale.y, f => t.localScale.y = f, to, time); }

	public static LTDescr scaleZ(GameObject go, float to, float time) { Transform t = go.transform; return tweenFloat(go, () => t.localScale.z, f => t.localScale.z = f, to, time); }

	public static LTDescr rotate(GameObject go, Vector3 to, float time) { Transform t = go.transform; return tweenVector(go, () => t.eulerAngles, v => t.eulerAngles = v, to, time); }

	public static LTDescr rotateLocal(GameObject go, Vector3 to, float time) { Transform t = go.transform; return tweenVector(go, () => t.localEulerAngles, v => t.localEulerAngles = v, to, time); }

	public static LTDescr rotateX(GameObject go, float to, float time) { Transform t = go.transform; return tweenFloat(go, () => t.eulerAngles.x, f => t.eulerAngles = new Vector3(f, t.eulerAngles.y, t.eulerAngles.z), to, time); }

	public static LTDescr rotateY(GameObject go, float to, float time) { Transform t = go.transform; return tweenFloat(go, () => t.eulerAngles.y, f => t.eulerAngles = new Vector3(t.eulerAngles.x, f, t.eulerAngles.z), to, time); }

	public static LTDescr rotateZ(GameObject go, float to, float time) { Transform t = go.transform; return tweenFloat(go, () => t.eulerAngles.z, f => t.eulerAngles = new Vector3(t.eulerAngles.x, t.eulerAngles.y, f), to, time); }

	public static LTDescr rotateAround(GameObject go, Vector3 axis, float degrees, float time)
	{
		Transform t = go.transform;
		Quaternion from = Quaternion.identity;
		LTDescr d = add(go, time, r => t.rotation = Quaternion.AngleAxis(degrees * r, axis) * from);
		d.begin = () => from = t.rotation;
		return d;
	}

	public static LTDescr rotateAroundLocal(GameObject go, Vector3 axis, float degrees, float time)
	{
		Transform t = go.transform;
		Quaternion from = Quaternion.identity;
		LTDescr d = add(go, time, r => t.localRotation = from * Quaternion.AngleAxis(degrees * r, axis));
		d.begin = () => from = t.localRotation;
		return d;
	}

	public static LTDescr value(float from, float to, float time) { return value(null, from, to, time); }

	public static LTDescr value(GameObject go, float from, float to, float time)
	{
		LTDescr d = null;
		d = add(go, time, r => { if (d.onUpdateFloat != null) d.onUpdateFloat(from + (to - from) * r); });
		return d;
	}

	public static void cancel(GameObject go) { tweens.RemoveAll(d => d.hastarget && d.target == go); }

	public static void cancelAll() { tweens.Clear(); }
}
