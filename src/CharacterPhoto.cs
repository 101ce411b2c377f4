/*
 * Holds a photo's model name, haircut name and that haircut's Low variant name.
 */
using UnityEngine;

public class CharacterPhoto : MonoBehaviour
{
	public string model;

	public string haircut;

	public string haircutLow;
}
