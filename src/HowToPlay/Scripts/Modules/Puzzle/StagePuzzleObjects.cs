/*
 * Plain data holders group PuzzleObject entries and UIButtonCheckPixel references into lists and
 * single fields; the Serializable attribute lets Unity store their public fields when they are
 * held by serialized objects.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class StagePuzzleObjectsCheck
{
	public List<UIButtonCheckPixel> objectToCheck;
	public UIButtonCheckPixel objectToHide;
	public UIButtonCheckPixel objectToShow;
}

[System.Serializable]
public class StagePuzzleObjects
{
	public List<PuzzleObject> puzzleObjects;
	public StagePuzzleObjectsCheck puzzleObjectToCheck;
	
}

[System.Serializable]
public class StageObjectPuzzleToGet
{
	public List<UIButtonCheckPixel> objectPuzzleToGet;
}

[System.Serializable]
public class ListObject
{
	public List<UIButtonCheckPixel> multipleObjectToGet;
}
