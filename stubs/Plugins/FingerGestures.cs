// Stand-in for the FingerGestures plug-in, written from its callers here: one finger, taken from mouse
// button 0 and Input.mousePosition each Update, raised as the plug-in's static finger events.
using UnityEngine;

public class FingerGestures : MonoBehaviour
{
	public delegate void FingerDownEventHandler(int fingerIndex, Vector2 fingerPos);

	public static event FingerDownEventHandler OnFingerDown, OnFingerMove;
	public static event System.Action<int, Vector2, float> OnFingerUp;

	private bool down;
	private Vector2 last;
	private float timeHeldDown;

	private void Update()
	{
		Vector2 pos = Input.mousePosition;
		if (Input.GetMouseButton(0))
		{
			if (!down)
			{
				down = true;
				timeHeldDown = 0f;
				OnFingerDown?.Invoke(0, pos);
			}
			else
			{
				timeHeldDown += Time.deltaTime;
				if (!pos.Equals(last)) OnFingerMove?.Invoke(0, pos);
			}
		}
		else if (down)
		{
			down = false;
			OnFingerUp?.Invoke(0, pos, timeHeldDown);
		}
		last = pos;
	}
}
