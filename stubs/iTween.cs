// Replacement for the iTween tweening library, with only what the game calls: a component that
// MoveTo and PunchScale add to the target and that moves it in Update. MoveTo follows "path" in
// straight lines, an equal share of "time" per leg; PunchScale shakes the scale by "amount" and settles
// back on the start scale. Both wait "delay" first; at each end "oncomplete" is sent to
// "oncompletetarget", then LoopType.loop starts over and LoopType.none ends. Easing is linear only;
// "orienttopath", "looktime", "islocal" and "name" are accepted and left unused (there is no rotation).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }
	public enum LoopType { none, loop }

	private Hashtable m_args;
	private Vector3[] m_path;
	private Vector3 m_startScale;
	private float m_elapsed;

	public static Hashtable Hash(params object[] a_args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < a_args.Length; i += 2)
			hash[a_args[i]] = a_args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject a_target, Hashtable a_args) { Launch(a_target, a_args).m_path = (Vector3[])a_args["path"]; }

	public static void PunchScale(GameObject a_target, Hashtable a_args) { Launch(a_target, a_args); }

	static iTween Launch(GameObject a_target, Hashtable a_args)
	{
		iTween tween = a_target.AddComponent<iTween>();
		tween.m_args = a_args;
		tween.m_startScale = a_target.transform.localScale;
		return tween;
	}

	/// <summary> Ends the object's tweens at once, leaving it where they had it. </summary>
	public static void Stop(GameObject a_target)
	{
		foreach (iTween tween in a_target.GetComponents<iTween>())
			Destroy(tween);
	}

	float Arg(string a_key) { return m_args.ContainsKey(a_key) ? Convert.ToSingle(m_args[a_key]) : 0f; }

	void Update()
	{
		float delay = Arg("delay"), time = Arg("time");
		m_elapsed += Time.deltaTime;
		if (m_elapsed < delay)
			return;
		float done = time > 0f ? Math.Min(1f, (m_elapsed - delay) / time) : 1f;
		if (m_path != null)
		{
			float leg = done * (m_path.Length - 1);
			int from = Math.Max(0, Math.Min((int)leg, m_path.Length - 2));
			transform.position = m_path.Length < 2 ? m_path[0] : m_path[from] + (m_path[from + 1] - m_path[from]) * (leg - from);
		}
		else
			transform.localScale = m_startScale + (Vector3)m_args["amount"] * (MathF.Sin(done * MathF.PI * 4f) * (1f - done));
		if (done < 1f)
			return;
		if (m_args["oncomplete"] is string message)
			(m_args["oncompletetarget"] as GameObject ?? gameObject).SendMessage(message);
		if (m_args["looptype"] is LoopType.loop)
			m_elapsed = delay;
		else
			Destroy(this);
	}
}
