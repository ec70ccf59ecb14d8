// Does Unity's part for the game's start: the first level holds ACheckMultiExe; the player loop runs until the game
// asks for its next level, then this prints what the game did.
using System;
using UnityEngine;

static class Program
{
    static void Main()
    {
        string levelAsked = null;
        Player.LevelLoader = level => levelAsked = level;
        new GameObject("Check Multi Exe").AddComponent(typeof(ACheckMultiExe));

        for (int frame = 0; frame < 100 && levelAsked == null; frame++) Player.Frame();

        Console.WriteLine("Game status:     " + GlobalDefines.Instance.GAME_STATUS);
        Console.WriteLine("Save records:    " + _GameSaveLoad._GameData.Count + (GlobalDefines.Instance.FILE_CORRUPTED ? " (save file corrupted)" : ""));
        Console.WriteLine("Language:        " + GlobalDefines.Instance.GAME_LANGUAGE + ", \"" + TextManager.GetText("HELP_PRESSTOCONTINUE") + "\"");
        Console.WriteLine("Level asked for: " + (levelAsked ?? "none"));
    }
}
