/*
 * Holds a hair piece's accessories, its point line and a back-hair flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class Hair : MonoBehaviour
{
	public List<Accessory> accessories = new List<Accessory>();

	public CustomLineRenderer customLineRenderer;

	public bool isBackHair;
}
