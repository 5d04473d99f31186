// Plain stand-in for iTween: MoveTo only, with linear easing, over game time (Time.timeScale
// scales it as the engine's frames do).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear
	}

	private Vector3 from, to;
	private float time, elapsed;
	private string oncomplete;
	private GameObject oncompletetarget;
	private bool done;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	/// <summary>Moves target to "position" over "time" seconds, then sends "oncomplete" to "oncompletetarget".</summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.from = target.transform.position;
		tween.to = (Vector3)args["position"];
		tween.time = Convert.ToSingle(args["time"]);
		tween.oncomplete = args["oncomplete"] as string;
		tween.oncompletetarget = args["oncompletetarget"] as GameObject ?? target;
	}

	private void Update()
	{
		if (done)
			return;
		elapsed += Time.deltaTime;
		float t = Math.Min(1f, elapsed / time);
		transform.position = Vector3.Lerp(from, to, t);
		if (t < 1f)
			return;
		done = true;
		if (oncomplete != null)
			oncompletetarget.SendMessage(oncomplete);
	}
}
