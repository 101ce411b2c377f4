using System.Collections.Generic;
using UnityEngine;

public class Accessory : MonoBehaviour
{
	private Hair hairObjectToFollow;

	private bool didSnap;

	public bool didLeaveTable;

	public bool isSpawnedAccessory;

	public int pointIndex = 5;

	public Vector3 startPosition;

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
		if (!h.accessories.Contains(this))
		{
			h.accessories.Add(this);
		}
		float num = 1f;
		int num2 = 1;
		Vector2 b = h.transform.InverseTransformPoint(gameObject.transform.position);
		for (int i = 0; i < h.customLineRenderer.vertexCount; i++)
		{
			float num3 = Vector2.Distance((Vector2)h.customLineRenderer.m_Points[i].position, b);
			if (num3 < num)
			{
				num = num3;
				num2 = i;
			}
		}
		if (num2 < 2)
		{
			num2 = 2;
		}
		Vector3 a = h.transform.InverseTransformPoint(gameObject.transform.position);
		this.positionOffset = a - h.customLineRenderer.m_Points[num2].position;
		this.positionOffset.z = 0f;
		this.pointIndex = num2;
		this.hairObjectToFollow = h;
		float z = gameObject.transform.rotation.eulerAngles.z;
		this.initialAngle = this.hairRotation() - z;
		this.belongsToBackHair = h.isBackHair;
		this.didSnap = true;
		this.isInstalled = false;
	}

	public void InstallInTarget(GameObject target)
	{
		gameObject.transform.parent = target.transform;
		this.isInstalled = true;
		this.didSnap = false;
		if (this.isGlasses)
		{
			GameObject gameObject = GameObject.Find("face");
			this.gameObject.transform.parent = gameObject.transform;
		}
	}

	public void StopFollowingHair(bool removeFromArray)
	{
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
		if (this == null)
		{
			Debug.Log("was NULL!");
			return;
		}
		
		if (this.parentGroup.spawnedAccessories.Contains(this.gameObject))
		{
			this.parentGroup.spawnedAccessories.Remove(this.gameObject);
		}
		for (int i = 0; i < base.transform.childCount; i++)
		{
			Transform child = base.transform.GetChild(i);
			Accessory component = child.GetComponent<Accessory>();
			component.DestroyAccessory();
		}
		Vector3[] pathArray = new Vector3[2];
		pathArray[0] = (pathArray[1] = this.gameObject.transform.position);
		float num = UnityEngine.Random.value * 0.01f;
		float num2 = UnityEngine.Random.value * 0.1f - 0.05f;
		pathArray[0].y += num;
		pathArray[0].x = (pathArray[1].x += num2);
		pathArray[1].y -= 2.8f;
		if (pathArray[0].z > 0.45f)
		{
			pathArray[0].z = 0.45f;
		}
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
		this.didSnap = false;
	}

	private void RemoveMe()
	{
		MeshRenderer component = gameObject.GetComponent<MeshRenderer>();
		for (int i = 0; i < component.materials.Length; i++)
		{
			UnityEngine.Object.Destroy(component.materials[i]);
		}
		for (int j = 0; j < component.sharedMaterials.Length; j++)
		{
			UnityEngine.Object.Destroy(component.sharedMaterials[j]);
		}
		UnityEngine.Object.Destroy(component.material);
		UnityEngine.Object.Destroy(component.sharedMaterial);
		UnityEngine.Object.Destroy(this.gameObject.GetComponent<AccessoryHolder>());
		UnityEngine.Object.Destroy(this.gameObject.GetComponent<MeshFilter>());
		UnityEngine.Object.Destroy(this.gameObject.GetComponent<MeshRenderer>());
		UnityEngine.Object.DestroyImmediate(this.gameObject);
	}

	private void LateUpdate()
	{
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
		Vector3 vector = this.hairObjectToFollow.customLineRenderer.transform.TransformPoint(this.hairObjectToFollow.customLineRenderer.m_Points[this.pointIndex].position + this.positionOffset);
		vector.z = this.zOffset;
		if (this.belongsToBackHair)
		{
			vector.z -= 0.12f;
		}
		gameObject.transform.position = vector;
		gameObject.transform.rotation = Quaternion.Euler(0f, 0f, this.hairRotation() - this.initialAngle);
	}

	private void updateHat()
	{
		Vector3 a = gameObject.transform.position;
		Vector3 b = gameObject.transform.position;
		b.z = this.zOffset;
		b = Vector3.Lerp(a, b, 10f * Time.deltaTime);
		gameObject.transform.position = b;
	}

	private float hairRotation()
	{
		Vector3 vector = this.hairObjectToFollow.customLineRenderer.transform.TransformPoint(this.hairObjectToFollow.customLineRenderer.m_Points[this.pointIndex - 1].position);
		Vector3 vector2 = this.hairObjectToFollow.customLineRenderer.transform.TransformPoint(this.hairObjectToFollow.customLineRenderer.m_Points[this.pointIndex].position);
		return Mathf.Atan2(vector.y - vector2.y, vector.x - vector2.x) * 180f / 3.1415f;
	}
}
