/*
 * Runs the location scenes Scene41 to Scene61 through their story steps. Each test seeds saved
 * game data with Rig.PlayerIn, builds the scene's level objects with Rig.Scene or one of the At
 * builders, then moves simulated time forward with Host.Run or Host.RunUntil and feeds in clicks
 * and item drops. Results are read back from _GameSaveLoad.GameData, GlobalDefines.Instance,
 * UIManager and Host.Levels, the level names the scene asked to load. At holds the builders that
 * several tests share: frame-code buttons, scenes 44, 47, 48, 50 and 52, the forest scenes and the
 * dizzy corridors. Time is run after each click or drop before its effects are checked.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // E41-E61: the location scenes Scene41 to Scene61, each started on its level root inside the "User Interface".
    public class Scenes41To61Tests
    {
        /// <summary>
        /// The task starts as Task37,InProgress. Clicking the gate must reveal Annie Shadow within
        /// a second. After the longer run, triggerGateScene41 is saved and the task moves to Task38
        /// with the same InProgress suffix.
        /// </summary>
        [Fact]
        public void E41_Scene41_TheGateShowsAnnieShadowAndFinishesTask37()
        {
            var p = Rig.PlayerIn("Scene 41");
            p.task = "Task37,InProgress";
            // Persists the edited task before the scene is built, so the scene is built over saved
            // data that holds Task37.
            _GameSaveLoad.Save();

            var scene = Rig.Scene<Scene41>("Scene 41", s =>
            {
                Rig.Exits(s, "Bottom Location", "Up Location");
                Rig.At<UIButton>(s, "Background Manager/Panel Background/Click_Gate");
                // Every pop-up child sits under one path, and GameObject.Find reaches it later by
                // its bare name, so each of these names must be unique in the level.
                foreach (string n in new[] { "Annie Shadow", "Bottom", "Gate Church", "BG_Annie", "CheckGate" })
                    Rig.At<UIButton>(s, "PopUp Gate Manager/Panel PopUp/" + n);
                // GameObject.Find returns one match, so this UIPanel lands on the only object
                // named Panel PopUp that this level builds.
                GameObject.Find("Panel PopUp").Add<UIPanel>();
                // Annie Shadow starts hidden, so the check after the click proves the gate click
                // is what shows her.
                At.Button("Annie Shadow").Hide(true);
            });
            Host.Run(2f);
            Host.Click(At.Button("Click_Gate"));
            Host.Run(1f);
            Assert.False(At.Button("Annie Shadow").IsHidden());
            // The extra six seconds let the rest of the gate sequence finish before the save and
            // the task are read.
            Host.Run(6f);

            Assert.Empty(Host.Errors);
            Assert.True(_GameSaveLoad.GameData().triggerGateScene41);
            Assert.Equal("Task38,InProgress", _GameSaveLoad.GameData().task);
            // In these tests nextLocation follows the order of the names passed to Rig.Exits:
            // Bottom Location, Up Location, so index 1 is the up exit.
            Host.Click(scene.nextLocation[1]);
            Host.Run(1f);
            Assert.Equal(new[] { "Scene 42" }, Host.Levels);
        }

        /// <summary>
        /// The exits are Bottom, Right and Up, so index 2 is the up exit, which must request Scene
        /// 44.
        /// </summary>
        [Fact]
        public void E42_Scene42_TheUpExitLeadsToScene44()
        {
            Rig.PlayerIn("Scene 42");
            var scene = Rig.Scene<Scene42>("Scene 42", s => Rig.Exits(s, "Bottom Location", "Right Location", "Up Location"));
            Host.Run(2f);

            Host.Click(scene.nextLocation[2]);
            Host.Run(1f);
            Assert.Empty(Host.Errors);
            Assert.Equal(new[] { "Scene 44" }, Host.Levels);
        }

        [Fact]
        public void E43_Scene43_TheDormLeadsToItsHiddenObjectScene()
        {
            Rig.PlayerIn("Scene 43");
            var scene = Rig.Scene<Scene43>("Scene 43", s =>
            {
                Rig.Exits(s, "Bottom Location");
                // The dorm button is renamed so the requested level can be compared with the same
                // name, and it is hidden so the check after start-up shows that the scene itself
                // reveals it.
                s.hogChurchDorm.name = "HOG Church Dorm";
                s.hogChurchDorm.Hide(true);
            });
            Host.Run(2f);
            Assert.False(scene.hogChurchDorm.IsHidden());

            // The click must both switch GAME_MODE to onHOG and request a level whose name matches
            // the button's.
            Host.Click(scene.hogChurchDorm);
            Host.Run(1f);
            Assert.Empty(Host.Errors);
            Assert.Equal(GameMode.onHOG, GlobalDefines.Instance.GAME_MODE);
            Assert.Equal(new[] { "HOG Church Dorm" }, Host.Levels);
        }

        [Fact]
        public void E44_Scene44_FilesCutTheIronGateOpenTowardsTheCemetery()
        {
            var p = Rig.PlayerIn("Scene 44", "item_files");
            // Rig.Have takes the item's state field by reference together with a target name. Here
            // the files aim at ironGate, the name that every gate bar gets in At.Scene44.
            Rig.Have(ref p.itemState.files, "ironGate");
            var scene = At.Scene44();
            UIButton up = scene.nextLocation[2];
            // The up exit starts hidden, and only cutting the gate may reveal it.
            Assert.True(up.IsHidden());

            Host.Click(scene.popUp[0]);
            Host.Run(1f);
            // itemCollected[0] is the only held item, the files, and it is dropped on the second
            // of the three bars (index 1).
            Host.Drop(Rig.UI.itemCollected[0], scene.btIronGate[1].gameObject);
            // Five seconds cover the files animation. After it, the files are Used1, the saved
            // inventory string is empty, journal picture 33 is unlocked and every bar is
            // deactivated.
            Host.Run(5f);

            Assert.Empty(Host.Errors);
            Assert.Equal(ItemState.Used1, _GameSaveLoad.GameData().itemState.files.itemState);
            Assert.Equal("", _GameSaveLoad.GameData().itemCollected);
            Assert.True(_GameSaveLoad.GameData().journalPicAvailable[33]);
            Assert.All(scene.btIronGate, g => Assert.False(g.gameObject.activeSelf));
            Assert.False(up.IsHidden());
            Host.Click(up);
            Host.Run(1f);
            Assert.Equal(new[] { "Scene 46" }, Host.Levels);
        }

        [Fact]
        public void E44_Scene44_TheWireCutterOnTheTreeGivesTheWireAndTheCemeteryWood()
        {
            var p = Rig.PlayerIn("Scene 44", "item_wirecutter");
            Rig.Have(ref p.itemState.wirecutter, "tree");
            // These two names are exactly the ones the inventory must hold afterwards, in this
            // order.
            Rig.Items("item_wire", "item_cemeterywood");
            var scene = At.Scene44();

            // popUp[1] is PopUp Wood in At.Scene44. Its tree child is then found by its bare name
            // for the drop.
            Host.Click(scene.popUp[1]);
            Host.Run(1f);
            Host.Drop(Rig.UI.itemCollected[0], GameObject.Find("tree"));
            Host.Run(4f);

            Assert.Empty(Host.Errors);
            var saved = _GameSaveLoad.GameData();
            Assert.Equal(ItemState.Used1, saved.itemState.wirecutter.itemState);
            // The cut also sets what the new items are for: the wire towards rake_result and
            // board1 towards ladderSyal. The Scene51 and Scene48 tests aim at those targets.
            Assert.Equal(("rake_result", "ladderSyal"), (saved.itemState.wire.useFor, saved.itemState.board1.useFor));
            Assert.Equal(new[] { "item_wire", "item_cemeterywood" }, Rig.UI.itemCollected.Select(i => i.name));
            // The saved itemCollected is a comma-joined list in inventory order, matching the
            // names on the screen inventory.
            Assert.Equal("item_wire,item_cemeterywood", saved.itemCollected);
            Assert.True(scene.popUp[1].IsHidden());
        }

        [Fact]
        public void E45_Scene45_TheHallLeadsToItsHiddenObjectScene()
        {
            Rig.PlayerIn("Scene 45");
            var scene = Rig.Scene<Scene45>("Scene 45", s =>
            {
                Rig.Exits(s, "Bottom Location");
                // As in the dorm test, the button's name is the level name expected after the
                // click, and hiding it first shows that the scene reveals it.
                s.hogChurchHall.name = "HOG Church Hall";
                s.hogChurchHall.Hide(true);
            });
            Host.Run(2f);

            Host.Click(scene.hogChurchHall);
            Host.Run(1f);
            Assert.Empty(Host.Errors);
            Assert.Equal(new[] { "HOG Church Hall" }, Host.Levels);
        }

        [Fact]
        public void E45_Scene45_TheHallHOGOpensForTheBatteriesAndAgainForTheWireCutterOnly()
        {
            // Each row is (batteries, bulb2, wirecutter, expected open). Row one keeps the hall
            // closed while bulb2 is still Obtained. Row two opens it once bulb2 is Used1 with the
            // wirecutter Remained. Row three closes it again when the wirecutter is Obtained.
            foreach (var (batteries, bulb2, wirecutter, open) in new[] {
                (ItemState.Obtained, ItemState.Obtained, ItemState.Remained, false),
                (ItemState.Obtained, ItemState.Used1, ItemState.Remained, true),
                (ItemState.Obtained, ItemState.Used1, ItemState.Obtained, false) })
            {
                var p = Rig.PlayerIn("Scene 45");
                (p.itemState.batteries.itemState, p.itemState.bulb2.itemState, p.itemState.wirecutter.itemState) = (batteries, bulb2, wirecutter);
                _GameSaveLoad.Save();
                // The scene is rebuilt for each row, and no time runs before the assertion, so the
                // hall's visibility is settled while Rig.Scene builds the scene.
                var scene = Rig.Scene<Scene45>("Scene 45", s => s.hogChurchHall.Hide(true));
                // open is compared with the negation of IsHidden, so true means the hall button is
                // shown.
                Assert.Equal(open, !scene.hogChurchHall.IsHidden());
            }
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void E46_Scene46_TheBranchIsTakenForTheScarfAndThePostLightIsOn()
        {
            var p = Rig.PlayerIn("Scene 46");
            // With bulb2 already Used1, the scene hides post_off after start-up.
            p.itemState.bulb2.itemState = ItemState.Used1;
            _GameSaveLoad.Save();
            Rig.Items("item_branch");
            var scene = Rig.Scene<Scene46>("Scene 46", s =>
            {
                Rig.Exits(s, "Right Location", "Left Location", "Up Location");
                // One itemToGet button named branch is created hidden. The test clicks it after
                // start-up and expects it hidden again once the branch is taken.
                Rig.Array<UIButton>(s, "itemToGet", 1, i => "branch")[0].Hide(true);
                Rig.At<UIButton>(s, "Background Manager/Panel Background/post_off");
            });
            Host.Run(2f);
            Assert.True(At.Button("post_off").IsHidden());

            Host.Click(scene.itemToGet[0]);
            Host.Run(2f);
            Assert.Empty(Host.Errors);
            Assert.Equal(ItemState.Obtained, _GameSaveLoad.GameData().itemState.branch.itemState);
            // useFor Syal points the branch at the scarf drop tested in Scene48.
            Assert.Equal("Syal", _GameSaveLoad.GameData().itemState.branch.useFor);
            Assert.Equal("item_branch", _GameSaveLoad.GameData().itemCollected);
            Assert.True(scene.itemToGet[0].IsHidden());
        }

        [Fact]
        public void E47_Scene47_TheFlashlightLightsThePostAndTheBulbLeadsToMiniGameKabel()
        {
            var p = Rig.PlayerIn("Scene 47", "item_flashlight_batteries_result", "item_bulb2");
            // Inventory order is index 0 for the flashlight with batteries (aimed at
            // BG_CemeteryPost) and index 1 for bulb2 (aimed at MiniGame Kabel). At.Scene47 gives
            // btBackgroundLight and btBoxLight those names.
            Rig.Have(ref p.itemState.flashlightWithBatteries, "BG_CemeteryPost");
            Rig.Have(ref p.itemState.bulb2, "MiniGame Kabel");
            var scene = At.Scene47();
            Host.Run(2f);

            Host.Drop(Rig.UI.itemCollected[0], scene.btBackgroundLight.gameObject);
            Host.Run(1.5f);
            Assert.Equal(ItemState.Used1, _GameSaveLoad.GameData().itemState.flashlightWithBatteries.itemState);
            // Once the flashlight is used, the mask must have moved off (2000, 2000, 0).
            Assert.NotEqual(new Vector3(2000, 2000, 0), scene.objMasking.transform.position);
            // Index 0 now holds bulb2, because the used flashlight has left the inventory and the
            // remaining item moved up.
            Host.Drop(Rig.UI.itemCollected[0], scene.btBoxLight.gameObject);
            Host.Run(1f);

            Assert.Empty(Host.Errors);
            Assert.True(GlobalDefines.Instance.ENTER_MG);
            Assert.Equal("MG Kabel", GlobalDefines.Instance.NAME_OF_MG);
            Assert.Equal(GameMode.onMiniGame, GlobalDefines.Instance.GAME_MODE);
            // bulb2 is still held when the mini game is entered. The return test shows it is
            // consumed only on the way back.
            Assert.Equal("item_bulb2", _GameSaveLoad.GameData().itemCollected);
            Assert.Equal(new[] { "MiniGame Kabel" }, Host.Levels);
        }

        [Fact]
        public void E47_Scene47_BackFromKabelTheLampIsLitAndTheMapOpens()
        {
            var p = Rig.PlayerIn("Scene 47", "item_bulb2");
            p.itemState.flashlightWithBatteries.itemState = ItemState.Used1;
            Rig.Have(ref p.itemState.bulb2, "MiniGame Kabel");
            // These three globals are set before the scene is built, as if MG Kabel had just been
            // finished.
            GlobalDefines.Instance.ENTER_MG = true;
            GlobalDefines.Instance.FINISH_MG = true;
            GlobalDefines.Instance.NAME_OF_MG = "MG Kabel";
            var scene = At.Scene47();
            Host.Run(2f);

            Assert.Empty(Host.Errors);
            var saved = _GameSaveLoad.GameData();
            // Coming back marks bulb2 Used1 and advances the flashlight from Used1 to Used2.
            Assert.Equal((ItemState.Used1, ItemState.Used2), (saved.itemState.bulb2.itemState, saved.itemState.flashlightWithBatteries.itemState));
            Assert.Equal("", saved.itemCollected);
            // Unity's bool conversion of an Object is false when it is null or destroyed, so this
            // checks that the dark background is gone.
            Assert.False(scene.btBackgroundDark);
            // The map panel is reached by its full path because several pop-ups share the name
            // Panel PopUp.
            Assert.True(GameObject.Find("PopUp Map Manager/Panel PopUp").GetComponent<UIPanel>().shown);
            Assert.True(saved.journalPicAvailable[36]);
            Assert.False(scene.hogCemeteryPost.IsHidden());
        }

        [Fact]
        public void E48_Scene48_TheBranchOnTheScarfPlaysAnniesFlashback()
        {
            var p = Rig.PlayerIn("Scene 48", "item_branch");
            // Board1, nails3 and hammer4 at Used1 stand for the finished ladder. The ladder test
            // shows that this state reveals PopUp Syal, which At.Scene48 hides at first.
            p.itemState.board1.itemState = p.itemState.nails3.itemState = p.itemState.hammer4.itemState = ItemState.Used1;
            Rig.Have(ref p.itemState.branch, "Syal");
            At.Scene48();
            Host.Run(2f);

            Host.Click(At.Button("PopUp Syal"));
            Host.Run(1f);
            Host.Drop(Rig.UI.itemCollected[0], GameObject.Find("Syal"));
            Host.Run(5f);

            Assert.Empty(Host.Errors);
            Assert.Equal(ItemState.Used1, _GameSaveLoad.GameData().itemState.branch.itemState);
            Assert.Equal("Movie", _GameSaveLoad.GameData().udPlayMovieScene48);
            Assert.Equal("annie2_flashback", GlobalDefines.Instance.MOVIE_NAME_TO_PLAY);
            // Starting the flashback saves udPlayMovieScene48 as Movie, sets MOVIE_NAME_TO_PLAY
            // and requests the level named Decoy.
            Assert.Equal(new[] { "Decoy" }, Host.Levels);
        }

        [Fact]
        public void E48_Scene48_AfterTheFlashbackTheGateOpensToScene49()
        {
            var p = Rig.PlayerIn("Scene 48");
            p.itemState.board1.itemState = p.itemState.nails3.itemState = p.itemState.hammer4.itemState = ItemState.Used1;
            p.itemState.branch.itemState = ItemState.Used1;
            // Movie marks the flashback as already started. On return the scene moves the value to
            // Finish and sets Task40.
            p.udPlayMovieScene48 = "Movie";
            _GameSaveLoad.Save();
            var scene = At.Scene48();
            UIButton up = scene.nextLocation[1];
            Host.Run(2f);
            Assert.True(up.IsHidden());

            // The up exit appears within 30 seconds rather than at a fixed moment, so RunUntil
            // waits for it.
            Host.RunUntil(() => !up.IsHidden(), 30f);
            Assert.Empty(Host.Errors);
            Assert.Equal("Finish", _GameSaveLoad.GameData().udPlayMovieScene48);
            Assert.Equal("Task40,InProgress", _GameSaveLoad.GameData().task);
            Host.Click(up);
            Host.Run(1f);
            Assert.Equal(new[] { "Scene 49" }, Host.Levels);
        }

        [Fact]
        public void E48_Scene48_BoardNailsAndHammerMakeTheLadder()
        {
            // The inventory starts as index 0 cemeterywood, index 1 hammer4 and index 2 nails3.
            var p = Rig.PlayerIn("Scene 48", "item_cemeterywood", "item_hammer4", "item_nails3");
            Rig.Have(ref p.itemState.board1, "ladderSyal");
            Rig.Have(ref p.itemState.hammer4, "ladderSyal");
            Rig.Have(ref p.itemState.nails3, "ladderSyal");
            Rig.Items("item_hammer5");
            At.Scene48();
            Host.Run(2f);
            Host.Click(At.Button("PopUp Tree"));
            Host.Run(1f);
            GameObject ladder = GameObject.Find("ladderSyal");

            // The hammer is dropped first and is refused, so hammer4 stays Obtained and the order
            // is unchanged.
            Host.Drop(Rig.UI.itemCollected[1], ladder);
            Host.Run(0.5f);
            Assert.Equal(ItemState.Obtained, _GameSaveLoad.GameData().itemState.hammer4.itemState);
            // Indices 0, 1, 0 trace the shifting inventory. Wood leaves first, giving [hammer4,
            // nails3]. Index 1 is then nails3, leaving [hammer4], and the last index 0 is the
            // hammer.
            foreach (int i in new[] { 0, 1, 0 }) { Host.Drop(Rig.UI.itemCollected[i], ladder); Host.Run(0.5f); }
            Host.Run(10f);

            Assert.Empty(Host.Errors);
            var saved = _GameSaveLoad.GameData();
            Assert.All(new[] { saved.itemState.board1, saved.itemState.nails3, saved.itemState.hammer4 }, s => Assert.Equal(ItemState.Used1, s.itemState));
            // The finished ladder points hammer5 at board4, the use the Scene50 test starts from,
            // and leaves item_hammer5 as the only saved item.
            Assert.Equal(("board4", "item_hammer5"), (saved.itemState.hammer5.useFor, saved.itemCollected));
            // Building the ladder swaps the usable pop-up: Syal becomes shown and Tree hidden.
            Assert.False(At.Button("PopUp Syal").IsHidden());
            Assert.True(At.Button("PopUp Tree").IsHidden());
        }

        [Fact]
        public void E49_Scene49_TheBridgeCutSceneGoesOnToScene50()
        {
            Rig.PlayerIn("Scene 49");
            Rig.Scene<Scene49>("Scene 49", s => Rig.Exits(s, "Bottom Location", "Up Location"));

            // There is no input here: within three seconds the cut scene itself must request Scene
            // 50.
            Host.Run(3f);
            Assert.Empty(Host.Errors);
            Assert.Equal(new[] { "Scene 50" }, Host.Levels);
        }

        [Fact]
        public void E50_Scene50_TheHammerFreesBoard4AndTheBoardsAndBoxRebuildTheCrossingToScene52()
        {
            var p = Rig.PlayerIn("Scene 50", "item_board3", "item_board5", "item_box", "item_hammer5");
            // Clears firstTimeScene50, the flag the first-visit test sets to true, so that
            // sequence stays out of this run.
            p.firstTimeScene50 = false;
            Rig.Have(ref p.itemState.board3, "rockBridge");
            Rig.Have(ref p.itemState.board5, "rockBridge");
            Rig.Have(ref p.itemState.box, "rockBridge");
            // The hammer aims at board4 in the river-side pop-up, and the boards and box all aim
            // at rockBridge.
            Rig.Have(ref p.itemState.hammer5, "board4");
            Rig.Items("item_board4");
            var scene = At.Scene50();
            Host.Run(2f);
            UIButton up = At.Button("Up Location");
            Assert.True(up.IsHidden());

            Host.Click(scene.popUp[0]);
            Host.Run(1f);
            // Rig.Item takes the item by name, so these drops do not depend on inventory order the
            // way the Scene48 drops do.
            Host.Drop(Rig.Item("item_hammer5"), GameObject.Find("board4"));
            Host.Run(4f);
            Assert.Equal(ItemState.Obtained, _GameSaveLoad.GameData().itemState.board4.itemState);
            // Freeing board4 also hides the river-side pop-up button.
            Assert.True(scene.popUp[0].IsHidden());
            // Order: board3, board4, board5, then box. The next test shows that the box alone is
            // refused while boards are missing.
            foreach (string item in new[] { "board3", "board4", "board5", "box" })
            {
                Host.Drop(Rig.Item("item_" + item), GameObject.Find("rockBridge"));
                Host.Run(0.5f);
            }

            Assert.Empty(Host.Errors);
            var items = _GameSaveLoad.GameData().itemState;
            Assert.All(new[] { items.board3, items.board4, items.board5, items.box }, st => Assert.Equal(ItemState.Used1, st.itemState));
            Assert.Equal("", _GameSaveLoad.GameData().itemCollected);
            Assert.False(up.IsHidden());
            Host.Click(up);
            // Waits up to ten seconds for any level request instead of running a fixed time.
            Host.RunUntil(() => Host.Levels.Count > 0, 10f);
            Assert.Equal(new[] { "Scene 52" }, Host.Levels);
        }

        [Fact]
        public void E50_Scene50_TheBoxWaitsForTheThreeBoardsAndTheTakenBoard4LeavesThePopUp()
        {
            var p = Rig.PlayerIn("Scene 50", "item_box");
            p.firstTimeScene50 = false;
            Rig.Have(ref p.itemState.box, "rockBridge");
            // board4 is Obtained but not held, which is the taken-board state checked when the
            // pop-up opens.
            p.itemState.board4.itemState = ItemState.Obtained;
            _GameSaveLoad.Save();
            var scene = At.Scene50();
            Host.Run(2f);

            Host.Drop(Rig.Item("item_box"), GameObject.Find("rockBridge"));
            Host.Run(0.5f);
            // The box stays Obtained because three boards are not yet laid, and the
            // not_enough_board text is shown instead.
            Assert.Equal(ItemState.Obtained, _GameSaveLoad.GameData().itemState.box.itemState);
            Assert.Equal(TextManager.GetText("not_enough_board"), Rig.UI.showStaticComment.textShow.Text);
            Host.Click(scene.popUp[0]);
            Host.Run(1f);

            Assert.Empty(Host.Errors);
            // Because board4 was already taken, it is hidden inside the pop-up, while the pop-up
            // button itself stays available.
            Assert.True(At.Button("board4").IsHidden());
            Assert.False(scene.popUp[0].IsHidden());
        }

        [Fact]
        public void E50_Scene50_TheFirstVisitCommentsUnlockOnceAndLeaveALaterLockAlone()
        {
            // On a first visit the scene's comments lock input and must release it within 30
            // seconds.
            Rig.PlayerIn("Scene 50").firstTimeScene50 = true;
            At.Scene50();
            Host.Run(30f);
            Assert.False(UIManager.locked);

            // A lock taken afterwards must survive two more seconds, showing that the scene
            // unlocks only once and does not clear other locks.
            UIManager.instance.LockInput();
            Host.Run(2f);
            Assert.Empty(Host.Errors);
            Assert.True(UIManager.locked);
        }

        [Fact]
        public void E51_Scene51_RakeAndWireMakeTheToolThatReachesBoard5()
        {
            var p = Rig.PlayerIn("Scene 51", "item_rake", "item_wire");
            Rig.Have(ref p.itemState.rake, "rake_result");
            Rig.Have(ref p.itemState.wire, "rake_result");
            Rig.Items("item_rake_result", "item_board5");
            Rig.Scene<Scene51>("Scene 51", s =>
            {
                Rig.Exits(s, "Right Location");
                Rig.At<UIButtonMelvato>(s, "Background Manager/Panel Background/rake_result");
                Rig.At<UIButton>(s, "Background Manager/Panel Background/board5").gameObject.Add<Animation>();
            });
            Host.Run(2f);
            GameObject rakeResult = GameObject.Find("rake_result");

            // The wire alone on rake_result is refused, so it stays Obtained. The rake has to be
            // laid first.
            Host.Drop(Rig.Item("item_wire"), rakeResult);
            Assert.Equal(ItemState.Obtained, _GameSaveLoad.GameData().itemState.wire.itemState);
            Host.Drop(Rig.Item("item_rake"), rakeResult);
            Host.Drop(Rig.Item("item_wire"), rakeResult);
            Host.Run(0.5f);
            // Rake followed by wire builds the tool, and rakeResult becomes Used1.
            Assert.Equal(ItemState.Used1, _GameSaveLoad.GameData().itemState.rakeResult.itemState);
            Host.Click(rakeResult.GetComponent<UIButton>());
            Host.Run(1.5f);
            // Clicking the built tool and dropping item_rake_result on board5 takes the board.
            Host.Drop(Rig.Item("item_rake_result"), GameObject.Find("board5"));
            Host.Run(1.5f);

            Assert.Empty(Host.Errors);
            var saved = _GameSaveLoad.GameData();
            // rakeResult ends at Used3, two stages past the Used1 it reached when built. board5 is
            // Obtained and aimed at rockBridge, where the Scene50 test lays it.
            Assert.Equal((ItemState.Used3, ItemState.Obtained, "rockBridge"), (saved.itemState.rakeResult.itemState, saved.itemState.board5.itemState, saved.itemState.board5.useFor));
            Assert.Equal("item_board5", saved.itemCollected);
            Assert.True(At.Button("board5").IsHidden());
        }

        [Fact]
        public void E52_Scene52_ThePadlockLeadsToMiniGameGembok()
        {
            Rig.PlayerIn("Scene 52");
            // At.Scene52 saves intipAnnieScene52 and isTriggerTask41 first, so each Scene52 test
            // starts from the same stage.
            At.Scene52();
            Host.Run(2f);

            Host.Click(At.Button("Minigame Gembok"));
            Host.Run(1f);
            Assert.Empty(Host.Errors);
            Assert.True(GlobalDefines.Instance.ENTER_MG);
            Assert.Equal("MG Gembok", GlobalDefines.Instance.NAME_OF_MG);
            Assert.Equal(new[] { "MiniGame Gembok" }, Host.Levels);
        }

        [Fact]
        public void E52_Scene52_BackFromGembokTheDoorIsOpenToScene53()
        {
            Rig.PlayerIn("Scene 52");
            // These globals are set before building, as if MG Gembok had just been finished.
            GlobalDefines.Instance.ENTER_MG = true;
            GlobalDefines.Instance.FINISH_MG = true;
            GlobalDefines.Instance.NAME_OF_MG = "MG Gembok";
            var scene = At.Scene52();
            Host.Run(2f);

            var saved = _GameSaveLoad.GameData();
            // Returning consumes both paperclipbended and hairpin to Used2 and swaps the padlock
            // button for the open door.
            Assert.Equal((ItemState.Used2, ItemState.Used2), (saved.itemState.paperclipbended.itemState, saved.itemState.hairpin.itemState));
            Assert.True(At.Button("Minigame Gembok").IsHidden());
            Assert.False(At.Button("DoorOpen").IsHidden());
            // The exits are Bottom, Up and Left, so index 1 is the up exit into Scene 53.
            Host.Click(scene.nextLocation[1]);
            Host.Run(1f);
            Assert.Empty(Host.Errors);
            Assert.Equal(new[] { "Scene 53" }, Host.Levels);
        }

        [Fact]
        public void E53_Scene53_TheFloorCollapsesBackToScene52()
        {
            Rig.PlayerIn("Scene 53");
            Rig.Scene<Scene53>("Scene 53", s =>
            {
                Rig.Exits(s, "Bottom Location");
                UIButton shadow = Rig.At<UIButton>(s, "Background Manager/Panel Background/shadow2");
                shadow.gameObject.Add<Animation>();
                Rig.At<UIButton>(s, "Background Manager/Panel Background/shadow2/shadow1");
                Rig.At<Animation>(s, "Background Manager/Panel Background/collapse timpa");
                Rig.At<ParticleEmitter>(s, "Background Manager/Panel Background/Particle_debu_tanah");
                // Twelve collapse pieces are created, collapse0 to collapse11, each with its own
                // Animation.
                for (int i = 0; i < 12; i++) Rig.At<UIButton>(s, "Background Manager/Panel Background/collapse/collapse" + i).gameObject.Add<Animation>();
                s.effectHitam.SetActive(false);
            });

            // There is no input: the collapse runs on its own, and RunUntil allows up to 60
            // seconds for it to request a level.
            Host.RunUntil(() => Host.Levels.Count > 0, 60f);
            Assert.Empty(Host.Errors);
            Assert.True(_GameSaveLoad.GameData().oldHouseRobohScene52);
            Assert.True(_GameSaveLoad.GameData().journalPicAvailable[40]);
            Assert.Equal(new[] { "Scene 52" }, Host.Levels);
        }

        [Fact]
        public void E54_Scene54_AnnieWalksToTheMansion()
        {
            Rig.PlayerIn("Scene 54");
            var scene = Rig.Scene<Scene54>("Scene 54", s =>
            {
                Rig.Exits(s, "Bottom Location", "Up Location");
                // Annie starts hidden, so the check after 1.5 seconds shows the scene reveals her
                // together with the annie_to_mansion comment.
                s.annie.Hide(true);
            });
            Host.Run(1.5f);
            Assert.False(scene.annie.IsHidden());
            Assert.Equal(TextManager.GetText("annie_to_mansion"), Rig.UI.showStaticComment.textShow.Text);

            Host.Run(4f);
            Assert.Empty(Host.Errors);
            // She ends at local scale (0, 0, 1), which is zero in x and y, so she is no longer
            // drawn. Input is unlocked again afterwards.
            Assert.Equal(new Vector3(0f, 0f, 1f), scene.annie.transform.localScale);
            Assert.False(UIManager.locked);
            Host.Click(scene.nextLocation[1]);
            Host.Run(1f);
            Assert.Equal(new[] { "Scene 9" }, Host.Levels);
        }

        [Fact]
        public void E55_Scene55_TheLanternLightsTheForestAndOpensTheWayIn()
        {
            var p = Rig.PlayerIn("Scene 55", "item_lantern");
            p.task = "Task5,InProgress";
            Rig.Have(ref p.itemState.lantern, "Background Forest");
            // The forest counter starts at 3, and taking the up exit must reset it to 0.
            GlobalDefines.Instance.INSIDE_FOREST_COUNT = 3;
            var scene = Rig.Scene<Scene55>("Scene 55", s =>
            {
                Rig.Exits(s, "Bottom Location", "Up Location");
                s.background = Rig.At<UIButtonMelvato>(s, "Background Manager/Panel Background/Background Forest");
                Rig.At<UIButtonMelvato>(s, "Background Manager/Panel Background/Background Lantern On").Hide(true);
            });
            Host.Run(2f);
            UIButton up = scene.nextLocation[1];
            // Here the up exit is blocked by a disabled BoxCollider rather than by hiding the
            // button.
            Assert.False(up.GetComponent<BoxCollider>().enabled);
            Host.Click(scene.background);   // the dark forest, without the lantern
            Assert.Equal(TextManager.GetText("forest_without_lantern", true), Rig.UI.showComment.textShow.Text);

            // Dropping the lantern on the dark forest uses it up, moves Task5 on to Task6, swaps
            // in the lit background and enables the exit collider.
            Host.Drop(Rig.Item("item_lantern"), scene.background.gameObject);
            Host.Run(2f);
            Assert.Empty(Host.Errors);
            Assert.Equal(ItemState.Used1, _GameSaveLoad.GameData().itemState.lantern.itemState);
            Assert.Equal("Task6,InProgress", _GameSaveLoad.GameData().task);
            Assert.False(At.Button("Background Lantern On").IsHidden());
            Assert.True(scene.background.IsHidden());
            Assert.True(up.GetComponent<BoxCollider>().enabled);
            Host.Click(up);
            Host.Run(1f);
            Assert.Equal(0, GlobalDefines.Instance.INSIDE_FOREST_COUNT);
            Assert.Equal(new[] { "Scene 56" }, Host.Levels);
        }

        [Fact]
        public void E56_Scene56_AnnieTurnsRightAndTheRightTurnLeadsOn()
        {
            var p = Rig.PlayerIn("Scene 56");
            // With anniePathInForest set to "1,0", the right-walking sprite is shown and the left
            // one stays hidden.
            p.anniePathInForest = "1,0";
            _GameSaveLoad.Save();
            var scene = At.Forest<Scene56>("Scene 56");
            Host.Run(1.5f);
            Assert.False(scene.annieAnimRight.IsHidden());
            Assert.True(scene.annieAnimLeft.IsHidden());
            Assert.Equal(TextManager.GetText("jessica_56_1"), Rig.UI.showStaticComment.textShow.Text);
            // The first visit is recorded during start-up, so firstTimeScene56 is already false by
            // 1.5 seconds.
            Assert.False(_GameSaveLoad.GameData().firstTimeScene56);

            Host.Run(3f);
            // The forest exits are Bottom, Left and Right, so index 2 is the right turn. It raises
            // INSIDE_FOREST_COUNT from 0 to 1 and requests Scene 57.
            Host.Click(scene.nextLocation[2]);
            Host.Run(1f);
            Assert.Empty(Host.Errors);
            Assert.Equal(1, GlobalDefines.Instance.INSIDE_FOREST_COUNT);
            Assert.Equal(new[] { "Scene 57" }, Host.Levels);
        }

        [Fact]
        public void E57_Scene57_TheSecondRightTurnReachesScene54()
        {
            var p = Rig.PlayerIn("Scene 57");
            p.anniePathInForest = "0,1";
            _GameSaveLoad.Save();
            GlobalDefines.Instance.INSIDE_FOREST_COUNT = 1;
            var scene = At.Forest<Scene57>("Scene 57");
            Host.Run(4f);
            Assert.False(scene.annieAnimRight.IsHidden());

            // With the counter at 1, the right turn raises it to 2 and leads out to Scene 54.
            Host.Click(scene.nextLocation[2]);
            Host.Run(1f);
            Assert.Empty(Host.Errors);
            Assert.Equal(2, GlobalDefines.Instance.INSIDE_FOREST_COUNT);
            Assert.Equal(new[] { "Scene 54" }, Host.Levels);
        }

        [Fact]
        public void E57_Scene57_AWrongTurnLosesJessicaInTheForest()
        {
            var p = Rig.PlayerIn("Scene 57");
            p.anniePathInForest = "0,1";
            _GameSaveLoad.Save();
            GlobalDefines.Instance.INSIDE_FOREST_COUNT = 1;
            var scene = At.Forest<Scene57>("Scene 57");
            // The requested level is built as a Scene56 without the interface, so the test can
            // watch what the next forest scene does after the wrong turn.
            Host.BuildLevel = level => At.Forest<Scene56>(level, false);
            Host.Run(4f);

            // Index 1 is the left turn. It sets the counter to -1, and the Scene56 built next
            // holds TEMP_IN_SCENE Lost and shows forest_lost1.
            Host.Click(scene.nextLocation[1]);
            Host.Run(3f);
            Assert.Empty(Host.Errors);
            Assert.Equal(-1, GlobalDefines.Instance.INSIDE_FOREST_COUNT);
            Assert.Equal(new[] { "Scene 56" }, Host.Levels);
            Assert.Equal("Lost", GlobalDefines.Instance.TEMP_IN_SCENE);
            Assert.Equal(TextManager.GetText("forest_lost1"), Rig.UI.showStaticComment.textShow.Text);
        }

        [Fact]
        public void E58_Scene58_TheDizzyCorridorLeadsOnToScene59()
        {
            // Scene58 has only the up exit, and the shared Dizzy steps do the clicking and the
            // checks.
            At.Dizzy<Scene58>("Scene 58", "Up Location");
            Assert.Equal(new[] { "Scene 59" }, Host.Levels);
        }

        [Fact]
        public void E59_Scene59_TheDizzyCorridorLeadsOnToScene60()
        {
            At.Dizzy<Scene59>("Scene 59", "Bottom Location", "Up Location");
            Assert.Equal(new[] { "Scene 60" }, Host.Levels);
        }

        [Fact]
        public void E60_Scene60_TheDizzyCorridorLeadsOnToScene61()
        {
            At.Dizzy<Scene60>("Scene 60", "Bottom Location", "Up Location");
            Assert.Equal(new[] { "Scene 61" }, Host.Levels);
        }

        [Fact]
        public void E61_Scene61_ThePaperInTheHandPlaysTheFact()
        {
            var p = Rig.PlayerIn("Scene 61");
            p.isTriggerTask44 = true;
            _GameSaveLoad.Save();
            var scene = Rig.Scene<Scene61>("Scene 61", s =>
            {
                Rig.Exits(s, "Bottom Location");
                Rig.Array<UIButton>(s, "popUp", 1, i => "PopUp Hand");
                Rig.At<UIButton>(s, "Background Manager/Panel Background/hand_open");
                Rig.PopUp(s, "PopUp Hand", "klik_hand", "hand_paper", "hand_no_paper");
            });
            Host.Run(2f);
            Assert.True(At.Button("hand_open").IsHidden());

            Host.Click(scene.popUp[0]);
            Host.Run(1f);
            Assert.True(At.Button("hand_paper").IsHidden());
            Host.Click(At.Button("klik_hand"));
            Host.Run(1f);
            Host.Click(At.Button("hand_paper"));
            Host.Run(3f);

            Assert.Empty(Host.Errors);
            var saved = _GameSaveLoad.GameData();
            Assert.True(saved.ambilPieceScene61 && saved.isAlreadyPlayMovieTheFact);
            Assert.Equal("the_fact", saved.MovieScene61);
            Assert.Equal("the_fact", GlobalDefines.Instance.MOVIE_NAME_TO_PLAY);
            Assert.Equal(new[] { "Decoy" }, Host.Levels);
        }
    }

    // Builds what a scene's level holds for one step: frame-code buttons, the levels several steps share (44-52, the forest, the clinic).
    static class At
    {
        /// <summary>Anim codes of a frame-code button, as the editor sets them: one frame each.</summary>
        public static T Codes<T>(T b, params string[] names) where T : UIButtonMelvato
        {
            // Each name becomes one AnimCodeCls with animCode "1", a single frame 1 and a 0.1
            // second delay. With no names the button's list is left unchanged.
            foreach (string n in names)
                b.AnimasiAnimCode.Add(new AnimCodeCls { name = n, animCode = "1", animCodeExecute = new System.Collections.Generic.List<int> { 1 }, delay = 0.1f });
            return b;
        }

        /// <summary>Scene 44: the iron gate pop-up (three gate bars, the files animation) and the wood pop-up (the tree).</summary>
        public static Scene44 Scene44()
        {
            return Rig.Scene<Scene44>("Scene 44", s =>
            {
                Rig.Exits(s, "Bottom Location", "Left Location", "Up Location");
                // popUp[0] is PopUp Gate and popUp[1] is PopUp Wood, the indices the Scene44 tests
                // click.
                Rig.Array<UIButton>(s, "popUp", 2, i => i == 0 ? "PopUp Gate" : "PopUp Wood");
                Rig.At<UIButton>(s, "Background Manager/Panel Background/pagar_cut");
                Rig.At<UIButton>(s, "Background Manager/Panel Background/tambalWood");
                GameObject gate = Rig.PopUp(s, "PopUp Gate", "tiang_jatuh");
                // Creates three children all named ironGate under the gate pop-up, each with a
                // BoxCollider and a UIButton. btIronGate keeps them in creation order.
                s.btIronGate = Enumerable.Range(0, 3).Select(i => { GameObject bar = Host.Object("ironGate", gate); bar.Add<BoxCollider>(); return bar.Add<UIButton>(); }).ToArray();
                Rig.At<PackedSprite>(s, "PopUp Gate Manager/Panel PopUp/files_animation/files").gameObject.Add<Animation>();
                Rig.PopUp(s, "PopUp Wood");
                // The tree gets no anim codes, while the wirecutter gets the single code cut.
                Codes(Rig.At<UIButtonMelvato>(s, "PopUp Wood Manager/Panel PopUp/tree"));
                Codes(Rig.At<UIButtonMelvato>(s, "PopUp Wood Manager/Panel PopUp/wirecutter"), "cut");
            });
        }

        /// <summary>Scene 47: the dark post (the flashlight's mask), the box light (to MiniGame Kabel), the lamp and the map pop-up.</summary>
        public static Scene47 Scene47()
        {
            return Rig.Scene<Scene47>("Scene 47", s =>
            {
                Rig.Exits(s, "Bottom Location");
                Rig.Array<UIButton>(s, "popUp", 2, i => i == 0 ? "PopUp Map" : "PopUp Bulb");
                // These names match the targets given to Rig.Have in the Scene47 tests, so the
                // drops land on the right buttons.
                s.btBackgroundLight.name = "BG_CemeteryPost";
                s.btBoxLight.name = "MiniGame Kabel";
                // The box light and the cemetery post start hidden. The tests check the post is
                // shown once the player is back from MiniGame Kabel.
                s.btBoxLight.Hide(true);
                s.hogCemeteryPost.Hide(true);
                Rig.At<PackedSprite>(s, "Background Manager/Panel Background/lamp");
                Rig.At<ParticleEmitter>(s, "Background Manager/Panel Background/BlinkPiecePaper");
                Rig.PopUp(s, "PopUp Map", "Background", "piecepaper");
            });
        }

        /// <summary>Scene 48: the gate, the scarf in the tree (pop-up Syal) and the ladder (pop-up Tree).</summary>
        public static Scene48 Scene48()
        {
            return Rig.Scene<Scene48>("Scene 48", s =>
            {
                Rig.Exits(s, "Bottom Location", "Up Location");
                // Only popUp[0], PopUp Syal, starts hidden. The ladder test shows that building
                // the ladder reveals it.
                Rig.Array<UIButton>(s, "popUp", 2, i => i == 0 ? "PopUp Syal" : "PopUp Tree")[0].Hide(true);
                Rig.At<PackedSprite>(s, "Background Manager/Panel Background/gate");
                Rig.At<UIButton>(s, "Background Manager/Panel Background/cemeteryWood");
                Codes(Rig.At<UIButtonMelvato>(s, "Background Manager/Panel Background/AnimSyal"), "wave");
                Rig.PopUp(s, "PopUp Syal");
                Codes(Rig.At<UIButtonMelvato>(s, "PopUp Syal Manager/Panel PopUp/Syal"), "wave");
                Rig.At<UIButton>(s, "PopUp Syal Manager/Panel PopUp/branch").gameObject.Add<Animation>();
                // The Tree pop-up holds ladderSyal, the wood and five nails objects, nails1 to
                // nails5.
                Rig.PopUp(s, "PopUp Tree", "ladderSyal", "wood", "nails1", "nails2", "nails3", "nails4", "nails5");
                Rig.At<UIButton>(s, "PopUp Tree Manager/Panel PopUp/hammer").gameObject.Add<Animation>();
            });
        }

        /// <summary>Scene 50: the broken bridge (rockBridge, the boards and box laid on it), the river-side pop-up (board4, the hammer).</summary>
        public static Scene50 Scene50()
        {
            return Rig.Scene<Scene50>("Scene 50", s =>
            {
                Rig.Exits(s, "Left Location");
                // Up Location is created outside Rig.Exits and so stays out of nextLocation. The
                // tests reach it through At.Button.
                Rig.At<UIButton>(s, "Up Location");
                Rig.Array<UIButton>(s, "popUp", 1, i => "PopUp RiverSide");
                Rig.At<UIButton>(s, "Background Manager/Panel Background/rockBridge");
                // board1, board2, board3 and box are sprites on the bridge, while board4 lives in
                // the river-side pop-up.
                foreach (string n in new[] { "board1", "board2", "board3", "box" }) Rig.At<PackedSprite>(s, "Background Manager/Panel Background/" + n);
                Rig.PopUp(s, "PopUp RiverSide", "board4");
                Codes(Rig.At<UIButtonMelvato>(s, "PopUp RiverSide Manager/Panel PopUp/anim_hammer"), "anim1", "anim2");
            });
        }

        /// <summary>Scene 52 after Annie was seen: the old house (its door locked or open, the padlock to MiniGame Gembok), the hole pop-up.</summary>
        public static Scene52 Scene52()
        {
            // These flags are written and saved before the level is built, on top of what
            // Rig.PlayerIn stored.
            _GameSaveLoad.GameData().intipAnnieScene52 = true;
            _GameSaveLoad.GameData().isTriggerTask41 = true;
            _GameSaveLoad.Save();
            return Rig.Scene<Scene52>("Scene 52", s =>
            {
                Rig.Exits(s, "Bottom Location", "Up Location", "Left Location");
                Rig.Array<UIButton>(s, "popUp", 1, i => "PopUp Hole");
                foreach (string n in new[] { "Minigame Gembok", "BackgroundCollapse", "DoorLocked", "DoorOpen" }) Rig.At<UIButton>(s, "Background Manager/Panel Background/" + n);
                Rig.At<UIButtonMelvato>(s, "Background Manager/Panel Background/BackgroundMiddle");
                Rig.PopUp(s, "PopUp Hole", "hole");
                GameObject.Find("hole").Add<Animation>();
            });
        }

        /// <summary>Scene 56 or 57 in the forest: Annie's two walking sprites and the three ways (back, left, right).</summary>
        public static T Forest<T>(string level, bool withInterface = true) where T : SceneBase
        {
            System.Action<T> build = s =>
            {
                Rig.Exits(s, "Bottom Location", "Left Location", "Right Location");
                // Reads annieAnimLeft and annieAnimRight by reflection because T is only known as
                // a SceneBase. GetField with a bare name finds public fields only, so both must be
                // public UIButton fields of T.
                foreach (string f in new[] { "annieAnimLeft", "annieAnimRight" }) ((UIButton)typeof(T).GetField(f).GetValue(s)).Hide(true);
            };
            // With the interface, Rig.Scene applies build as usual. Without it (the level
            // Host.BuildLevel makes after a wrong turn), Rig.Level makes the scene and build is
            // run on it by hand.
            if (withInterface) return Rig.Scene(level, build);
            T scene = Rig.Level<T>(level);
            build(scene);
            return scene;
        }

        /// <summary>
        /// A corridor scene of the clinic (58-60): the double vision is on and wanders; the up exit turns it off and leads on.
        /// </summary>
        public static void Dizzy<T>(string level, params string[] exits) where T : SceneBase
        {
            Rig.PlayerIn(level);
            T scene = Rig.Scene<T>(level, s => Rig.Exits(s, exits));
            CC_DoubleVision dizzy = GameObject.Find("User Interface/Main Camera").GetComponent<CC_DoubleVision>();
            // The effect counts as wandering once displace.x or displace.y is non-zero. RunUntil
            // must report success within ten seconds, so a still effect fails here.
            Assert.True(Host.RunUntil(() => dizzy.displace.x != 0f || dizzy.displace.y != 0f, 10f));
            Assert.True(dizzy.enabled);

            // The exit is picked by name rather than index because Scene58 has only the up exit,
            // while Scene59 and Scene60 list Bottom first.
            Host.Click(scene.nextLocation.First(e => e.name == "Up Location"));
            Host.Run(1f);
            Assert.Empty(Host.Errors);
            // Taking the up exit must turn the double vision off again before the next corridor
            // loads.
            Assert.False(dizzy.enabled);
        }

        /// <summary>
        /// GameObject.Find with a bare name returns one active object of that name, so the names
        /// looked up must be unique. Buttons hidden with Hide stay findable, since board4 is
        /// queried while hidden.
        /// </summary>
        public static UIButton Button(string name) { return GameObject.Find(name).GetComponent<UIButton>(); }
    }
}
