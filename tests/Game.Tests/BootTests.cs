/*
 * Starts the game from its first level and checks what the boot leaves behind after a fresh start,
 * after a save file that can't be read, and after a start with the premium key.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // A1: the first level's ACheckMultiExe boots the game.
    public class BootTests
    {
        [Fact]
        public void A1_Boot_FreshStartIsTheDemoAndAsksForTheSplashScreen()
        {
            Host.Start();
            Host.Boot();

            Assert.Equal(GameStatus.Demo, GlobalDefines.Instance.GAME_STATUS);
            Assert.Empty(_GameSaveLoad._GameData);
            // With no save file, CreateGameData returns before it touches the player index, so no
            // records are loaded and no player is chosen (-1).
            Assert.Equal(-1, GlobalDefines.Instance.LAST_USER_INDEX);
            Assert.True(MelvatoAds.initialised);
            Assert.Equal(1, MelvatoAds.interstitialRequests);
            Assert.Equal("Click to continue", TextManager.GetText("HELP_PRESSTOCONTINUE"));
            Assert.Equal(new[] { "ASplashScreen" }, Host.Levels);
            Assert.False(GlobalDefines.Instance.FILE_CORRUPTED);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void A1_Boot_UnreadableSaveFileShowsCorruptInsteadOfTheSplashScreen()
        {
            string dir = Host.Start();
            // Elements that never close make XmlSerializer throw InvalidOperationException, which
            // CreateGameData turns into FILE_CORRUPTED.
            File.WriteAllText(Path.Combine(dir, "SaveGame.xml"), "<SaveFile><players><GameItems>");
            Host.Boot();
            Host.Run(0.5f);

            Assert.True(GlobalDefines.Instance.FILE_CORRUPTED);
            Assert.Empty(Host.Levels);
            Assert.NotNull(GameObject.Find("Corrupt(Clone)"));
        }

        [Fact]
        public void A1_Boot_PremiumKeyMakesTheFullGame()
        {
            Host.Start();
            Host.BootBought();

            Assert.Equal(GameStatus.Full, GlobalDefines.Instance.GAME_STATUS);
        }
    }
}
