// Replacement for the iTween plug-in: MoveTo and PunchScale as a component on the moved object,
// run by the frame loop.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	private float duration, elapsed;
	private bool isLocal, isPunch;
	private float fromX, toX;
	private Vector3 baseScale, punch;
	private string oncomplete;

	public static Hashtable Hash(params object[] args) {
		Hashtable table = new Hashtable();
		for(int i = 0; i < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	/// <summary>
	/// Moves x over time, ends exactly at x, then sends oncomplete to the moved object.
	/// </summary>
	public static void MoveTo(GameObject target, Hashtable args) {
		iTween tween = target.AddComponent<iTween>();
		tween.duration = Convert.ToSingle(args["time"]);
		tween.isLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
		tween.fromX = tween.isLocal ? target.transform.localPosition.x : target.transform.position.x;
		tween.toX = Convert.ToSingle(args["x"]);
		tween.oncomplete = args["oncomplete"] as string;
	}

	/// <summary>
	/// Swings the scale by amount, dying away, and ends where it started.
	/// </summary>
	public static void PunchScale(GameObject target, Vector3 amount, float time) {
		iTween tween = target.AddComponent<iTween>();
		tween.isPunch = true;
		tween.duration = time;
		tween.baseScale = target.transform.localScale;
		tween.punch = amount;
	}

	private void Update() {
		elapsed += Time.deltaTime;
		float t = Math.Min(1f, elapsed / duration);
		if(elapsed + 0.0001f >= duration) t = 1;
		if(isPunch) {
			float swing = (float)Math.Sin(t * Math.PI * 4) * (1 - t);
			transform.localScale = baseScale + new Vector3(punch.x * swing, punch.y * swing, punch.z * swing);
		} else {
			Vector3 p = isLocal ? transform.localPosition : transform.position;
			p.x = fromX + (toX - fromX) * t;
			if(isLocal) transform.localPosition = p;
			else transform.position = p;
		}
		if(t < 1) return;
		Destroy(this);
		if(oncomplete != null) SendMessage(oncomplete);
	}
}
