/*
 * True when a main-camera ray through the screen point hits this object first.
 */
using UnityEngine;

public class FingerUtils
{
	public static bool tryPickObject(GameObject gameObject, Vector2 screenPos)
	{
		RaycastHit hit;
		return Physics.Raycast(Camera.main.ScreenPointToRay(screenPos), out hit) && hit.collider.gameObject == gameObject;
	}
}
