// A plain stand-in for the iTween animation library, written from what startingCutscene calls: the
// tweens run as coroutines on the stand-in engine, linearly.
using System.Collections;
using UnityEngine;

public static class iTween
{
	public enum EaseType { linear }

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	static float Get(Hashtable args, string key, float otherwise) => args.ContainsKey(key) ? System.Convert.ToSingle(args[key]) : otherwise;

	// Sets the given angles at once.
	public static void LookFrom(GameObject target, Hashtable args)
	{
		var angles = target.transform.eulerAngles;
		// Keeps z and leaves the angles there, while iTween's LookFrom returns the object to its
		// starting rotation over time.
		target.transform.eulerAngles = new Vector3(Get(args, "x", angles.x), Get(args, "y", angles.y), angles.z);
	}

	public static void RotateTo(GameObject target, Hashtable args) => Engine.Run(Rotate(target.transform, args));

	static IEnumerator Rotate(Transform target, Hashtable args)
	{
		Vector3 from = target.eulerAngles, to = new Vector3(Get(args, "x", from.x), Get(args, "y", from.y), Get(args, "z", from.z));
		float time = Get(args, "time", 1);
		for (float t = 0; t < time; t += Time.deltaTime)
		{
			target.eulerAngles = from + (to - from) * (t / time);
			yield return null;
		}
		target.eulerAngles = to;
	}

	public static void ShakePosition(GameObject target, Hashtable args) => Engine.Run(Shake(target.transform, args));

	static IEnumerator Shake(Transform target, Hashtable args)
	{
		Vector3 start = target.position, amount = (Vector3)args["amount"];
		float time = Get(args, "time", 1);
		for (float t = 0; t < time; t += Time.deltaTime)
		{
			target.position = start + new Vector3(Random.Range(-amount.x, amount.x), Random.Range(-amount.y, amount.y), Random.Range(-amount.z, amount.z));
			yield return null;
		}
		target.position = start;
	}
}
