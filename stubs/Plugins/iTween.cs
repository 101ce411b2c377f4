// Stand-in for the iTween plug-in, written from its callers here: MoveTo along "path" and RotateBy by
// "amount" (whole turns about z) over "time", eased by "easetype", then "oncomplete" sent to
// "oncompletetarget". Each tween is a component on the moved object.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	private Hashtable args;
	private float done, startAngle;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) => target.AddComponent<iTween>().args = args;

	public static void RotateBy(GameObject target, Hashtable args) => target.AddComponent<iTween>().args = args;

	private void Start()
	{
		startAngle = transform.localRotation.eulerAngles.z;
	}

	private void Update()
	{
		done = Mathf.Clamp01(done + Time.deltaTime / Convert.ToSingle(args["time"]));
		string ease = args["easetype"] as string;
		float e = ease == "easeInQuad" ? done * done : ease == "easeOutQuad" ? done * (2f - done) : done;
		if (args["path"] is Vector3[] path)
		{
			float s = e * (path.Length - 1);
			int i = Math.Min((int)s, path.Length - 2);
			transform.position = Vector3.Lerp(path[i], path[i + 1], s - i);
		}
		if (args["amount"] is Vector3 amount)
		{
			transform.localRotation = Quaternion.Euler(0f, 0f, startAngle + amount.z * 360f * e);
		}
		if (done >= 1f)
		{
			Destroy(this);
			if (args["oncomplete"] is string message) ((args["oncompletetarget"] as GameObject) ?? gameObject).SendMessage(message);
		}
	}
}
