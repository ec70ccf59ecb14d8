/*
 * Drives location scenes Scene1 to Scene20 through their puzzles in a simulated host and checks
 * the saved progress, the interface state and the levels each step requests. Every test first
 * prepares the player's saved progress, usually giving each item a useFor equal to the name of the
 * object it is later dropped on. It then builds the level and its named child objects with a build
 * callback. Next it clicks, drops or drags while advancing the host clock with Run. Host.Errors,
 * Host.Levels, UIManager.locked and _GameSaveLoad.GameData() are read after the waits. The static
 * helpers at the end set up the objects each scene's fields expect, and S wraps arrival, drops,
 * drags and reads of saved item state.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // E1-E20: the location scenes Scene1 to Scene20, each started on its level root inside the "User Interface".
    public class Scenes1To20Tests
    {
        /// <summary>
        /// Cutting the seatbelt takes several steps: open the pop-up, wait, drop, wait four
        /// seconds, then close it. The move to Scene 2 is only expected after the close click and
        /// the last three seconds, not straight after the drop.
        /// </summary>
        [Fact]
        public void E1_Scene1_CutterOnTheSeatbeltLeadsToScene2()
        {
            // The second argument of Rig.Have is the useFor target; "Seatbelt" is the name of the
            // button created inside the seatbelt pop-up, so the drop below lands on the object
            // this item expects.
            var p = Rig.PlayerIn("Scene 1", "item_cutter");
            Rig.Have(ref p.itemState.cutter, "Seatbelt");
            var scene = Rig.Scene<Scene1>("Scene 1", s =>
            {
                Rig.Exits(s, "Left Location");
                // One pop-up button and one close button are created, and index 0 of each is what
                // the test clicks to open and later close the seatbelt pop-up.
                Rig.Array<UIButton>(s, "popUp", 1, i => "PopUp Seatbelt");
                Rig.Array<UIButton>(s, "closePopUp", 1, i => "Close PopUp");
                S.Buttons(s.gameObject, "Close Hand", "Paper Close", "Paper Open", "Open Hand");
                GameObject panel = Rig.PopUp(s, "PopUp Seatbelt", "AnimCutter", "Seatbelt Open");
                S.Buttons<UIButtonMelvato>(panel, "Seatbelt");
                // AnimCutter exists only once the pop-up has been built, so the Animation is added
                // after Rig.PopUp has created it by name.
                GameObject.Find("AnimCutter").Add<Animation>();
            });
            Host.Run(2f);

            Host.Click(scene.popUp[0]);
            Host.Run(1f);
            S.Drop("item_cutter", GameObject.Find("Seatbelt"));
            // Checked straight after the drop's single frame: the cutter is marked Used1 before
            // any further time passes.
            Assert.Equal(ItemState.Used1, _GameSaveLoad.GameData().itemState.cutter.itemState);
            Host.Run(4f);
            Host.Click(scene.closePopUp[0]);
            Host.Run(3f);
            Assert.Empty(Host.Errors);
            Assert.Equal(new[] { "Scene 2" }, Host.Levels);
            // The saved cutter keeps Used1 but its useFor changes from "Seatbelt" to
            // "leatherseat", and the collected-items string is exactly "item_cutter".
            Assert.Equal((ItemState.Used1, "leatherseat"), S.Saved(g => g.cutter));
            Assert.Equal("item_cutter", _GameSaveLoad.GameData().itemCollected);
        }

        /// <summary>
        /// Dropping the car key on the dashboard and clicking it yields the second car key. Only
        /// the separate open button then enters the dashboard's hidden-object level and switches
        /// the game mode.
        /// </summary>
        [Fact]
        public void E2_Scene2_CarKeyOnTheDashboardGivesCarKey2ThenHOGDashboard()
        {
            var p = Rig.PlayerIn("Scene 2", "item_carkey");
            // useFor "HOG Dashboard" matches the name given to hogDashboard in the build callback,
            // which is why that field is renamed before the drop.
            Rig.Have(ref p.itemState.carKey, "HOG Dashboard");
            // Registers item_carkey2, which the dashboard is expected to hand out; the Contains
            // check below finds it in itemCollected.
            Rig.Items("item_carkey2");
            var scene = Rig.Scene<Scene2>("Scene 2", s =>
            {
                s.hogDashboard.name = "HOG Dashboard";
                // hogDashboard and hogDashboardOpen are separate buttons: the first takes the key
                // and gives car key 2, the second leads to the hidden-object level.
                s.hogDashboardOpen.name = "HOG Dashboard Rect";
                S.Buttons(s.gameObject, "HOG Dashboard Open");
                Rig.Exits(s, "Left Location", "Bottom Location");
                Rig.Array<UIButton>(s, "popUp", 1, i => "PopUp CarKey");
            });
            Host.Run(1f);

            S.Drop("item_carkey", scene.hogDashboard.gameObject);
            Assert.Equal(ItemState.Used1, _GameSaveLoad.GameData().itemState.carKey.itemState);
            Host.Click(scene.hogDashboard);
            Host.Run(2f);
            // The new key's useFor is "trunk", the object name E4 targets with the same item, so
            // the saved state chains from this scene into Scene 4.
            Assert.Equal((ItemState.Obtained, "trunk"), S.Saved(g => g.carKey2));
            Assert.Contains("item_carkey2", _GameSaveLoad.GameData().itemCollected);

            Host.Click(scene.hogDashboardOpen);
            Host.Run(1f);
            Assert.Empty(Host.Errors);
            Assert.Equal(new[] { "HOG Dashboard" }, Host.Levels);
            // Entering the hidden-object level also sets the global game mode to onHOG, alongside
            // the single requested level.
            Assert.Equal(GameMode.onHOG, GlobalDefines.Instance.GAME_MODE);
        }

        /// <summary>
        /// The rear glass takes two drops in a fixed order. The wrench-rag breaks it and renames it
        /// to "brokenRearGlass", and only then does the leather seat's useFor match the target.
        /// That second drop enables the Up exit's collider.
        /// </summary>
        [Fact]
        public void E3_Scene3_WrenchRagBreaksTheRearGlassAndTheLeatherSeatOnItOpensTheWayUp()
        {
            var p = Rig.PlayerIn("Scene 3", "item_wrench_rag_result", "item_leatherseat");
            // firstTimeScene3 is cleared so the first-visit sequence of the next test does not
            // lock the interface during these drops.
            p.firstTimeScene3 = false;
            Rig.Have(ref p.itemState.wrenchRag, "Rear Glass");
            // "brokenRearGlass" is the name the glass only gets after the wrench-rag step, so this
            // drop would not match before it.
            Rig.Have(ref p.itemState.leatherSeat, "brokenRearGlass");
            var scene = Rig.Scene<Scene3>("Scene 3", s =>
            {
                s.rearGlass.name = "Rear Glass";
                s.animWrenchRag.gameObject.Add<Animation>();
                Rig.Exits(s, "Up Location", "Bottom Location");
            });
            // nextLocation[0] is "Up Location", the first exit given to Rig.Exits; its collider
            // starts disabled, so the way up is closed.
            UIButton up = scene.nextLocation[0];
            Assert.False(up.GetComponent<BoxCollider>().enabled);

            S.Drop("item_wrench_rag_result", scene.rearGlass.gameObject);
            // The lock is checked before any time passes: the rag animation holds the interface
            // until the 5 s wait has run.
            Assert.True(UIManager.locked);
            Host.Run(5f);
            Assert.Equal("brokenRearGlass", scene.rearGlass.name);
            Assert.False(UIManager.locked);
            Assert.Equal(ItemState.Used1, _GameSaveLoad.GameData().itemState.wrenchRag.itemState);

            S.Drop("item_leatherseat", scene.rearGlass.gameObject);
            Host.Run(0.5f);
            Assert.Equal(ItemState.Used1, _GameSaveLoad.GameData().itemState.leatherSeat.itemState);
            Assert.True(up.GetComponent<BoxCollider>().enabled);
            Host.Click(up);
            Host.Run(1f);
            Assert.Empty(Host.Errors);
            Assert.Equal(new[] { "Scene 4" }, Host.Levels);
            // Unlike E1, no item is collected here; the saved collected-items string is empty.
            Assert.Equal("", _GameSaveLoad.GameData().itemCollected);
        }

        /// <summary>
        /// The first visit locks input, shows Annie and clears the first-time flag at once. At 1.3
        /// s the camera is zoomed in: field of view under 43 and offset beyond x 10, y 20. By 5.3 s
        /// it is back at (0, 0, -10) with field of view 43, Annie is hidden and her comment,
        /// journal picture 2 and the event object appear.
        /// </summary>
        [Fact]
        public void E3_Scene3_FirstVisitAnnieAppearsWhileTheCameraZoomsInThenBackOut()
        {
            // The saved progress is left as PlayerIn gives it, so firstTimeScene3 is whatever that
            // default is; the test expects the first-visit sequence to run.
            Rig.PlayerIn("Scene 3");
            var scene = Rig.Scene<Scene3>("Scene 3", s => Rig.Exits(s, "Up Location", "Bottom Location"));
            Camera cam = GameObject.Find("Main Camera").GetComponent<Camera>();
            Assert.True(UIManager.locked);
            Assert.False(scene.annie.IsHidden());
            Assert.False(scene.eventObj.activeSelf);
            Assert.False(_GameSaveLoad.GameData().firstTimeScene3);
            Host.Run(1.3f);
            // Mid-zoom check: all three conditions must hold together, so a camera that only moves
            // or only narrows its view fails.
            Assert.True(cam.fieldOfView < 43f && cam.transform.localPosition.x > 10f && cam.transform.localPosition.y > 20f);

            Host.Run(4f);
            Assert.Empty(Host.Errors);
            Assert.True(scene.annie.IsHidden());
            // The camera's rest position is compared exactly with Vector3's == rather than by
            // tolerance.
            Assert.True(cam.transform.localPosition == new Vector3(0, 0, -10));
            Assert.Equal(43f, cam.fieldOfView);
            Assert.True(scene.eventObj.activeSelf);
            Assert.True(_GameSaveLoad.GameData().journalPicAvailable[2]);
            Assert.Equal(TextManager.GetText("scene3_annie"), Rig.UI.showStaticComment.textShow.Text);
            Assert.False(UIManager.locked);
        }

        /// <summary>
        /// The trunk pop-up is opened before any drop. Car key 2 opens the trunk, showing
        /// trunk_open and the rusted item. The filled oil can on the rusted item then requests the
        /// suitcase mini game and sets the three mini-game globals.
        /// </summary>
        [Fact]
        public void E4_Scene4_CarKeyOpensTheTrunkAndTheOilCanOnTheRustedSuitcaseStartsItsMiniGame()
        {
            var p = Rig.PlayerIn("Scene 4", "item_carkey2", "item_oilcanfilled");
            p.firstTimeScene4 = false;
            Rig.Have(ref p.itemState.carKey2, "trunk");
            // "Rusted Item" is also the useFor the E4 rat test expects the filled oil can to end
            // with, so both tests agree on the target name.
            Rig.Have(ref p.itemState.oilcan, "Rusted Item");
            var scene = Rig.Scene<Scene4>("Scene 4", Scene4Objects);
            Host.Click(scene.popUp[0]);
            Host.Run(0.5f);

            S.Drop("item_carkey2", GameObject.Find("trunk"));
            Host.Run(1.5f);
            Assert.Equal(ItemState.Used1, _GameSaveLoad.GameData().itemState.carKey2.itemState);
            Assert.False(GameObject.Find("trunk_open").GetComponent<UIButton>().IsHidden());
            Assert.False(GameObject.Find("Rusted Item").GetComponent<UIButton>().IsHidden());
            // The interface must be unlocked after 1.5 s, or the next drop would be ignored.
            Assert.False(UIManager.locked);

            S.Drop("item_oilcanfilled", GameObject.Find("Rusted Item"));
            Host.Run(1f);
            Assert.Empty(Host.Errors);
            Assert.Equal(new[] { "MiniGame Suitcase" }, Host.Levels);
            // NAME_OF_MG is "MG Suitcase" while the level is "MiniGame Suitcase"; both are checked
            // because they are set separately.
            Assert.Equal("MG Suitcase", GlobalDefines.Instance.NAME_OF_MG);
            Assert.True(GlobalDefines.Instance.ENTER_MG);
            Assert.Equal(GameMode.onMiniGame, GlobalDefines.Instance.GAME_MODE);
        }

        /// <summary>
        /// Starts the scene as if returning from the rat mini game. ENTER_MG, NAME_OF_MG and
        /// FINISH_MG are set before the level is built, so the scene consumes them at start. Right
        /// away the trap with cheese is Used1, a trap-with-mouse item targets "Weasel" and
        /// FINISH_MG is cleared. The empty oil can is refused while the weasel is there and
        /// accepted after the trap is dropped on it.
        /// </summary>
        [Fact]
        public void E4_Scene4_TheRatWonInItsMiniGameChasesTheWeaselBeforeTheOilCanFills()
        {
            var p = Rig.PlayerIn("Scene 4", "item_mousetrapandcheese", "item_emptyoilcan");
            p.firstTimeScene4 = false;
            Rig.Have(ref p.itemState.mouseTrapWithCheese, "minigame_rat");
            Rig.Have(ref p.itemState.emptyOilCan, "Refill Oil");
            Rig.Items("item_mouse_trap_result", "item_oilcanfilled");
            // These globals must be set before Rig.Scene; the scene reads them during its start,
            // as the assertions right after construction show.
            GlobalDefines.Instance.ENTER_MG = true;
            GlobalDefines.Instance.NAME_OF_MG = "MG Rat";
            GlobalDefines.Instance.FINISH_MG = true;
            var scene = Rig.Scene<Scene4>("Scene 4", Scene4Objects);
            Assert.Equal(ItemState.Used1, _GameSaveLoad.GameData().itemState.mouseTrapWithCheese.itemState);
            Assert.Equal((ItemState.Obtained, "Weasel"), S.Saved(g => g.mouseTrapWithMouse));
            // popUp[2] is the tree-hole pop-up, the third name in Scene4Objects; it is hidden once
            // the rat game is done.
            Assert.True(scene.popUp[2].IsHidden());
            Assert.False(GlobalDefines.Instance.FINISH_MG);
            Host.Click(scene.popUp[1]);
            Host.Run(1.5f);

            S.Drop("item_emptyoilcan", GameObject.Find("Refill Oil"));
            // A refused drop shows the weasel comment and leaves the empty oil can Obtained, the
            // state Rig.Have gave it, so nothing is consumed.
            Assert.Equal(TextManager.GetText("oil_with_weasel"), Rig.UI.showStaticComment.textShow.Text);
            Assert.Equal(ItemState.Obtained, _GameSaveLoad.GameData().itemState.emptyOilCan.itemState);

            S.Drop("item_mouse_trap_result", GameObject.Find("Weasel"));
            Host.Run(2f);
            Assert.Equal(ItemState.Used1, _GameSaveLoad.GameData().itemState.mouseTrapWithMouse.itemState);
            Assert.False(UIManager.locked);
            // Same drop as before, now accepted because the weasel has been chased; 5 s covers the
            // filling before the states are read.
            S.Drop("item_emptyoilcan", GameObject.Find("Refill Oil"));
            Host.Run(5f);
            Assert.Empty(Host.Errors);
            Assert.Equal(ItemState.Used1, _GameSaveLoad.GameData().itemState.emptyOilCan.itemState);
            Assert.Equal((ItemState.Obtained, "Rusted Item"), S.Saved(g => g.oilcan));
            // Rig.Item returns the inventory entry, whose data carries the new useFor; no level is
            // requested because filling happens in place.
            Assert.Equal("Rusted Item", Rig.Item("item_oilcanfilled").data);
            Assert.Empty(Host.Levels);
        }

        /// <summary>
        /// On the first arrival, Task1 in the comma-separated task list is changed from InProgress
        /// to Done while Task2 is untouched. For example "Task1,InProgress,Task2,InProgress"
        /// becomes "Task1,Done,Task2,InProgress". The first-time flag is also cleared.
        /// </summary>
        [Fact]
        public void E4_Scene4_FirstArrivalMarksTask1Done()
        {
            var p = Rig.PlayerIn("Scene 4");
            p.task = "Task1,InProgress,Task2,InProgress";
            _GameSaveLoad.Save();
            // Arrive is used rather than Rig.Scene so the level starts inside an existing
            // interface, as when walking in from another scene.
            S.Arrive<Scene4>("Scene 4", Scene4Objects);
            Host.Run(4f);
            Assert.Empty(Host.Errors);
            Assert.False(_GameSaveLoad.GameData().firstTimeScene4);
            Assert.Equal("Task1,Done,Task2,InProgress", _GameSaveLoad.GameData().task);
            Assert.False(UIManager.locked);
        }

        /// <summary>
        /// The hut door is exit 0 ("Up1 Location"). Without the key, pressing and clicking it only
        /// shows a comment and no level is requested. After the key is dropped on it the hut door
        /// image appears and the same click leads to Scene 7.
        /// </summary>
        [Fact]
        public void E5_Scene5_HutKeyOnTheDoorOpensTheWayToScene7()
        {
            var p = Rig.PlayerIn("Scene 5", "item_hutkey");
            p.firstTimeScene5 = false;
            // useFor "Up1 Location" is the name of nextLocation[0], the button the key is dropped
            // on.
            Rig.Have(ref p.itemState.hutKey, "Up1 Location");
            var scene = Rig.Scene<Scene5>("Scene 5", Scene5Objects);
            UIButton door = scene.nextLocation[0];
            Assert.True(scene.hutDoor.IsHidden());
            Assert.True(scene.popUp[0].IsHidden());
            // A press event is sent before the click; the comment is already shown without any
            // Run.
            Host.Input(door, POINTER_INFO.INPUT_EVENT.PRESS);
            Host.Click(door);
            Assert.Equal(TextManager.GetText("jessica_hut_door_without_key"), Rig.UI.showComment.textShow.Text);
            Host.Run(1f);
            Assert.Empty(Host.Levels);

            S.Drop("item_hutkey", door.gameObject);
            Assert.Equal(ItemState.Used1, _GameSaveLoad.GameData().itemState.hutKey.itemState);
            Assert.False(scene.hutDoor.IsHidden());
            Host.Run(1.5f);
            Host.Click(door);
            Host.Run(1f);
            Assert.Empty(Host.Errors);
            Assert.Equal(new[] { "Scene 7" }, Host.Levels);
        }

        /// <summary>
        /// The window pop-up's first click plays an animation and the second goes to the mini game.
        /// The test calls AnimWindowFinished itself, and the flag triggerPopUpWindowScene5 is only
        /// saved after that call and 1.5 s more. Only then does a second click request "MiniGame
        /// Window".
        /// </summary>
        [Fact]
        public void E5_Scene5_TheWindowPlaysItsAnimationOnceThenLeadsToItsMiniGame()
        {
            Rig.PlayerIn("Scene 5").firstTimeScene5 = false;
            _GameSaveLoad.Save();
            var scene = Rig.Scene<Scene5>("Scene 5", Scene5Objects);
            Host.Click(scene.popUp[0]);
            // The first click locks input at once and shows the animation panel after 0.5 s.
            Assert.True(UIManager.locked);
            Host.Run(0.5f);
            Assert.True(scene.panelAnimWindow.shown);
            scene.AnimWindowFinished();
            Host.Run(1.5f);
            Assert.True(_GameSaveLoad.GameData().triggerPopUpWindowScene5);
            Assert.False(UIManager.locked);
            Assert.Empty(Host.Levels);

            Host.Click(scene.popUp[0]);
            Host.Run(1f);
            Assert.Empty(Host.Errors);
            Assert.Equal(new[] { "MiniGame Window" }, Host.Levels);
        }

        /// <summary>
        /// Builds the four exits, in the order that makes index 0 "Up1 Location", one window
        /// pop-up, two unnamed showAnimWindow buttons and the lantern and chair buttons Scene5
        /// looks up by name.
        /// </summary>
        static void Scene5Objects(Scene5 s)
        {
            Rig.Exits(s, "Up1 Location", "Up2 Location", "Up Location", "Bottom Location");
            Rig.Array<UIButton>(s, "popUp", 1, i => "PopUp Window");
            Rig.Array<UIButton>(s, "showAnimWindow", 2);
            S.Buttons(s.gameObject, "lantern", "Background Lentera Off", "Background Lentera On", "chair_item");
        }

        /// <summary>
        /// popUp[1] is the toolbox pop-up; the toolbox's hidden-object entry stays hidden until the
        /// pliers are dropped on the padlock. After 3 s the toolbox pop-up is hidden, the entry is
        /// shown and clicking it enters "HOG Toolbox" in onHOG mode.
        /// </summary>
        [Fact]
        public void E6_Scene6_PliersOnThePadlockOpenTheToolboxForItsHOG()
        {
            var p = Rig.PlayerIn("Scene 6", "item_pliers");
            Rig.Have(ref p.itemState.pliers, "Padlock");
            var scene = Rig.Scene<Scene6>("Scene 6", s =>
            {
                s.hogToolbox.name = "HOG Toolbox Rect";
                // Hidden during setup so the test can show that only the pliers reveal it.
                s.hogToolbox.Hide(true);
                Rig.Exits(s, "Bottom Location");
                Rig.Array<UIButton>(s, "popUp", 2, i => new[] { "PopUp Switch", "PopUp Toolbox" }[i]);
                // AnimPliers is a PackedSprite placed inside the toolbox pop-up that Rig.PopUp
                // returns.
                Host.Add<PackedSprite>("AnimPliers", Rig.PopUp(s, "PopUp Toolbox", "Padlock", "ToolboxOpen", "ToolboxClose"));
            });
            Host.Click(scene.popUp[1]);
            Host.Run(0.5f);
            Assert.True(scene.hogToolbox.IsHidden());
            S.Drop("item_pliers", GameObject.Find("Padlock"));
            Assert.Equal(ItemState.Used1, _GameSaveLoad.GameData().itemState.pliers.itemState);
            Host.Run(3f);
            Assert.True(scene.popUp[1].IsHidden());
            Assert.False(scene.hogToolbox.IsHidden());
            Assert.False(UIManager.locked);
            Host.Click(scene.hogToolbox);
            Host.Run(1f);
            Assert.Empty(Host.Errors);
            Assert.Equal(new[] { "HOG Toolbox" }, Host.Levels);
            Assert.Equal(GameMode.onHOG, GlobalDefines.Instance.GAME_MODE);
        }

        /// <summary>
        /// Tending the wound needs the hut light on (switchHut Used1), three drops on the table and
        /// two drags. The handkerchief leaves the bucket and then the wound; after 1.5 s, picking
        /// up the iodine shows its pipe, which then leaves the wound. The task list moves from
        /// Task4 to Task5, the pop-up closes and the first exit reappears.
        /// </summary>
        [Fact]
        public void E7_Scene7_TheWoundIsTendedWithTheHotWaterTheHandkerchiefAndTheIodine()
        {
            var p = Rig.PlayerIn("Scene 7", "item_handkerchief", "item_iodine", "item_bucket_hot_water");
            p.task = "Task4,InProgress";
            p.itemState.switchHut.itemState = ItemState.Used1;
            Rig.Have(ref p.itemState.handkerchief, "Table Hut");
            Rig.Have(ref p.itemState.iodine, "Table Hut");
            // The cauldron starts already Used1 with useFor "Table Hut"; after the three drops it
            // must be Used2, so the table step advances an item that was never dropped here.
            p.itemState.cauldron = new state { itemState = ItemState.Used1, useFor = "Table Hut" };
            _GameSaveLoad.Save();
            var scene = Rig.Scene<Scene7>("Scene 7", s =>
            {
                Scene7Objects(s, "PopUp Table");
                GameObject table = Rig.PopUp(s, "PopUp Table", "Table Hut", "Check Wound");
                // These are UIButtonMelvato buttons, the drag-capable kind that S.Begin and
                // S.Leave drive.
                S.Buttons<UIButtonMelvato>(table, "Handkerchief", "Iodine", "Iodine_Pipe", "Bucket", "Wound1", "Wound2");
                // The bucket gets a ParticleEmitter named "steam" as a child.
                Host.Add<ParticleEmitter>("steam", GameObject.Find("Bucket"));
                s.handkerchiefObj = GameObject.Find("Handkerchief").GetComponent<UIButtonMelvato>();
                s.iodinePipeObj = GameObject.Find("Iodine_Pipe").GetComponent<UIButton>();
            });
            Host.Click(scene.popUp[0]);
            Host.Run(0.5f);
            // Three drops in this order with no wait between them; each gets only the single frame
            // from S.Drop.
            foreach (string item in new[] { "item_handkerchief", "item_iodine", "item_bucket_hot_water" }) S.Drop(item, GameObject.Find("Table Hut"));
            Assert.Equal(ItemState.Used2, _GameSaveLoad.GameData().itemState.cauldron.itemState);
            Assert.True(GameObject.Find("Table Hut").GetComponent<UIButton>().IsHidden());
            Assert.Equal(TextManager.GetText("jessica_7_4"), Rig.UI.showStaticComment.textShow.Text);

            S.Begin(scene.handkerchiefObj);
            // The handkerchief must leave the bucket before the wound, in that order; the flag is
            // checked only after both.
            S.Leave(scene.handkerchiefObj, "Bucket");
            S.Leave(scene.handkerchiefObj, "Check Wound");
            Assert.True(_GameSaveLoad.GameData().finishUsingHandkerchiefHut);
            Host.Run(1.5f);
            // Picking up the iodine shows the separate pipe control, and the drag is then
            // continued on the pipe, not on the iodine.
            S.Begin(GameObject.Find("Iodine").GetComponent<UIButtonMelvato>());
            Assert.False(scene.iodinePipeObj.IsHidden());
            S.Leave(scene.iodinePipeObj, "Check Wound");
            Host.Run(2.5f);
            Assert.Empty(Host.Errors);
            Assert.True(_GameSaveLoad.GameData().finishTendWound);
            // The whole task list becomes "Task5,InProgress"; Task4 is removed rather than marked
            // Done.
            Assert.Equal("Task5,InProgress", _GameSaveLoad.GameData().task);
            Assert.True(scene.popUp[0].IsHidden());
            // nextLocation[0] is "Bottom Location", the first exit built by Scene7Objects.
            Assert.False(scene.nextLocation[0].IsHidden());
            Assert.False(UIManager.locked);
        }

        /// <summary>
        /// In Scene 6 the switch pop-up's AnimSwitch click marks switchHut Used1 and hides popUp[0]
        /// in the same frame. After 2 s the interface is unlocked and the pop-up panel is no longer
        /// shown. Scene 7 tests that set switchHut Used1 start from this state.
        /// </summary>
        [Fact]
        public void E7_Scene6_TheSwitchInTheStorageTurnsTheHutsLightOn()
        {
            Rig.PlayerIn("Scene 6");
            var scene = Rig.Scene<Scene6>("Scene 6", s =>
            {
                Rig.Exits(s, "Bottom Location");
                Rig.Array<UIButton>(s, "popUp", 2, i => new[] { "PopUp Switch", "PopUp Toolbox" }[i]);
                Rig.PopUp(s, "PopUp Switch", "AnimSwitch");
            });
            Host.Click(scene.popUp[0]);
            Host.Run(0.5f);
            Host.Click(GameObject.Find("AnimSwitch").GetComponent<UIButton>());
            Assert.Equal(ItemState.Used1, _GameSaveLoad.GameData().itemState.switchHut.itemState);
            Assert.True(scene.popUp[0].IsHidden());
            Host.Run(2f);
            Assert.Empty(Host.Errors);
            Assert.False(UIManager.locked);
            // Rig.PopUp puts the panel under "<pop-up name> Manager/Panel PopUp", and the test
            // finds it by that path.
            Assert.False(GameObject.Find("PopUp Switch Manager/Panel PopUp").GetComponent<UIPanel>().shown);
        }

        /// <summary>
        /// With switchHut left unused, entering Scene 7 locks input and shows the "jessica_7_1"
        /// comment by 1.5 s with no level yet. By 7.5 s in all it has requested Scene 5.
        /// </summary>
        [Fact]
        public void E7_Scene7_UntilTheSwitchIsOnJessicaSaysItIsDarkAndGoesBackOut()
        {
            Rig.PlayerIn("Scene 7");
            Rig.Scene<Scene7>("Scene 7", s => Scene7Objects(s));
            Assert.True(UIManager.locked);
            Host.Run(1.5f);
            Assert.Equal(TextManager.GetText("jessica_7_1"), Rig.UI.showStaticComment.textShow.Text);
            Assert.Empty(Host.Levels);
            Host.Run(6f);
            Assert.Empty(Host.Errors);
            Assert.Equal(new[] { "Scene 5" }, Host.Levels);
        }

        /// <summary>
        /// Matches on the firewood are refused until gasoline has been poured. The first matches
        /// drop shows a comment and leaves matches Obtained; gasoline is Used1 at once. After 3.5 s
        /// the matches are accepted, and 4.5 s later the fire and the hot-water cauldron are shown
        /// and matches2 targets "NeedMatches", the candle target in Scene 16.
        /// </summary>
        [Fact]
        public void E7_Scene7_TheMatchesLightTheFireOnlyOnGasolineSoakedWood()
        {
            var p = Rig.PlayerIn("Scene 7", "item_matches", "item_gasoline");
            p.isTask2Finished = true;
            p.itemState.switchHut.itemState = ItemState.Used1;
            Rig.Have(ref p.itemState.matches, "firewood");
            Rig.Have(ref p.itemState.gasoline, "firewood");
            // All four firewood pieces plus the cauldron and water bucket are preset Used1, so
            // only gasoline and matches remain.
            p.itemState.firewood1.itemState = p.itemState.firewood2.itemState = p.itemState.firewood3.itemState = p.itemState.firewood4.itemState = ItemState.Used1;
            p.itemState.cauldron.itemState = p.itemState.waterBucket.itemState = ItemState.Used1;
            _GameSaveLoad.Save();
            Rig.Items("item_matches2");
            var scene = Rig.Scene<Scene7>("Scene 7", s =>
            {
                Scene7Objects(s, "PopUp Fireplace");
                GameObject panel = Rig.PopUp(s, "PopUp Fireplace", "Fireplace", "Cauldron Item", "BucketWater Item", "firewoodFront",
                                           "Gasoline Item", "Matches Item", "Matches Piece Item");
                // The first four buttons returned from the fireplace panel are left without
                // Animation; the remaining item buttons get one.
                foreach (UIButton b in panel.GetComponentsInChildren<UIButton>().Skip(4)) b.gameObject.Add<Animation>();
                S.Buttons<UIButtonMelvato>(panel, "firewood", "Background Fireplace", "Background Fireplace On");
            });
            Host.Click(scene.popUp[0]);
            Host.Run(0.5f);
            S.Drop("item_matches", GameObject.Find("firewood"));
            Assert.Equal(TextManager.GetText("firewood_without_gasoline"), Rig.UI.showStaticComment.textShow.Text);
            Assert.Equal(ItemState.Obtained, _GameSaveLoad.GameData().itemState.matches.itemState);

            S.Drop("item_gasoline", GameObject.Find("firewood"));
            Assert.Equal(ItemState.Used1, _GameSaveLoad.GameData().itemState.gasoline.itemState);
            Host.Run(3.5f);
            S.Drop("item_matches", GameObject.Find("firewood"));
            Host.Run(4.5f);
            Assert.Empty(Host.Errors);
            Assert.Equal(ItemState.Used1, _GameSaveLoad.GameData().itemState.matches.itemState);
            Assert.False(GameObject.Find("FireOn").GetComponent<UIButton>().IsHidden());
            Assert.False(scene.cauldronHotWater.IsHidden());
            Assert.Equal("NeedMatches", Rig.Item("item_matches2").data);
            Assert.False(UIManager.locked);
        }

        /// <summary>
        /// The chair accepts wood, nails and hammer only in that order, each on its own check
        /// object. A hammer dropped on the wood check is refused with a comment and stays Obtained.
        /// Nails give nails2 targeting "BrokenFishNet" and the hammer gives hammer2 targeting
        /// "NailsFishNet", both object names in Scene 11.
        /// </summary>
        [Fact]
        public void E7_Scene7_TheChairIsMendedWithWoodThenNailsThenTheHammer()
        {
            var p = Rig.PlayerIn("Scene 7", "item_wood", "item_nails", "item_hammer");
            p.itemState.switchHut.itemState = ItemState.Used1;
            Rig.Have(ref p.itemState.wood, "CheckDropWood");
            Rig.Have(ref p.itemState.nails, "CheckDropNails");
            Rig.Have(ref p.itemState.hammer, "CheckDropHammer");
            Rig.Items("item_nails2", "item_hammer2");
            var scene = Rig.Scene<Scene7>("Scene 7", s =>
            {
                Scene7Objects(s, "PopUp Chair");
                // The last UIButton under the chair pop-up gets the Animation.
                Rig.PopUp(s, "PopUp Chair", "CheckDropWood", "CheckDropNails", "CheckDropHammer", "broken_chair", "repair_chair", "hammerAnim")
                    .GetComponentsInChildren<UIButton>().Last().gameObject.Add<Animation>();
            });
            Host.Click(scene.popUp[0]);
            Host.Run(0.5f);
            S.Drop("item_hammer", GameObject.Find("CheckDropWood"));
            Assert.Equal(TextManager.GetText("chair_without_wood"), Rig.UI.showStaticComment.textShow.Text);
            Assert.Equal(ItemState.Obtained, _GameSaveLoad.GameData().itemState.hammer.itemState);

            S.Drop("item_wood", GameObject.Find("CheckDropWood"));
            S.Drop("item_nails", GameObject.Find("CheckDropNails"));
            Assert.Equal((ItemState.Obtained, "BrokenFishNet"), S.Saved(g => g.nails2));
            S.Drop("item_hammer", GameObject.Find("CheckDropHammer"));
            Host.Run(7f);
            Assert.Empty(Host.Errors);
            var saved = _GameSaveLoad.GameData().itemState;
            // The three states are projected in the order wood, nails, hammer and compared as one
            // sequence.
            Assert.Equal(new[] { ItemState.Used1, ItemState.Used1, ItemState.Used1 }, new[] { saved.wood, saved.nails, saved.hammer }.Select(i => i.itemState));
            Assert.Equal((ItemState.Obtained, "NailsFishNet"), S.Saved(g => g.hammer2));
            Assert.False(GameObject.Find("chair").GetComponent<UIButton>().IsHidden());
            Assert.True(scene.popUp[0].IsHidden());
            // itemCollected is a comma-separated list in the order the items were obtained: nails2
            // before hammer2.
            Assert.Equal("item_nails2,item_hammer2", _GameSaveLoad.GameData().itemCollected);
        }

        /// <summary>
        /// With Task10 and the crow mini game done, clicking the sack locks input. Within 6 s the
        /// "Decoy" level is requested with the butler flashback named in MOVIE_NAME_TO_PLAY and
        /// CREATE_INTERFACE false. The movie flags, journal picture 12 and the clean pocket watch
        /// item are also saved.
        /// </summary>
        [Fact]
        public void E11_Scene11_TheSackByThePondRevealsTheButlerAndPlaysHisFlashback()
        {
            var p = Rig.PlayerIn("Scene 11");
            p.isTask10Finished = p.finishMGThrowingCrow = true;
            _GameSaveLoad.Save();
            Rig.Scene<Scene11>("Scene 11", Scene11Objects);
            Host.Click(GameObject.Find("Sack_PocketWatch").GetComponent<UIButton>());
            Assert.True(UIManager.locked);
            Host.Run(6f);
            Assert.Empty(Host.Errors);
            Assert.Equal(new[] { "Decoy" }, Host.Levels);
            Assert.Equal("oldbutler_flashback", GlobalDefines.Instance.MOVIE_NAME_TO_PLAY);
            Assert.False(GlobalDefines.Instance.CREATE_INTERFACE);
            var saved = _GameSaveLoad.GameData();
            // All three flags must be true; journalPicAvailable is indexed, here slot 12.
            Assert.True(saved.triggerMovieOldButler && saved.isAlreadyPlayMovieOldButler && saved.journalPicAvailable[12]);
            Assert.Equal(ItemState.Obtained, saved.itemState.pocketWatchClean2.itemState);
        }

        /// <summary>
        /// The net clears the weed over 10 s and reveals FishPond. The boots on the pond show the
        /// drain pop-up. The screwdriver result on BautCover is then followed by two clicks: the
        /// cover sets triggerWaterDrainScene11 and the hole cover sets triggerOpenPondHoleScene11
        /// and shows the hole with the watch. The task list goes from Task11 to Task13.
        /// </summary>
        [Fact]
        public void E11_Scene11_TheNetClearsTheWeedTheBootsReachTheDrainAndTheScrewdriverEmptiesIt()
        {
            var p = Rig.PlayerIn("Scene 11", "item_fishing_net", "item_boot", "item_screwdriver_gloves_result");
            p.isTask10Finished = true;
            p.task = "Task11,InProgress";
            Rig.Have(ref p.itemState.fishingNet, "Weed");
            Rig.Have(ref p.itemState.boot, "FishPond");
            Rig.Have(ref p.itemState.screwdriverWithGlove, "BautCover");
            var scene = Rig.Scene<Scene11>("Scene 11", s =>
            {
                Scene11Objects(s);
                // Buttons returns them in name order, so Skip(1) leaves Weed2 without Animation
                // and gives one to each of the three AnimFishingNet buttons.
                foreach (UIButton b in S.Buttons(s.gameObject, "Weed2", "AnimFishingNet1", "AnimFishingNet2", "AnimFishingNet3").Skip(1))
                    b.gameObject.Add<Animation>();
            });
            S.Drop("item_fishing_net", GameObject.Find("Weed"));
            Host.Run(10f);
            Assert.Equal(ItemState.Used1, _GameSaveLoad.GameData().itemState.fishingNet.itemState);
            Assert.False(GameObject.Find("FishPond").GetComponent<UIButton>().IsHidden());
            Assert.False(UIManager.locked);
            // The drain pop-up, hidden in Scene11Objects, stays hidden until the boots are used.
            Assert.True(scene.popUp[0].IsHidden());
            S.Drop("item_boot", GameObject.Find("FishPond"));
            Host.Run(1f);
            Assert.Equal(ItemState.Used1, _GameSaveLoad.GameData().itemState.boot.itemState);
            Assert.False(scene.popUp[0].IsHidden());

            Host.Click(scene.popUp[0]);
            Host.Run(0.5f);
            S.Drop("item_screwdriver_gloves_result", GameObject.Find("BautCover"));
            Host.Run(3f);
            Assert.False(UIManager.locked);
            Host.Click(GameObject.Find("BautCover").GetComponent<UIButton>());
            Host.Run(1.5f);
            Assert.True(_GameSaveLoad.GameData().triggerWaterDrainScene11);
            Host.Click(GameObject.Find("HoleCover").GetComponent<UIButton>());
            Host.Run(1f);
            Assert.Empty(Host.Errors);
            Assert.True(_GameSaveLoad.GameData().triggerOpenPondHoleScene11);
            Assert.False(GameObject.Find("HoleWithPocketWatch").GetComponent<UIButton>().IsHidden());
            Assert.Equal("Task13,InProgress", _GameSaveLoad.GameData().task);
        }

        /// <summary>
        /// Starts with the pond already drained and opened through the preset flags and used items.
        /// The firepoker on the hole sets triggerUsePocketWatch1 at once. After 4.5 s the pocket
        /// watch is collected with useFor "NeedPocketWatch", the task list holds Task14 and Task15,
        /// and Scene 10 is requested.
        /// </summary>
        [Fact]
        public void E11_Scene11_TheFirepokerInTheDrainedHoleGetsThePocketWatchThenTheButlerCalls()
        {
            var p = Rig.PlayerIn("Scene 11", "item_firepoker");
            p.isTask10Finished = p.triggerWaterDrainScene11 = p.triggerOpenPondHoleScene11 = true;
            p.itemState.fishingNet.itemState = p.itemState.boot.itemState = p.itemState.screwdriverWithGlove.itemState = ItemState.Used1;
            // "HoleWithPocketWatch" is also the useFor E14 gives the firepoker when it is taken
            // from the fireplace, so the two scenes chain.
            Rig.Have(ref p.itemState.firepoker, "HoleWithPocketWatch");
            Rig.Items("item_pocketwatch");
            var scene = Rig.Scene<Scene11>("Scene 11", Scene11Objects);
            Host.Click(scene.popUp[0]);
            Host.Run(0.5f);
            S.Drop("item_firepoker", GameObject.Find("HoleWithPocketWatch"));
            Assert.True(_GameSaveLoad.GameData().triggerUsePocketWatch1);
            Host.Run(4.5f);
            Assert.Empty(Host.Errors);
            Assert.Equal((ItemState.Obtained, "NeedPocketWatch"), S.Saved(g => g.pocketWatch));
            Assert.Equal(ItemState.Used1, _GameSaveLoad.GameData().itemState.firepoker.itemState);
            Assert.Contains("item_pocketwatch", _GameSaveLoad.GameData().itemCollected);
            Assert.Equal("Task14,InProgress,Task15,InProgress", _GameSaveLoad.GameData().task);
            Assert.False(_GameSaveLoad.GameData().triggerTask14);
            Assert.Equal(new[] { "Scene 10" }, Host.Levels);
        }

        /// <summary>
        /// The door-knob pop-up is popUp[1]. The key dropped on DropKey becomes Used1 and shows the
        /// mansion_key control, and clicking that control advances the same item to Used2. The door
        /// then leads to Scene 13 after 4 s.
        /// </summary>
        [Fact]
        public void E12_Scene12_TheKeyInTheDoorOpensTheMansionToScene13()
        {
            var p = Rig.PlayerIn("Scene 12", "item_mansion_maindoor_key");
            // triggerCarpetScene12 and a used crowbar put the carpet step behind; Task7 is marked
            // finished.
            p.isTask7Finished = p.triggerCarpetScene12 = true;
            p.itemState.crowbar.itemState = ItemState.Used1;
            Rig.Have(ref p.itemState.mansionMainDoorKey, "DropKey");
            var scene = Rig.Scene<Scene12>("Scene 12", Scene12Objects);
            Host.Click(scene.popUp[1]);
            Host.Run(0.5f);
            UIButtonMelvato key = GameObject.Find("mansion_key").GetComponent<UIButtonMelvato>();
            Assert.True(key.IsHidden());
            S.Drop("item_mansion_maindoor_key", GameObject.Find("DropKey"));
            Assert.Equal(ItemState.Used1, _GameSaveLoad.GameData().itemState.mansionMainDoorKey.itemState);
            Assert.False(key.IsHidden());

            Host.Click(key);
            Assert.Equal(ItemState.Used2, _GameSaveLoad.GameData().itemState.mansionMainDoorKey.itemState);
            Host.Run(4f);
            Assert.Empty(Host.Errors);
            Assert.Equal(new[] { "Scene 13" }, Host.Levels);
        }

        /// <summary>
        /// The stone trace under the carpet stays hidden until the carpet is clicked, which also
        /// saves triggerCarpetScene12. The crowbar on the stone is Used1, and after 2.5 s the key
        /// can be taken. It is saved and collected with useFor "DropKey", the drop target of the
        /// door test above.
        /// </summary>
        [Fact]
        public void E12_Scene12_UnderTheCarpetTheCrowbarLiftsTheStoneOffTheKey()
        {
            var p = Rig.PlayerIn("Scene 12", "item_crowbar");
            Rig.Have(ref p.itemState.crowbar, "Stone Trace");
            Rig.Items("item_mansion_maindoor_key");
            var scene = Rig.Scene<Scene12>("Scene 12", s =>
            {
                Scene12Objects(s);
                // Replaces the itemToGet array built by Rig so its only entry is the key button
                // from the carpet pop-up.
                s.itemToGet = new[] { GameObject.Find("mansion_maindoor_key").GetComponent<UIButton>() };
            });
            Host.Click(scene.popUp[0]);
            Host.Run(0.5f);
            UIButton stone = GameObject.Find("Stone Trace").GetComponent<UIButton>();
            Assert.True(stone.IsHidden());
            Host.Click(GameObject.Find("Carpet").GetComponent<UIButton>());
            Assert.True(_GameSaveLoad.GameData().triggerCarpetScene12);
            Assert.False(stone.IsHidden());

            S.Drop("item_crowbar", stone.gameObject);
            Assert.Equal(ItemState.Used1, _GameSaveLoad.GameData().itemState.crowbar.itemState);
            Host.Run(2.5f);
            Host.Click(scene.itemToGet[0]);
            Host.Run(1f);
            Assert.Empty(Host.Errors);
            Assert.Equal((ItemState.Obtained, "DropKey"), S.Saved(g => g.mansionMainDoorKey));
            Assert.True(_GameSaveLoad.GameData().journalPicAvailable[7]);
            Assert.True(scene.popUp[0].IsHidden());
            // Single() requires exactly one collected entry in the interface.
            Assert.Equal("DropKey", Rig.UI.itemCollected.Single().data);
        }

        /// <summary>
        /// Opening the door-knob pop-up finishes Task7 within 0.5 s, and 5.5 s later the task list
        /// is "Task8,InProgress". A particle clone is created at the key hole; its x is compared
        /// with DropKey's, which Scene12Objects moves to x 40 so a clone left at the origin would
        /// fail.
        /// </summary>
        [Fact]
        public void E12_Scene12_FirstLookAtTheDoorKnobFinishesTask7AndTheKeyHoleBlinksInCasualMode()
        {
            Rig.PlayerIn("Scene 12").task = "Task7,InProgress";
            _GameSaveLoad.Save();
            var scene = Rig.Scene<Scene12>("Scene 12", Scene12Objects);
            Host.Click(scene.popUp[1]);
            Host.Run(0.5f);
            Assert.True(_GameSaveLoad.GameData().isTask7Finished);
            Host.Run(5.5f);
            Assert.Empty(Host.Errors);
            Assert.Equal("Task8,InProgress", _GameSaveLoad.GameData().task);
            GameObject blink = GameObject.Find("Particle_item_PopUp(Clone)");
            Assert.NotNull(blink);
            Assert.Equal(GameObject.Find("DropKey").transform.position.x, blink.transform.position.x);
        }

        /// <summary>
        /// In the demo build, arriving with Task8 moves the list to Task9, unlocks journal picture
        /// 8 and disables menu control. One press then requests "Demo End" and removes the "User
        /// Interface" object.
        /// </summary>
        [Fact]
        public void E13_Scene13_TheButlersDialogEndsTheDemoOnTheNextClick()
        {
            Rig.PlayerIn("Scene 13").task = "Task8,InProgress";
            _GameSaveLoad.Save();
            S.Arrive<Scene13>("Scene 13", Scene13Objects);
            Host.Run(1f);
            Assert.Equal("Task9,InProgress", _GameSaveLoad.GameData().task);
            Assert.True(_GameSaveLoad.GameData().journalPicAvailable[8]);
            Assert.False(Rig.UI.menu.controlIsEnabled);
            Assert.Empty(Host.Levels);

            Host.Press();
            Host.Run(1.5f);
            Assert.Empty(Host.Errors);
            Assert.Equal(new[] { "Demo End" }, Host.Levels);
            Assert.Null(GameObject.Find("User Interface"));
        }

        /// <summary>
        /// After BootBought the same dialog does not end the game. firstTimeScene13 is cleared as
        /// soon as the scene is built, the menu stays enabled and a press requests no level.
        /// </summary>
        [Fact]
        public void E13_Scene13_InTheFullGameTheButlersDialogIsHeardOnce()
        {
            Rig.PlayerIn("Scene 13");
            Host.BootBought();
            Rig.Scene<Scene13>("Scene 13", Scene13Objects);
            Assert.False(_GameSaveLoad.GameData().firstTimeScene13);
            Assert.True(Rig.UI.menu.controlIsEnabled);
            Host.Press();
            Host.Run(1.5f);
            Assert.Empty(Host.Errors);
            Assert.Empty(Host.Levels);
        }

        /// <summary>
        /// The lamp click saves openLampScene14 and gives the bulb with useFor "Light", the Scene
        /// 19 target, and closes the lamp pop-up. Sand dropped on NeedSand in the fireplace pop-up
        /// puts out the fire. After 4 s the firepoker can be taken, with useFor
        /// "HoleWithPocketWatch".
        /// </summary>
        [Fact]
        public void E14_Scene14_TheLampGivesItsBulbAndTheSandPutsOutTheFireOverTheFirepoker()
        {
            var p = Rig.PlayerIn("Scene 14", "item_woodbucketwithsand");
            // "NeedSand" is the useFor E16 gives the bucket of sand, matching the object of that
            // name in the fireplace pop-up.
            Rig.Have(ref p.itemState.woodBucketWithSand, "NeedSand");
            Rig.Items("item_bulb", "item_firepoker");
            var scene = Rig.Scene<Scene14>("Scene 14", s =>
            {
                Rig.Exits(s, "Bottom Location");
                Rig.Array<UIButton>(s, "popUp", 2, i => new[] { "PopUp Lamp", "PopUp FireplaceMansion" }[i]);
                S.Buttons(s.gameObject, "LampOff", "LampOn", "BackgroundOn", "AnimFirepokerOn", "AnimFirepokerOff", "Shadow", "Cover");
                Host.Add<PackedSprite>("AnimFireplace", s.gameObject);
                Rig.PopUp(s, "PopUp Lamp", "Lamp", "bulb", "LampEmpty");
                Host.Add<PackedSprite>("AnimFireplaceMansion", Rig.PopUp(s, "PopUp FireplaceMansion", "BackgroundFireplace", "AnimWoodBucket",
                    "BackgroundOnFireplace", "firepokerWithFire", "firepoker", "CoverFireplace", "NeedSand"));
                // itemToGet is set to the firepoker button alone, so itemToGet[0] is the item the
                // test clicks.
                s.itemToGet = new[] { GameObject.Find("firepoker").GetComponent<UIButton>() };
                s.animBucket.gameObject.Add<Animation>();
            });
            Host.Click(scene.popUp[0]);
            Host.Run(0.5f);
            Host.Click(GameObject.Find("Lamp").GetComponent<UIButton>());
            Host.Run(3f);
            Assert.True(_GameSaveLoad.GameData().openLampScene14);
            Assert.Equal((ItemState.Obtained, "Light"), S.Saved(g => g.bulb));
            Assert.True(scene.popUp[0].IsHidden());

            Host.Click(scene.popUp[1]);
            Host.Run(0.5f);
            S.Drop("item_woodbucketwithsand", GameObject.Find("NeedSand"));
            Assert.Equal(ItemState.Used1, _GameSaveLoad.GameData().itemState.woodBucketWithSand.itemState);
            Host.Run(4f);
            Host.Click(scene.itemToGet[0]);
            Host.Run(1f);
            Assert.Empty(Host.Errors);
            Assert.Equal((ItemState.Obtained, "HoleWithPocketWatch"), S.Saved(g => g.firepoker));
            // The interface's collected list keeps order: the bulb's data comes before the
            // firepoker's.
            Assert.Equal(new[] { "Light", "HoleWithPocketWatch" }, Rig.UI.itemCollected.Select(i => i.data));
            Assert.True(scene.popUp[1].IsHidden());
            Assert.False(UIManager.locked);
        }

        /// <summary>
        /// On a fresh save the storage entry is visible even though Scene15Objects hides it during
        /// setup, so the scene shows it on start; one click enters "HOG Storage" in onHOG mode.
        /// </summary>
        [Fact]
        public void E15_Scene15_TheStorageOpensToItsHOG()
        {
            Rig.PlayerIn("Scene 15");
            var scene = Rig.Scene<Scene15>("Scene 15", Scene15Objects);
            Assert.False(scene.hogStorage.IsHidden());
            Host.Click(scene.hogStorage);
            Host.Run(1f);
            Assert.Empty(Host.Errors);
            Assert.Equal(new[] { "HOG Storage" }, Host.Levels);
            Assert.Equal(GameMode.onHOG, GlobalDefines.Instance.GAME_MODE);
        }

        /// <summary>
        /// Runs twice with a fresh save and scene each time. With the screwdriver found and the
        /// door knob not yet used, the storage is hidden and a click requests nothing. With the
        /// door knob Used1 it is visible again and leads to "HOG Storage".
        /// </summary>
        [Fact]
        public void E15_Scene15_OnceTheScrewdriverIsFoundTheStorageOpensAgainOnlyForTheDuctTapeAfterTheDoorKnob()
        {
            foreach (bool doorKnobIn in new[] { false, true })
            {
                var p = Rig.PlayerIn("Scene 15");
                p.itemState.screwdriver.itemState = ItemState.Obtained;
                if (doorKnobIn) p.itemState.doorKnob.itemState = ItemState.Used1;
                _GameSaveLoad.Save();
                var scene = Rig.Scene<Scene15>("Scene 15", Scene15Objects);
                Assert.Equal(!doorKnobIn, scene.hogStorage.IsHidden());
                Host.Click(scene.hogStorage);
                Host.Run(1f);
                Assert.Empty(Host.Errors);
                // An empty string array is expected when the door knob is not in, so any requested
                // level fails the test.
                Assert.Equal(doorKnobIn ? new[] { "HOG Storage" } : new string[0], Host.Levels);
            }
        }

        /// <summary>
        /// The sack pop-up is popUp[1] and is visible because matches2 is preset Used1. The knife
        /// opens the sack within 4 s and turns into kitchenknife2 targeting "NeedCuttingBoard",
        /// showing SackOpen. The wood bucket on SackOpen becomes the bucket of sand targeting
        /// "NeedSand" after 5 s, with input unlocked.
        /// </summary>
        [Fact]
        public void E16_Scene16_TheKnifeOpensTheSackAndTheWoodBucketTakesItsSand()
        {
            var p = Rig.PlayerIn("Scene 16", "item_kitchenknife", "item_woodbucket");
            p.itemState.matches2.itemState = ItemState.Used1;
            Rig.Have(ref p.itemState.knife, "Sack");
            Rig.Have(ref p.itemState.woodBucket, "SackOpen");
            Rig.Items("item_kitchenknife2", "item_woodbucketwithsand");
            var scene = Rig.Scene<Scene16>("Scene 16", Scene16Objects);
            Assert.False(scene.popUp[1].IsHidden());
            Host.Click(scene.popUp[1]);
            Host.Run(0.5f);
            S.Drop("item_kitchenknife", GameObject.Find("Sack"));
            Host.Run(4f);
            Assert.Equal(ItemState.Used1, _GameSaveLoad.GameData().itemState.knife.itemState);
            Assert.Equal("NeedCuttingBoard", Rig.Item("item_kitchenknife2").data);
            Assert.False(GameObject.Find("SackOpen").GetComponent<UIButton>().IsHidden());

            S.Drop("item_woodbucket", GameObject.Find("SackOpen"));
            Host.Run(5f);
            Assert.Empty(Host.Errors);
            Assert.Equal(ItemState.Used1, _GameSaveLoad.GameData().itemState.woodBucket.itemState);
            Assert.Equal((ItemState.Obtained, "NeedSand"), S.Saved(g => g.woodBucketWithSand));
            Assert.Equal("NeedSand", Rig.Item("item_woodbucketwithsand").data);
            Assert.False(UIManager.locked);
        }

        /// <summary>
        /// The basement's hidden-object entry starts hidden. Matches2 on NeedMatches, then 9 s,
        /// mark it Used1, give matches3 targeting "NeedMatches", close the candle pop-up and make
        /// the sack pop-up available. The basement entry then leads to "HOG Basement".
        /// </summary>
        [Fact]
        public void E16_Scene16_TheCandleLightsTheBasementAndItsHOG()
        {
            var p = Rig.PlayerIn("Scene 16", "item_matches2");
            Rig.Have(ref p.itemState.matches2, "NeedMatches");
            Rig.Items("item_matches3");
            var scene = Rig.Scene<Scene16>("Scene 16", Scene16Objects);
            Assert.True(scene.hogBasement.IsHidden());
            Host.Click(scene.popUp[0]);
            Host.Run(0.5f);
            S.Drop("item_matches2", GameObject.Find("NeedMatches"));
            Host.Run(9f);
            Assert.Equal(ItemState.Used1, _GameSaveLoad.GameData().itemState.matches2.itemState);
            Assert.Equal("NeedMatches", Rig.Item("item_matches3").data);
            Assert.True(scene.popUp[0].IsHidden());
            Assert.False(scene.popUp[1].IsHidden());
            Host.Click(scene.hogBasement);
            Host.Run(1f);
            Assert.Empty(Host.Errors);
            Assert.Equal(new[] { "HOG Basement" }, Host.Levels);
        }

        /// <summary>
        /// Sets up the Scene16 fields and named objects both Scene 16 tests need. The entry button
        /// is renamed and hidden, Animations are added to the matches and bucket fields, five
        /// particle objects named matchesPar1 to matchesPar5 are created, and the candle and sack
        /// pop-ups are built with their children.
        /// </summary>
        static void Scene16Objects(Scene16 s)
        {
            s.hogBasement.name = "HOG Basement";
            s.hogBasement.Hide(true);
            s.matches.gameObject.Add<Animation>();
            s.animWoodBucket.gameObject.Add<Animation>();
            // Range(1, 5) yields 1 to 5, so the array has five objects, matchesPar1 to
            // matchesPar5.
            s.matchesPar = Enumerable.Range(1, 5).Select(i => Host.Object("matchesPar" + i, s.gameObject)).ToArray();
            Rig.Exits(s, "Bottom Location");
            Rig.Array<UIButton>(s, "popUp", 2, i => new[] { "PopUp CandleBasement", "PopUp SackBasement" }[i]);
            S.Buttons(s.gameObject, "BackgroundOff", "AnimSack", "AnimSackOpen", "woodbucket", "item_wallscraper");
            Rig.PopUp(s, "PopUp CandleBasement", "Light", "Matches Item", "Matches Piece Item", "NeedMatches");
            Rig.PopUp(s, "PopUp SackBasement", "AnimWoodBucket", "AnimKnife", "woodbucketwithsand", "Sack", "SackOpen", "wallscraper");
            GameObject.Find("AnimKnife").Add<Animation>();
        }

        /// <summary>
        /// Clicking clickUnusedEvent[1], the girl's photograph, shows its text comment. The carpet
        /// pop-up opens its panel with the carpet visible and closes it again through
        /// closePopUp[0], with no level requested.
        /// </summary>
        [Fact]
        public void E17_Scene17_ThePhotographsAreCommentedAndTheCarpetZooms()
        {
            Rig.PlayerIn("Scene 17");
            var scene = Rig.Scene<Scene17>("Scene 17", s =>
            {
                Rig.Exits(s, "Bottom Location", "Right Location");
                Rig.Array<UIButton>(s, "popUp", 1, i => "PopUp Carpet");
                Rig.Array<UIButton>(s, "closePopUp", 1, i => "Close PopUp");
                Rig.Array<UIButton>(s, "clickUnusedEvent", 3, i => new[] { "2nd_floor_window", "girl_photograph", "man_photograph" }[i]);
                Rig.PopUp(s, "PopUp Carpet", "Carpet");
            });
            Host.Click(scene.clickUnusedEvent[1]);
            Assert.Equal(TextManager.GetText("girl_photograph"), Rig.UI.showStaticComment.textShow.Text);
            Host.Click(scene.popUp[0]);
            Host.Run(0.5f);
            var panel = GameObject.Find("PopUp Carpet Manager/Panel PopUp").GetComponent<UIPanel>();
            Assert.True(panel.shown);
            Assert.False(GameObject.Find("Carpet").GetComponent<UIButton>().IsHidden());
            Host.Click(scene.closePopUp[0]);
            Host.Run(0.5f);
            Assert.Empty(Host.Errors);
            Assert.False(panel.shown);
            Assert.Empty(Host.Levels);
        }

        /// <summary>
        /// The photograph's collider is disabled until the OpenDrawer button is clicked. After 1.5
        /// s it is enabled and the drawer image shown, and taking the photograph saves and collects
        /// it with useFor "NeedPhotograph".
        /// </summary>
        [Fact]
        public void E18_Scene18_TheDrawerOpensOnThePhotograph()
        {
            Rig.PlayerIn("Scene 18");
            Rig.Items("item_photograph");
            var scene = Rig.Scene<Scene18>("Scene 18", s =>
            {
                Rig.Exits(s, "Bottom Location", "Up Location");
                Rig.Array<UIButton>(s, "popUp", 1, i => "PopUp DrawerBedroom");
                Rig.PopUp(s, "PopUp DrawerBedroom", "Drawer", "photograph", "OpenDrawer");
                s.itemToGet = new[] { GameObject.Find("photograph").GetComponent<UIButton>() };
            });
            Host.Click(scene.popUp[0]);
            Host.Run(0.5f);
            UIButton photo = scene.itemToGet[0];
            Assert.False(photo.GetComponent<BoxCollider>().enabled);
            Host.Click(GameObject.Find("OpenDrawer").GetComponent<UIButton>());
            Host.Run(1.5f);
            Assert.True(photo.GetComponent<BoxCollider>().enabled);
            Assert.False(GameObject.Find("Drawer").GetComponent<UIButton>().IsHidden());
            Host.Click(photo);
            Host.Run(1f);
            Assert.Empty(Host.Errors);
            Assert.Equal((ItemState.Obtained, "NeedPhotograph"), S.Saved(g => g.photograph));
            Assert.Equal("NeedPhotograph", Rig.UI.itemCollected.Single().data);
            Assert.True(scene.popUp[0].IsHidden());
        }

        /// <summary>
        /// The bug mini-game object's collider is off until the bulb is dropped on "Light" in the
        /// toilet pop-up. Three seconds later the dark background is hidden, the collider enabled
        /// and the task list "Task12,InProgress". The bugspray on the renamed mgBug then requests
        /// "MiniGame Bug" with NAME_OF_MG "MG Bug".
        /// </summary>
        [Fact]
        public void E19_Scene19_TheBulbLightsTheToiletAndTheBugsprayStartsTheBugMiniGame()
        {
            var p = Rig.PlayerIn("Scene 19", "item_bulb", "item_bugspray");
            Rig.Have(ref p.itemState.bulb, "Light");
            // "MiniGame Bug" is the name Scene19Objects gives mgBug, so the spray's target and the
            // clickable object agree.
            Rig.Have(ref p.itemState.bugspray, "MiniGame Bug");
            var scene = Rig.Scene<Scene19>("Scene 19", Scene19Objects);
            Assert.False(scene.mgBug.GetComponent<BoxCollider>().enabled);
            Host.Click(scene.popUp[0]);
            Host.Run(0.5f);
            S.Drop("item_bulb", GameObject.Find("Light"));
            Assert.Equal(ItemState.Used1, _GameSaveLoad.GameData().itemState.bulb.itemState);
            Host.Run(3f);
            Assert.True(GameObject.Find("BackgroundOff").GetComponent<UIButton>().IsHidden());
            Assert.True(scene.mgBug.GetComponent<BoxCollider>().enabled);
            Assert.Equal("Task12,InProgress", _GameSaveLoad.GameData().task);

            S.Drop("item_bugspray", scene.mgBug.gameObject);
            Host.Run(1f);
            Assert.Empty(Host.Errors);
            Assert.Equal(new[] { "MiniGame Bug" }, Host.Levels);
            Assert.Equal("MG Bug", GlobalDefines.Instance.NAME_OF_MG);
            Assert.Equal(GameMode.onMiniGame, GlobalDefines.Instance.GAME_MODE);
        }

        /// <summary>
        /// Arrives as if returning from a won bug mini game: ENTER_MG and FINISH_MG true and
        /// NAME_OF_MG "MG Bug". After 0.5 s finishMGBug is saved, the spray is Used1, nothing is
        /// collected, Task12 is Done and the insect particles stop emitting. The toilet's
        /// hidden-object entry is shown and leads to "HOG Toilet Mansion".
        /// </summary>
        [Fact]
        public void E19_Scene19_TheBugMiniGameWonFinishesTask12AndOpensTheToiletHOG()
        {
            var p = Rig.PlayerIn("Scene 19", "item_bugspray");
            p.task = "Task12,InProgress";
            p.itemState.bulb.itemState = ItemState.Used1;
            Rig.Have(ref p.itemState.bugspray, "MiniGame Bug");
            GlobalDefines.Instance.ENTER_MG = GlobalDefines.Instance.FINISH_MG = true;
            GlobalDefines.Instance.NAME_OF_MG = "MG Bug";
            var scene = S.Arrive<Scene19>("Scene 19", Scene19Objects);
            Host.Run(0.5f);
            var saved = _GameSaveLoad.GameData();
            Assert.True(saved.finishMGBug);
            Assert.Equal(ItemState.Used1, saved.itemState.bugspray.itemState);
            Assert.Equal("", saved.itemCollected);
            Assert.Equal("Task12,Done", saved.task);
            Assert.False(scene.parInsect.emit);
            Assert.False(scene.hogToiletMansion.IsHidden());
            Host.Click(scene.hogToiletMansion);
            Host.Run(1f);
            Assert.Empty(Host.Errors);
            Assert.Equal(new[] { "HOG Toilet Mansion" }, Host.Levels);
        }

        /// <summary>
        /// Renames mgBug and the hidden-object entry to the names the tests drop on or expect as
        /// levels, hides the entry, and gives the insect particles a MeshRenderer. It then builds
        /// the single exit, the dark background and the lamp pop-up.
        /// </summary>
        static void Scene19Objects(Scene19 s)
        {
            s.mgBug.name = "MiniGame Bug";
            s.hogToiletMansion.name = "HOG Toilet Mansion";
            s.hogToiletMansion.Hide(true);
            s.parInsect.gameObject.Add<MeshRenderer>();
            Rig.Exits(s, "Bottom Location");
            Rig.Array<UIButton>(s, "popUp", 1, i => "PopUp ToiletLamp");
            S.Buttons(s.gameObject, "BackgroundOff");
            Rig.PopUp(s, "PopUp ToiletLamp", "Light", "bulb", "LampOn");
        }

        /// <summary>
        /// The office door is exit 1 ("Up Location") and stays hidden until the door knob is
        /// fitted. The knob on NeedDoorKnob is Used1 at once; after 2.5 s Task16 is Done, the
        /// pop-up is hidden and the door shown, and clicking it requests Scene 21.
        /// </summary>
        [Fact]
        public void E20_Scene20_TheDoorKnobOpensTheOfficeDoorToScene21()
        {
            var p = Rig.PlayerIn("Scene 20", "item_doorknob");
            p.task = "Task16,InProgress";
            Rig.Have(ref p.itemState.doorKnob, "NeedDoorKnob");
            var scene = S.Arrive<Scene20>("Scene 20", s =>
            {
                Rig.Exits(s, "Bottom Location", "Up Location");
                Rig.Array<UIButton>(s, "popUp", 1, i => "PopUp DoorKnobOffice");
                S.Buttons(s.gameObject, "DoorOpen");
                Rig.PopUp(s, "PopUp DoorKnobOffice", "BackgroundOpen", "DoorKnobOffice", "NeedDoorKnob");
            });
            // Index 1 because Rig.Exits is given "Bottom Location" first and "Up Location" second.
            UIButton door = scene.nextLocation[1];
            Assert.True(door.IsHidden());
            Host.Click(scene.popUp[0]);
            Host.Run(0.5f);
            S.Drop("item_doorknob", GameObject.Find("NeedDoorKnob"));
            Assert.Equal(ItemState.Used1, _GameSaveLoad.GameData().itemState.doorKnob.itemState);
            Host.Run(2.5f);
            Assert.Equal("Task16,Done", _GameSaveLoad.GameData().task);
            Assert.True(scene.popUp[0].IsHidden());
            Assert.False(door.IsHidden());
            Host.Click(door);
            Host.Run(1f);
            Assert.Empty(Host.Errors);
            Assert.Equal(new[] { "Scene 21" }, Host.Levels);
        }

        /// <summary>
        /// The storage entry is renamed to its level name and hidden, so any visibility in the
        /// tests comes from the scene itself.
        /// </summary>
        static void Scene15Objects(Scene15 s)
        {
            s.hogStorage.name = "HOG Storage";
            s.hogStorage.Hide(true);
            Rig.Exits(s, "Bottom Location", "Right Location");
        }

        /// <summary>
        /// Scene 13 gets six exits and the two light buttons; the tests only press and check
        /// levels, so no pop-ups are built.
        /// </summary>
        static void Scene13Objects(Scene13 s)
        {
            Rig.Exits(s, "Bottom Location", "Up Location", "Left1 Location", "Left2 Location", "Right1 Location", "Right2 Location");
            S.Buttons(s.gameObject, "LampLight", "Light");
        }

        /// <summary>
        /// Builds the carpet pop-up (index 0) and door-knob pop-up (index 1) with every child
        /// Scene12 looks up. The Animation goes on the last button of the carpet pop-up. DropKey is
        /// moved to (40, -30, 0), so the blink position check compares a non-zero x.
        /// </summary>
        static void Scene12Objects(Scene12 s)
        {
            Rig.Exits(s, "Bottom Location", "Up Location");
            Rig.Array<UIButton>(s, "popUp", 2, i => new[] { "PopUp Carpet", "PopUp DoorKnob" }[i]);
            S.Buttons(s.gameObject, "Door Open", "Carpet Open1", "Carpet Open2", "boot");
            S.Buttons<UIButtonMelvato>(s.gameObject, "Door Anim");
            // The carpet pop-up includes mansion_maindoor_key, which the crowbar test puts into
            // itemToGet.
            Rig.PopUp(s, "PopUp Carpet", "Carpet", "Stone Trace", "Carpet Open", "Stone Discover", "mansion_maindoor_key", "paper", "Crowbar Anim")
                .GetComponentsInChildren<UIButton>().Last().gameObject.Add<Animation>();
            GameObject knob = Rig.PopUp(s, "PopUp DoorKnob", "DropKey");
            S.Buttons<UIButtonMelvato>(knob, "mansion_doorknob", "mansion_key");
            GameObject.Find("DropKey").transform.position = new Vector3(40, -30, 0);
        }

        /// <summary>
        /// The drain pop-up button is hidden at creation, and so is FishPond (index 5 of the
        /// returned array, since Buttons keeps name order). Both are revealed only by the net and
        /// boot steps. The screwdriver and firepoker animations are PackedSprites inside the drain
        /// pop-up, and the firepoker's also gets an Animation.
        /// </summary>
        static void Scene11Objects(Scene11 s)
        {
            Rig.Exits(s, "Bottom Location");
            Rig.Array<UIButton>(s, "popUp", 1, i => "PopUp WaterDrain")[0].Hide(true);
            Rig.Array<UIButton>(s, "animSkeleton", 1);
            S.Buttons(s.gameObject, "Weed", "Weed3", "Water", "Lid", "LidOpen", "FishPond", "Boot1", "Boot2", "Sack_PocketWatch", "Skeleton",
                      "BrokenFishNet", "NailsFishNet", "fishing_net")[5].Hide(true);
            GameObject drain = Rig.PopUp(s, "PopUp WaterDrain", "WaterBG", "baut1", "baut2", "BautCover", "HoleCover", "Hole", "HoleWithPocketWatch", "pocketwatch");
            Host.Add<PackedSprite>("AnimScrewdriver", drain);
            Host.Add<PackedSprite>("AnimFirepoker", drain).gameObject.Add<Animation>();
        }

        /// <summary>
        /// Creates one popUp button per name passed, so popUp[0] is whichever pop-up the calling
        /// test is about; a test that passes none gets an empty popUp array. The background is the
        /// first (only) UIButtonMelvato created for "Background", and itemToGet holds the cauldron
        /// then the mitten.
        /// </summary>
        static void Scene7Objects(Scene7 s, params string[] popUps)
        {
            s.background = S.Buttons<UIButtonMelvato>(s.gameObject, "Background")[0];
            Rig.Exits(s, "Bottom Location", "Left Location");
            Rig.Array<UIButton>(s, "popUp", popUps.Length, i => popUps[i]);
            Rig.Array<UIButton>(s, "itemToGet", 2, i => new[] { "cauldron", "mitten" }[i]);
            S.Buttons(s.gameObject, "Chair_Broken", "Chair_Wood", "chair", "CauldronAdded", "FireOn", "FirewoodAdded",
                      "handkerchief_item", "iodine_item", "bucket_empty_item", "bucket_water_item");
        }

        /// <summary>
        /// Builds the four firewood buttons as itemToGet, named firewood1 to firewood4 from i + 1.
        /// Three pop-ups follow in the order car trunk, under car and tree hole, each with its
        /// particle emitter, plus two exits and the trunk and suitcase objects. Annie2Anim is
        /// element 0 of the returned array and gets the Animation.
        /// </summary>
        static void Scene4Objects(Scene4 s)
        {
            Rig.Array<UIButton>(s, "itemToGet", 4, i => "firewood" + (i + 1));
            Rig.Array<UIButton>(s, "popUp", 3, i => new[] { "PopUp CarTrunk", "PopUp UnderCar", "PopUp TreeHole" }[i]);
            Rig.Array<ParticleEmitter>(s, "popUpParticle", 3);
            Rig.Exits(s, "Up Location", "Right Location");
            S.Buttons(s.gameObject, "Annie2Anim", "trunk_open", "suitcase_close", "suitcase_open", "Gasoline Item", "handkerchief Item")[0].gameObject.Add<Animation>();
            Rig.PopUp(s, "PopUp CarTrunk", "BackgroundClose", "trunk", "gasoline", "Rusted Item", "handkerchief");
            Host.Add<exSprite>("sprite", GameObject.Find("BackgroundClose"));
            // Skips the first two buttons found in the under-car pop-up and gives the rest an
            // Animation.
            foreach (UIButton b in Rig.PopUp(s, "PopUp UnderCar", "Refill Oil", "Weasel", "oilcanfilled", "item_oilcan_empty").GetComponentsInChildren<UIButton>().Skip(2))
                b.gameObject.Add<Animation>();
            Rig.PopUp(s, "PopUp TreeHole", "minigame_rat");
            // animWeaselLeaving already exists on the scene; only its name is set here.
            s.animWeaselLeaving.name = "Anim Weasel Leaving";
        }

        // The scene rig: a player's progress saved before the level starts, the objects a step names, the player's drops.
        static class S
        {
            /// <summary>The level starts in the interface the earlier levels left up, with its objectives shown.</summary>
            public static T Arrive<T>(string level, Action<T> build) where T : SceneBase
            {
                // Sound and the interface are set up and run for half a second before the level
                // exists, so the level finds the interface already present.
                Rig.Sound();
                GlobalDefines.Instance.CREATE_INTERFACE = true;
                Rig.UserInterface();
                Host.Run(0.5f);
                // build runs after the level is created and before any frame of it, so the
                // callback's renames and hidden objects are in place when the scene first updates;
                // two frames then run before the scene is returned.
                T scene = Rig.Level<T>(level);
                build(scene);
                Host.Frames(2);
                return scene;
            }

            /// <summary>
            /// Applies the selector to the current saved itemState and returns the pair (itemState,
            /// useFor), which Assert.Equal compares by value, for example (ItemState.Obtained,
            /// "trunk") for carKey2 after E2.
            /// </summary>
            public static (ItemState, string) Saved(Func<SaveStructure.GameItems.Item, state> item)
            {
                state s = item(_GameSaveLoad.GameData().itemState);
                return (s.itemState, s.useFor);
            }

            /// <summary>The player drags an inventory item onto an object of the scene and drops it.</summary>
            public static void Drop(string item, GameObject target)
            {
                // Rig.Item looks up the inventory control by item name; one frame then passes so
                // handlers run before the caller's immediate assertions.
                Host.Drop(Rig.Item(item), target);
                Host.Frames(1);
            }

            /// <summary>
            /// Shorthand for plain UIButton objects.
            /// </summary>
            public static UIButton[] Buttons(GameObject parent, params string[] names) { return Buttons<UIButton>(parent, names); }

            public static T[] Buttons<T>(GameObject parent, params string[] names) where T : UIButton
            {
                // Creates each named object under parent in the given order and adds a BoxCollider
                // to each, so callers can index the result by name position, such as [5] for
                // FishPond in Scene11Objects.
                return names.Select(n => { var b = Host.Add<T>(n, parent); b.gameObject.Add<BoxCollider>(); return b; }).ToArray();
            }

            /// <summary>The player picks up a control to drag it (EZGUI's Begin to its drag-drop delegate).</summary>
            public static void Begin(AutoSpriteControlBase dragged) { Host.DragEvent(dragged, EZDragDropEvent.Begin); Host.Frames(1); }

            /// <summary>The dragged control leaves the named object it was over (EZGUI's DragExit, the target still set).</summary>
            public static void Leave(AutoSpriteControlBase dragged, string target)
            {
                // The target is set on the control before the DragExit event is sent, because a
                // later find by name would miss it once the event has run.
                dragged.DropTarget = GameObject.Find(target);
                Host.DragEvent(dragged, EZDragDropEvent.DragExit);
                Host.Frames(1);
            }
        }
    }
}
