/*
 * Attaches a decorative item either to a hair strand, where it follows one point of the strand's
 * line renderer every frame, or to a fixed target, where it only eases its depth. InstallInHair
 * finds the nearest strand point and stores the item's offset and angle relative to it. LateUpdate
 * then re-places the item from the strand's current shape. DestroyAccessory sends the item and its
 * child accessories falling with iTween, and iTween calls RemoveMe when the move ends to free the
 * materials, components and object.
 */
using System.Collections.Generic;
using UnityEngine;

public class Accessory : MonoBehaviour
{
	/// <summary>
	/// Strand being followed; set by InstallInHair and cleared by StopFollowingHair. hairRotation
	/// and updateAccessory read it, so it must be set whenever didSnap is true.
	/// </summary>
	private Hair hairObjectToFollow;

	/// <summary>
	/// True while following a strand; LateUpdate only uses it when isInstalled is false.
	/// </summary>
	private bool didSnap;

	public bool didLeaveTable;

	public bool isSpawnedAccessory;

	/// <summary>
	/// Index into the strand's points; hairRotation also reads index minus one, so it must be at
	/// least 1.
	/// </summary>
	public int pointIndex = 5;

	public Vector3 startPosition;

	/// <summary>
	/// Strand direction minus the item's own z rotation at install time; subtracting it each frame
	/// keeps the item's tilt relative to the bending strand.
	/// </summary>
	private float initialAngle;

	public float zOffset;

	private bool belongsToBackHair;

	public bool isHat;

	public bool isGlasses;

	public GameObject parentAccessory;

	public Vector3 initialScale;

	private Vector3 positionOffset;

	public float maxAccessoryScale;

	public float minAccessoryScale;

	public Accessories parentGroup;

	public bool isInstalled;

	public AccessoryGroup accessoryGroup;

	private void Start()
	{
		this.startPosition = gameObject.transform.position;
	}

	public virtual void InstallInHair(Hair h)
	{
		gameObject.transform.parent = h.transform;
		// Re-installing in the same hair does not list the item twice.
		if (!h.accessories.Contains(this))
		{
			h.accessories.Add(this);
		}
		// Only points closer than 1 unit are considered; if none is, the index stays 1 and is
		// raised to 2 below.
		float closestDistance = 1f;
		int closestIndex = 1;
		Vector3 positionInHair = h.transform.InverseTransformPoint(gameObject.transform.position);
		for (int i = 0; i < h.customLineRenderer.vertexCount; i++)
		{
			// Comparing as Vector2 ignores z, so depth never affects which point is chosen.
			float distance = Vector2.Distance(h.customLineRenderer.m_Points[i].position, positionInHair);
			if (distance < closestDistance)
			{
				closestDistance = distance;
				closestIndex = i;
			}
		}
		// Example: a nearest point at index 0 or 1 becomes 2, which keeps the previous point that
		// hairRotation reads inside the array.
		if (closestIndex < 2)
		{
			closestIndex = 2;
		}
		// Offset from the chosen point, in hair-local space, with z zeroed because depth comes
		// from zOffset.
		this.positionOffset = positionInHair - h.customLineRenderer.m_Points[closestIndex].position;
		this.positionOffset.z = 0f;
		this.pointIndex = closestIndex;
		this.hairObjectToFollow = h;
		this.initialAngle = this.hairRotation() - gameObject.transform.rotation.eulerAngles.z;
		this.belongsToBackHair = h.isBackHair;
		this.didSnap = true;
		// Clearing isInstalled sends LateUpdate to the strand-following branch instead of
		// updateHat.
		this.isInstalled = false;
	}

	public void InstallInTarget(GameObject target)
	{
		gameObject.transform.parent = target.transform;
		this.isInstalled = true;
		this.didSnap = false;
		if (this.isGlasses)
		{
			// Glasses end up parented to the object named "face", overriding the target just set.
			this.gameObject.transform.parent = GameObject.Find("face").transform;
		}
	}

	public void StopFollowingHair(bool removeFromArray)
	{
		// The hair's list is changed only when the caller asks and the item is still in it.
		if (removeFromArray && this.hairObjectToFollow != null && this.hairObjectToFollow.accessories.Contains(this))
		{
			this.hairObjectToFollow.accessories.Remove(this);
		}
		this.didSnap = false;
		this.isInstalled = false;
		this.hairObjectToFollow = null;
	}

	public void DestroyAccessory()
	{
		// Unity's overloaded equality reports a destroyed component as null, so calls on an
		// already destroyed item stop here.
		if (this == null)
		{
			Debug.Log("was NULL!");
			return;
		}
		
		if (this.parentGroup.spawnedAccessories.Contains(this.gameObject))
		{
			this.parentGroup.spawnedAccessories.Remove(this.gameObject);
		}
		// Each child must carry an Accessory and falls with its parent.
		for (int i = 0; i < base.transform.childCount; i++)
		{
			base.transform.GetChild(i).GetComponent<Accessory>().DestroyAccessory();
		}
		Vector3[] pathArray = new Vector3[2];
		// Both path points start at the current position. Both x values get the same drift in
		// [-0.05, 0.05), the start rises by up to 0.01, and the end drops 2.8 units.
		pathArray[0] = (pathArray[1] = this.gameObject.transform.position);
		float lift = UnityEngine.Random.value * 0.01f;
		float drift = UnityEngine.Random.value * 0.1f - 0.05f;
		pathArray[0].y += lift;
		pathArray[0].x = (pathArray[1].x += drift);
		pathArray[1].y -= 2.8f;
		// The start point's depth is capped at 0.45.
		if (pathArray[0].z > 0.45f)
		{
			pathArray[0].z = 0.45f;
		}
		// When the 0.8 s move ends, iTween calls RemoveMe on this object.
		iTween.MoveTo(this.gameObject, iTween.Hash(new object[]
		{
			"path",
			pathArray,
			"time",
			0.8f,
			"name",
			"MoveHair",
			"oncomplete",
			"RemoveMe",
			"oncompletetarget",
			this.gameObject,
			"easetype",
			"easeOutQuad"
		}));
		iTween.RotateBy(this.gameObject, iTween.Hash(new object[]
		{
			"amount",
			new Vector3(0f, 0f, Random.value - 0.5f),
			"time",
			1f,
			"easetype",
			"easeInQuad"
		}));
		// Clearing didSnap stops updateAccessory from overwriting the tween's position.
		this.didSnap = false;
	}

	private void RemoveMe()
	{
		MeshRenderer meshRenderer = gameObject.GetComponent<MeshRenderer>();
		for (int i = 0; i < meshRenderer.materials.Length; i++)
		{
			UnityEngine.Object.Destroy(meshRenderer.materials[i]);
		}
		for (int j = 0; j < meshRenderer.sharedMaterials.Length; j++)
		{
			UnityEngine.Object.Destroy(meshRenderer.sharedMaterials[j]);
		}
		UnityEngine.Object.Destroy(meshRenderer.material);
		UnityEngine.Object.Destroy(meshRenderer.sharedMaterial);
		UnityEngine.Object.Destroy(this.gameObject.GetComponent<AccessoryHolder>());
		UnityEngine.Object.Destroy(this.gameObject.GetComponent<MeshFilter>());
		UnityEngine.Object.Destroy(this.gameObject.GetComponent<MeshRenderer>());
		// DestroyImmediate removes the object at once instead of at the end of the frame.
		UnityEngine.Object.DestroyImmediate(this.gameObject);
	}

	private void LateUpdate()
	{
		// isInstalled takes priority; with both flags false the item is left alone.
		if (this.isInstalled)
		{
			this.updateHat();
		}
		else if (this.didSnap)
		{
			this.updateAccessory();
		}
	}

	private void updateAccessory()
	{
		// Strand point plus the stored offset, converted from the line renderer's local space to
		// world space.
		Vector3 position = this.hairObjectToFollow.customLineRenderer.transform.TransformPoint(this.hairObjectToFollow.customLineRenderer.m_Points[this.pointIndex].position + this.positionOffset);
		position.z = this.zOffset;
		if (this.belongsToBackHair)
		{
			// Items on back hair sit 0.12 lower in z than zOffset.
			position.z -= 0.12f;
		}
		gameObject.transform.position = position;
		gameObject.transform.rotation = Quaternion.Euler(0f, 0f, this.hairRotation() - this.initialAngle);
	}

	private void updateHat()
	{
		Vector3 position = gameObject.transform.position;
		Vector3 target = gameObject.transform.position;
		target.z = this.zOffset;
		// Only z changes. Each frame covers 10 × deltaTime of the remaining distance to zOffset,
		// about one sixth at 60 fps.
		target = Vector3.Lerp(position, target, 10f * Time.deltaTime);
		gameObject.transform.position = target;
	}

	private float hairRotation()
	{
		Vector3 previousPoint = this.hairObjectToFollow.customLineRenderer.transform.TransformPoint(this.hairObjectToFollow.customLineRenderer.m_Points[this.pointIndex - 1].position);
		Vector3 point = this.hairObjectToFollow.customLineRenderer.transform.TransformPoint(this.hairObjectToFollow.customLineRenderer.m_Points[this.pointIndex].position);
		// Angle in degrees of the vector from the current point back to the previous one; a
		// previous point straight above gives 90.
		return Mathf.Atan2(previousPoint.y - point.y, previousPoint.x - point.x) * 180f / 3.1415f;
	}
}
