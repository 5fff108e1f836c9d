// Stands in for the iTween tweening plugin, which is not here: a small replacement written from the
// scripts' calls. Each tween is an iTween component on its GameObject, run by Update on
// Time.deltaTime (so it pauses at timeScale 0); Stop or Destroy ends it.
using UnityEngine;
using System.Collections;
using System.Reflection;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, spring, easeOutBounce, easeOutBack, easeOutElastic, easeInOutSine, easeOutQuint }
	public enum LoopType { none, loop, pingPong }

	enum e_Kind { Scale, Move, Value, Shake }

	static System.Random m_ShakeRnd = new System.Random(7);	// own stream: a shake leaves the game's Random alone

	e_Kind m_Kind;
	Hashtable m_Args;
	EaseType m_Ease = EaseType.linear;
	LoopType m_Loop = LoopType.none;
	float mf_Time, mf_Delay, mf_Elapsed;
	bool mb_Started, mb_Stopped, mb_Back, mb_Local;
	Vector3 mv_From, mv_To;
	Quaternion mq_From;
	float mf_From, mf_To;
	string ms_OnUpdate, ms_OnComplete;
	GameObject mg_UpdateTarget, mg_CompleteTarget;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable _hash = new Hashtable(System.StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2)
			_hash[args[i]] = args[i + 1];
		return _hash;
	}

	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, e_Kind.Scale); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, e_Kind.Move); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, e_Kind.Value); }
	public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, args, e_Kind.Shake); }

	public static void Stop(GameObject target)
	{
		foreach (iTween _tween in target.transform.GetComponents<iTween>())
			_tween.Kill();
	}

	static void Launch(GameObject target, Hashtable args, e_Kind kind)
	{
		iTween _tween = target.AddComponent<iTween>();
		_tween.m_Kind = kind;
		_tween.m_Args = new Hashtable(args, System.StringComparer.OrdinalIgnoreCase);
		// The duration comes only from time, which defaults to 1 s. A speed argument, which iTween
		// accepts in place of time, is ignored here.
		_tween.mf_Time = _tween.GetFloat("time", 1f);
		_tween.mf_Delay = _tween.GetFloat("delay", 0f);
		if (_tween.m_Args["easetype"] != null) _tween.m_Ease = (EaseType)_tween.m_Args["easetype"];
		if (_tween.m_Args["looptype"] != null) _tween.m_Loop = (LoopType)_tween.m_Args["looptype"];
		_tween.mb_Local = _tween.m_Args["islocal"] != null && System.Convert.ToBoolean(_tween.m_Args["islocal"]);
		// from and to are read only as single numbers, so a Vector3 here throws. iTween's ValueTo
		// also tweens Vector3, Color and other value types.
		_tween.mf_From = _tween.GetFloat("from", 0f);
		_tween.mf_To = _tween.GetFloat("to", 0f);
		_tween.ms_OnUpdate = _tween.m_Args["onupdate"] as string;
		// oncompleteparams is never read, and Send then finds only a method without parameters.
		// iTween passes oncompleteparams to the oncomplete method.
		_tween.ms_OnComplete = _tween.m_Args["oncomplete"] as string;
		_tween.mg_UpdateTarget = (_tween.m_Args["onupdatetarget"] as GameObject) ?? target;
		_tween.mg_CompleteTarget = (_tween.m_Args["oncompletetarget"] as GameObject) ?? target;
	}

	void Kill()
	{
		mb_Stopped = true;
		Destroy(this);
	}

	void Update()
	{
		if (mb_Stopped)
			return;
		float _dt = Time.deltaTime;
		if (!mb_Started)
		{
			mf_Delay -= _dt;
			if (mf_Delay > 0f)
				return;
			_dt = -mf_Delay;
			Begin();
		}
		mf_Elapsed += _dt;
		if (mf_Elapsed >= mf_Time)
		{
			if (m_Loop == LoopType.none)
			{
				Finish();
				return;
			}
			mf_Elapsed = mf_Time > 0f ? mf_Elapsed % mf_Time : 0f;
			if (m_Loop == LoopType.pingPong)
				mb_Back = !mb_Back;
		}
		float _p = mf_Time > 0f ? mf_Elapsed / mf_Time : 1f;
		Apply(Ease(m_Ease, mb_Back ? 1f - _p : _p));
	}

	// The start values are read here, when the delay is over. A new tween takes over from the
	// running one-shot tweens of its kind on the same object.
	void Begin()
	{
		mb_Started = true;
		foreach (iTween _other in transform.GetComponents<iTween>())
			if (_other != this && _other.mb_Started && !_other.mb_Stopped && _other.m_Kind == m_Kind && _other.m_Loop == LoopType.none)
				_other.Kill();

		switch (m_Kind)
		{
		case e_Kind.Scale:
			mv_From = transform.localScale;
			// Only a Vector3 scale is taken here. iTween also accepts a Transform, and here a
			// Transform falls back to the x, y and z arguments.
			mv_To = m_Args["scale"] is Vector3 ? (Vector3)m_Args["scale"] : Axes(mv_From);
			break;
		case e_Kind.Move:
			mv_From = mb_Local ? transform.localPosition : transform.position;
			// The target comes only from x, y and z. iTween's position argument, a Vector3 or a
			// Transform, and its path argument are ignored here.
			mv_To = Axes(mv_From);
			break;
		case e_Kind.Shake:
			mq_From = transform.rotation;
			// The strength comes only from x, y and z. iTween's amount Vector3 is ignored here, so
			// a call that gives only amount does not shake.
			mv_To = Axes(Vector3.zero);
			break;
		}
	}

	void Apply(float _e)
	{
		switch (m_Kind)
		{
		case e_Kind.Scale:
			transform.localScale = mv_From + (mv_To - mv_From) * _e;
			break;
		case e_Kind.Move:
			if (mb_Local)
				transform.localPosition = mv_From + (mv_To - mv_From) * _e;
			else
				transform.position = mv_From + (mv_To - mv_From) * _e;
			break;
		case e_Kind.Value:
			Send(mg_UpdateTarget, ms_OnUpdate, true, mf_From + (mf_To - mf_From) * _e);
			break;
		case e_Kind.Shake:
			float _left = 1f - _e;
			transform.rotation = mq_From * Quaternion.Euler(Shake(mv_To.x) * _left, Shake(mv_To.y) * _left, Shake(mv_To.z) * _left);
			break;
		}
	}

	void Finish()
	{
		switch (m_Kind)
		{
		case e_Kind.Scale:
			transform.localScale = mv_To;
			break;
		case e_Kind.Move:
			if (mb_Local)
				transform.localPosition = mv_To;
			else
				transform.position = mv_To;
			break;
		case e_Kind.Value:
			Send(mg_UpdateTarget, ms_OnUpdate, true, mf_To);
			break;
		case e_Kind.Shake:
			transform.rotation = mq_From;
			break;
		}
		if (mb_Stopped)
			return;
		Kill();
		Send(mg_CompleteTarget, ms_OnComplete, false, 0f);
	}

	float GetFloat(string _key, float _default)
	{
		object _val = m_Args[_key];
		return _val == null ? _default : System.Convert.ToSingle(_val);
	}

	// Only the axes given change.
	Vector3 Axes(Vector3 _v)
	{
		_v.x = GetFloat("x", _v.x);
		_v.y = GetFloat("y", _v.y);
		_v.z = GetFloat("z", _v.z);
		return _v;
	}

	static float Shake(float _amount)
	{
		return (float)(m_ShakeRnd.NextDouble() * 2.0 - 1.0) * _amount;
	}

	// Like SendMessage: every component of the target that has the method gets the call, private
	// methods too; nothing happens where none has it. The value is converted to the parameter type.
	static void Send(GameObject _target, string _method, bool _hasValue, float _value)
	{
		if (_target == null || string.IsNullOrEmpty(_method))
			return;
		foreach (MonoBehaviour _comp in _target.transform.GetComponents<MonoBehaviour>())
		{
			MethodInfo _info = FindMethod(_comp.GetType(), _method, _hasValue);
			if (_info == null)
				continue;
			object[] _args = null;
			if (_info.GetParameters().Length == 1)
			{
				System.Type _type = _info.GetParameters()[0].ParameterType;
				if (_type == typeof(int))
					_args = new object[] { (int)System.Math.Round(_value) };
				else if (_type == typeof(float) || _type == typeof(object))
					_args = new object[] { _value };
				else
					_args = new object[] { System.Convert.ChangeType(_value, _type) };
			}
			try
			{
				_info.Invoke(_comp, _args);
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}

	static MethodInfo FindMethod(System.Type _type, string _name, bool _hasValue)
	{
		for (; _type != null && _type != typeof(MonoBehaviour); _type = _type.BaseType)
			foreach (MethodInfo _m in _type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (_m.Name == _name && _m.GetParameters().Length <= (_hasValue ? 1 : 0))
					return _m;
		return null;
	}

	const float PI = (float)System.Math.PI;
	static float Cos(float a) { return (float)System.Math.Cos(a); }
	static float Sin(float a) { return (float)System.Math.Sin(a); }
	static float Exp(float a) { return (float)System.Math.Exp(a); }
	static float Pow(float a, float b) { return (float)System.Math.Pow(a, b); }

	// Own simple curves: each runs from 0 at t = 0 to 1 at t = 1.
	static float Ease(EaseType _ease, float t)
	{
		switch (_ease)
		{
		case EaseType.spring:
			return 1f - Cos(t * PI * 2.5f) * Exp(-5f * t) * (1f - t);
		case EaseType.easeOutBounce:
			if (t < 1f / 2.75f) return 7.5625f * t * t;
			if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
			if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
			t -= 2.625f / 2.75f;
			return 7.5625f * t * t + 0.984375f;
		case EaseType.easeOutBack:
			t -= 1f;
			return 1f + t * t * (2.70158f * t + 1.70158f);
		case EaseType.easeOutElastic:
			if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
			return Pow(2f, -10f * t) * Sin((t - 0.075f) * 2f * PI / 0.3f) + 1f;
		case EaseType.easeInOutSine:
			return 0.5f - 0.5f * Cos(PI * t);
		case EaseType.easeOutQuint:
			t = 1f - t;
			return 1f - t * t * t * t * t;
		default:
			return t;
		}
	}
}
