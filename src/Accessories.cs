/*
 * Holds a group's list of spawned accessory game objects, which other code fills and empties.
 */
using System.Collections.Generic;
using UnityEngine;

public class Accessories : MonoBehaviour
{
	public List<GameObject> spawnedAccessories = new List<GameObject>();
}
