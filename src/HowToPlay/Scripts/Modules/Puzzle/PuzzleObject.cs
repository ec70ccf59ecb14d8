using UnityEngine;
using System.Collections.Generic;

// A hidden object that shows only after the items it requires are dragged on it.
[System.Serializable]
public class PuzzleObject
{
	public UIButtonCheckPixel objectToCheck;
	public UIButtonCheckPixel objectToHide;
	public List<Requirement> requirement;
	public bool disable;
}

// An item a puzzle object requires, with what shows and plays when it is dropped.
[System.Serializable]
public class Requirement
{
	public UIButtonCheckPixel itemRequire;
	public List<UIButtonCheckPixel> objectToShow;
	public List<PackedSprite> playAnim;
	public List<PackedSprite> animToShow;
}
