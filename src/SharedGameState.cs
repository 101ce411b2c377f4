/*
 * One static instance carries the current model and haircut between scenes. Low-poly mode applies
 * below 769 pixels wide, so 768 counts and 1024 does not.
 */
using UnityEngine;

public class SharedGameState
{
	public static readonly SharedGameState Instance = new SharedGameState();

	public bool didShowStartScreen;
	public string currentModel;
	public string currentHaircut;
	public int testModel;

	public void setCharacterName(string name)
	{
		this.currentModel = name;
	}

	public bool shouldUseLowPolyCharacters()
	{
		return Screen.width < 769;
	}

	public void forceHighFPS(bool on)
	{
		Application.targetFrameRate = on ? 60 : 30;
	}
}
