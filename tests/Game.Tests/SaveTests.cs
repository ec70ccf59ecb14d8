/*
 * Checks that saved progress survives clearing the in-memory records and reloading, and that each
 * player gets back their own record. AddPlayer adds a record, registers the name and makes that
 * player current. The test edits the first player, saves, and reloads several times with different
 * LAST_USER_INDEX values.
 */
using Xunit;

namespace Game.Tests
{
    // B10: progress is written and read back after a restart, per player.
    public class SaveTests
    {
        static void AddPlayer(string name)
        {
            var record = new SaveStructure.GameItems();
            record.userName = name;
            _GameSaveLoad._GameData.Add(record);
            GlobalDefines.Instance.USER_NAME.AddEntry(name);
            // The player just added, the last in the list, becomes the current one.
            GlobalDefines.Instance.LAST_USER_INDEX = _GameSaveLoad._GameData.Count - 1;
        }

        [Fact]
        public void B10_SaveAndContinue_RecordIsReadBackForTheRightPlayer()
        {
            Host.Start();
            _GameSaveLoad.CreateGameData();
            AddPlayer("Ann");
            AddPlayer("Bob");
            // Ann is selected again, so the edits below go into her record.
            GlobalDefines.Instance.LAST_USER_INDEX = 0;
            _GameSaveLoad.GameData().lastScene = "Scene 7";
            _GameSaveLoad.GameData().itemState.hutKey.itemState = ItemState.Used1;
            _GameSaveLoad.GameData().hogState[3].remaining[0] = "cup,knife";
            _GameSaveLoad.GameData().hintDone.Add("Scene 5,window,");
            _GameSaveLoad.GameData().gameLevel = 1;
            _GameSaveLoad.Save();

            // With the records cleared and no current index, CreateGameData reloads from the save
            // and picks index 0.
            GlobalDefines.Instance.LAST_USER_INDEX = -1;
            _GameSaveLoad._GameData.Clear();
            _GameSaveLoad.CreateGameData();
            Assert.Equal(0, GlobalDefines.Instance.LAST_USER_INDEX);

            // Index 1 selects Bob's record on reload.
            GlobalDefines.Instance.LAST_USER_INDEX = 1;
            _GameSaveLoad.CreateGameData();
            Assert.Equal("Bob", _GameSaveLoad.GameData().userName);
            GlobalDefines.Instance.LAST_USER_INDEX = -1;
            _GameSaveLoad.CreateGameData();

            Assert.Equal(2, _GameSaveLoad._GameData.Count);
            Assert.Equal(0, GlobalDefines.Instance.LAST_USER_INDEX);
            // The saved gameLevel 1 comes back as GameLevel.normal.
            Assert.Equal(GameLevel.normal, GlobalDefines.Instance.GAME_LEVEL);
            Assert.Equal(new[] { "Ann", "Bob" }, GlobalDefines.Instance.USER_NAME.list().ConvertAll(e => e.name));
            Assert.Equal("Ann", _GameSaveLoad.GameData().userName);
            Assert.Equal("Scene 7", _GameSaveLoad.GameData().lastScene);
            Assert.Equal(ItemState.Used1, _GameSaveLoad.GameData().itemState.hutKey.itemState);
            Assert.Equal("cup,knife", _GameSaveLoad.GameData().hogState[3].remaining[0]);
            Assert.Equal(new[] { "Scene 5,window," }, _GameSaveLoad.GameData().hintDone);
            // Bob's record keeps its defaults, so Ann's edits did not reach it.
            Assert.Equal(string.Empty, _GameSaveLoad._GameData[1].lastScene);
            Assert.Equal(ItemState.Remained, _GameSaveLoad._GameData[1].itemState.hutKey.itemState);
        }
    }
}
