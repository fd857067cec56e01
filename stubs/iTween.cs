// Replacement for the iTween plug-in: MoveBy moves linearly in scaled time, with no easing or loops.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	// After "delay", moves by "x", "y", "z" over "time", then sends "oncomplete" to "oncompletetarget".
	public static void MoveBy(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.StartCoroutine(tween.Move(args));
	}

	IEnumerator Move(Hashtable args)
	{
		yield return new WaitForSeconds(Get(args, "delay", 0f));
		Vector3 from = transform.position, by = new Vector3(Get(args, "x", 0f), Get(args, "y", 0f), Get(args, "z", 0f));
		float time = Get(args, "time", 1f);
		for (float t = 0f; t < time; t += Time.deltaTime)
		{
			transform.position = from + by * (t / time);
			yield return null;
		}
		transform.position = from + by;
		if (args.ContainsKey("oncomplete"))
			(args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject).SendMessage((string)args["oncomplete"]);
	}

	static float Get(Hashtable args, string name, float otherwise)
	{
		return args.ContainsKey(name) ? Convert.ToSingle(args[name]) : otherwise;
	}
}
