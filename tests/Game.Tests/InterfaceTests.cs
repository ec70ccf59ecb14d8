/*
 * Drives the game's shared in-game interface through Host and checks both the live widgets and the
 * saved game data. Each test starts a fresh player, either through Host.Start or through a Play
 * builder, then builds a level and advances game time with Host.Run or Host.Frames. Input arrives
 * through Host.Click, Hover, Drop and Press, and requested levels collect in Host.Levels instead
 * of loading. Exceptions the game throws inside the player loop land in Host.Errors rather than
 * failing the test, so most tests finish by asserting that list is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // B1-B15: the in-game interface every level shares (UIController, UserInterface, the text widgets) and the scene
    // machinery of SceneBase, run inside the shared "User Interface" with a location scene as the level.
    public class InterfaceTests
    {
        /// <summary>
        /// Builders that put the player into a known state before a level starts. Car and BugHunt
        /// both save their progress before Rig.Scene builds the level, so the scene starts from
        /// those values.
        /// </summary>
        static class Play
        {
            /// <summary>A player in Scene 3 (the car's back seat) with the tutorials done; progress set before the level starts.</summary>
            public static Scene3 Car(Action<SaveStructure.GameItems> progress = null, Action<Scene3> build = null)
            {
                // firstTimeScene3 is cleared before the test's own progress runs, so a test can
                // still set it back through the progress callback.
                var player = Rig.PlayerIn("Scene 3");
                player.firstTimeScene3 = false;
                if (progress != null) progress(player);
                // The save comes after every edit to the player record, so the scene finds the
                // edited state when it starts.
                _GameSaveLoad.Save();
                return Rig.Scene<Scene3>("Scene 3", s =>
                {
                    // The test's build callback runs after the two exits exist, so it can add to a
                    // scene that already has them.
                    Rig.Exits(s, "Up Location", "Bottom Location");
                    if (build != null) build(s);
                });
            }

            /// <summary>
            /// GameObject.Find returns null when no object has that name, and the GetComponent call
            /// then throws. The interface therefore has to be built before this is called.
            /// </summary>
            public static UIController Controller() { return GameObject.Find("User Interface").GetComponent<UIController>(); }

            /// <summary>The tutorial panel of the interface: BG1-BG16, OK1-OK12 and Skip1-Skip12.</summary>
            public static GameObject Tutorials()
            {
                GameObject panel = Host.Object("Tuto Panel", GameObject.Find("User Interface"));
                panel.Add<UIPanel>();
                // Twelve numbers get BG, OK and Skip buttons, and 13 to 16 get only BG, which
                // makes 12 × 3 + 4 = 40 buttons. Each one has a collider so it can take input, and
                // each starts hidden.
                for (int i = 1; i <= 16; i++)
                    foreach (string n in i <= 12 ? new[] { "BG", "OK", "Skip" } : new[] { "BG" })
                    {
                        UIButton b = Host.Add<UIButton>(n + i, panel);
                        b.gameObject.Add<BoxCollider>();
                        b.Hide(true);
                    }
                return panel;
            }

            /// <summary>The bug mini-game, called from Scene 19.</summary>
            public static Bug BugHunt()
            {
                // The returned save folder is not needed here. Host.Start is only run for its
                // fresh statics and its fresh level hook.
                Host.Start();
                Rig.Player().lastScene = "Scene 19";
                _GameSaveLoad.Save();
                // These globals are set after Host.Start has already reset the game's static
                // fields.
                GlobalDefines.Instance.PREVIOUS_SCENE = "Scene 19"; // as Scene 19 leaves it when it calls the mini-game
                GlobalDefines.Instance.GAME_MODE = GameMode.onMiniGame;
                // The mini-game is given two nextLocation buttons before it starts.
                return Rig.Scene<Bug>("MiniGame Bug", s => Rig.Array<UIButton>(s, "nextLocation", 2));
            }
        }

        [Fact]
        public void B1_Arrival_FadeEndsInputUnlocksAndTheHOGConfirmationShows()
        {
            var scene = Play.Car();
            UIController controller = Play.Controller();
            // The test sets a hidden-object item as if handed over by the previous level. The
            // arrival is expected to confirm it, save it as obtained and clear the global, so it
            // is only confirmed once.
            GlobalDefines.Instance.HOG_ITEM_IN_SCENE = "wrench";
            GlobalDefines.Instance.IS_LOADING = true;
            controller.captureTexture.color = Color.white;
            controller.seqCapture = 200; // what AMasterScript does once the level is built
            // The 1.2 seconds of game time that follow must be enough for seqCapture to count down
            // from 200 to 0, fade the capture texture to alpha 0 and release the lock.
            UIManager.instance.LockInput();

            Host.Run(1.2f);

            Assert.Equal(0, controller.seqCapture);
            Assert.False(UIManager.locked);
            Assert.False(GlobalDefines.Instance.IS_LOADING);
            Assert.Equal(0f, controller.captureTexture.color.a);
            UserInterface ui = Rig.UI;
            Assert.False(ui.confirmationBG.IsHidden());
            Assert.Equal("wrench", ui.itemConfirmation.name);
            Assert.Equal(string.Empty, GlobalDefines.Instance.HOG_ITEM_IN_SCENE);
            Assert.Equal(ItemState.Obtained, _GameSaveLoad.GameData().itemState.wrench.itemState);
            Assert.Equal("item_rag", _GameSaveLoad.GameData().itemState.wrench.useFor);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void B2_Inventory_PickUpGoesToTheBarAndADropReachesTheSceneOrGivesAWrongItemComment()
        {
            var scene = Play.Car(p =>
            {
                // Only the leather seat starts in the bar. The wrench with rag and the cutter are
                // already used, so they are not in the way, and the seat is meant for the broken
                // rear glass.
                Rig.Items("item_rag", "item_leatherseat");
                p.itemState.wrenchRag.itemState = ItemState.Used1;
                p.itemState.cutter.itemState = ItemState.Used2;
                p.itemState.leatherSeat.itemState = ItemState.Obtained;
                p.itemState.leatherSeat.useFor = "brokenRearGlass";
                p.itemCollected = "item_leatherseat";
            }, s => Rig.Array<UIButton>(s, "itemToGet", 1, i => "rag"));
            Host.Run(1f);
            UserInterface ui = Rig.UI;

            // The picked-up rag is added after the seat, both in the bar and in the saved
            // comma-separated list.
            Host.Click(scene.itemToGet[0]);
            Host.Run(2f);
            Assert.Equal(new[] { "item_leatherseat", "item_rag" }, ui.itemCollected.Select(b => b.name));
            Assert.Equal("item_leatherseat,item_rag", _GameSaveLoad.GameData().itemCollected);
            Assert.Equal("item_wrench", ui.itemCollected[1].data);
            Assert.Equal(ItemState.Obtained, _GameSaveLoad.GameData().itemState.rag.itemState);

            // Host.Drop sets DropTarget first and then sends the whole begin, drop and end
            // sequence. One call therefore reaches whichever of those event names the bar listens
            // to. Dropping on the cutter is a wrong match, which shows a WRONG_ITEM_ comment.
            Host.Drop(ui.itemCollected[0], scene.animCutter.gameObject);
            Assert.False(ui.showStaticComment.textShow.hidden);
            Assert.StartsWith("WRONG_ITEM_", ui.showStaticComment.textShow.Text);

            // The right target uses up the seat, takes it out of the saved list and shows the
            // scene's first exit.
            Host.Drop(ui.itemCollected[0], scene.rearGlass.gameObject);
            Host.Run(1f);
            Assert.Equal(ItemState.Used1, _GameSaveLoad.GameData().itemState.leatherSeat.itemState);
            Assert.Equal("item_rag", _GameSaveLoad.GameData().itemCollected);
            Assert.False(scene.nextLocation[0].IsHidden());
            Assert.Empty(Host.Errors);
        }
    
        [Fact]
        public void B2_InventoryPaging_NineItemsPageRightAndBackLeft()
        {
            // Nine items, one more than the bar shows at a time. This makes exactly one page step
            // to the right possible.
            string[] items = { "item_hutkey", "item_pliers", "item_hammer", "item_nails", "item_wood", "item_chair", "item_lantern", "item_matches", "item_rope" };
            var scene = Play.Car(p => { Rig.Items(items); p.itemCollected = string.Join(",", items); });
            UserInterface ui = Rig.UI;
            // The slots are placed before the level runs, at x = -280 + 80·i, so slot 0 is at -280
            // and slot 7 at 280. The check after the right click compares against slot 7's x.
            for (int i = 0; i < ui.slot.Length; i++) ui.slot[i].transform.position = new Vector3(-280 + 80 * i, -330, 0);
            Host.Run(1f);
            // shown lists the names of the visible bar buttons in bar order.
            Func<string[]> shown = () => ui.itemCollected.Where(b => !b.IsHidden()).Select(b => b.name).ToArray();
            Assert.Equal(items.Take(8), shown());
            Assert.True(ui.rightButton.controlIsEnabled);
            Assert.False(ui.leftButton.controlIsEnabled);

            Host.Click(ui.rightButton);
            Host.Run(0.5f);
            // One click on the right button moves the bar by one item, not by a page. Items 1 to 8
            // show, and the ninth item sits on the last slot.
            Assert.Equal(items.Skip(1), shown());
            Assert.Equal(ui.slot[7].transform.position.x, ui.itemCollected[8].transform.position.x);
            Assert.False(ui.rightButton.controlIsEnabled);
            Assert.True(ui.leftButton.controlIsEnabled);

            Host.Click(ui.leftButton);
            Host.Run(0.5f);
            Assert.Equal(items.Take(8), shown());
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void B3_Merge_RagAndWrenchGiveTheWrenchWithRag()
        {
            var scene = Play.Car(p =>
            {
                Rig.Items("item_rag", "item_wrench", "item_wrench_rag_result");
                // Tutorial 14 (index 13) is left pending, so the merge is expected to mark it
                // done. Play.Tutorials supplies its panel.
                p.tutoDone[13] = false;
                p.itemState.rag.itemState = ItemState.Obtained;
                p.itemState.rag.useFor = "item_wrench";
                p.itemState.wrench.itemState = ItemState.Obtained;
                p.itemState.wrench.useFor = "item_rag";
                p.itemCollected = "item_rag,item_wrench";
            });
            Play.Tutorials();
            Host.Run(1f);
            UserInterface ui = Rig.UI;

            // Both clicks use index 0. Because the bar is empty after the second click, both items
            // have left the bar for the merge panel.
            Host.Click(ui.itemCollected[0]);
            Host.Run(0.5f);
            Assert.False(ui.mergeItem.background.IsHidden());
            Assert.False(ui.mergeItem.leftSideItem.IsHidden());
            Host.Click(ui.itemCollected[0]);
            Host.Run(0.5f);
            Assert.Empty(ui.itemCollected);
            Host.Click(ui.mergeItem.sfbtn_merge);
            // Four seconds cover the merge. Afterwards the result is the only item in the bar and
            // the save, its data is "Rear Glass", the merge panel is hidden and input is unlocked.
            Host.Run(4f);

            Assert.Equal(new[] { "item_wrench_rag_result" }, ui.itemCollected.Select(b => b.name));
            Assert.Equal("item_wrench_rag_result", _GameSaveLoad.GameData().itemCollected);
            Assert.Equal(ItemState.Obtained, _GameSaveLoad.GameData().itemState.wrenchRag.itemState);
            Assert.Equal("Rear Glass", ui.itemCollected[0].data);
            Assert.True(_GameSaveLoad.GameData().tutoDone[13]);
            Assert.True(ui.mergeItem.background.IsHidden());
            Assert.False(UIManager.locked);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void B8_Tutorials_OkLeadsOnAndSkipEndsThemAll()
        {
            // A fresh 14-entry array starts with every tutorial not done.
            var scene = Play.Car(p => p.tutoDone = new bool[14]);
            GameObject panel = Play.Tutorials();
            Host.Run(1f);

            // Tutorial "3" is stored at index 2, because the numbers start at 1 and the array
            // starts at 0.
            scene.CallTutorial("3");
            Assert.True(_GameSaveLoad.GameData().tutoDone[2]);
            Assert.False(GameObject.Find("BG3").GetComponent<UIButton>().IsHidden());
            // OK3 closes tutorial 3 and is expected to open tutorial 8 next.
            Host.Click(GameObject.Find("OK3").GetComponent<UIButton>());
            Host.Run(0.5f);
            Assert.True(GameObject.Find("BG3").GetComponent<UIButton>().IsHidden());
            Assert.False(GameObject.Find("BG8").GetComponent<UIButton>().IsHidden());

            // Skip closes the current tutorial, dismisses the panel and marks all 14 tutorials
            // done.
            Host.Click(GameObject.Find("Skip8").GetComponent<UIButton>());
            Host.Run(0.5f);
            Assert.True(GameObject.Find("BG8").GetComponent<UIButton>().IsHidden());
            Assert.False(panel.GetComponent<UIPanel>().shown);
            _GameSaveLoad.CreateGameData();
            Assert.All(_GameSaveLoad.GameData().tutoDone, Assert.True);
            Assert.Empty(Host.Errors);
        }
    
        [Fact]
        public void B4_Objectives_BannersAndTheSavedTaskList()
        {
            // The saved task list is pairs of task name and state, separated by commas. The
            // interface shows each name in upper case.
            var scene = Play.Car(p => p.task = "Task1,InProgress,Task2,InProgress,Task3,InProgress");
            Host.Run(1f);
            UserInterface ui = Rig.UI;
            Assert.Equal(new[] { "TASK1", "TASK2", "TASK3" }, ui.task.Select(t => t.Text));

            // Finishing Task3 with Task4 as its follow-up shows the banner on taskToShow[1]. Half
            // a second later Task4 replaces Task3 in the same place on screen and in the saved
            // list.
            ui.MarkObjectiveFinished("Task3", "Task4");
            Assert.False(ui.taskToShow[1].IsHidden());
            Assert.Equal("Objective complete: TASK3", ui.taskToShow[1].spriteText.Text);
            Host.Run(0.5f);
            Assert.Equal("TASK4", ui.task[2].Text);
            Assert.Equal("Task1,InProgress,Task2,InProgress,Task4,InProgress", _GameSaveLoad.GameData().task);

            ui.MarkObjectiveFinished("Task1"); // while the banners still show: it waits its turn
            Host.Run(20f);
            // After 20 seconds the queued Task1 has also been shown and saved as Done, and the
            // queue in showObjective is empty.
            Assert.Equal("Task1,Done,Task2,InProgress,Task4,InProgress", _GameSaveLoad.GameData().task);
            Assert.Equal(ui.colorHOGTextDone, ui.task[0].color);
            Assert.Equal(string.Empty, ui.showObjective);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void B5_Journal_OpensOnTheSavedPagePagesOnAndBackSavesThePage()
        {
            Journal journal = null;
            // Pictures 0 to 5 are open before the start, and UpdateJournal(6) opens a seventh.
            var scene = Play.Car(p => { for (int i = 0; i < 6; i++) p.journalPicAvailable[i] = true; });
            // The journal is a separate level. The hook records nothing itself, since Host's
            // loader already adds the name to Levels; it only builds the journal's objects when
            // "Journal" is requested.
            Host.BuildLevel = level =>
            {
                if (level != "Journal") return;
                GameObject panel = Host.Object("Journal Panel", Host.Object("Journal"));
                journal = Rig.Wire(Host.Add<Journal>("Journal Controller", panel), 0);
                Rig.Array<exSprite>(journal, "info", 4);
            };
            Host.Run(1f);
            UserInterface ui = Rig.UI;

            ui.UpdateJournal(6);
            Assert.True(_GameSaveLoad.GameData().journalPicAvailable[6]);
            Host.Click(ui.journal);
            Host.Run(1f);
            Assert.Equal(new[] { "Journal" }, Host.Levels);
            Assert.Equal("1", journal.pageToShow.Text);
            Assert.True(journal.leftButton.IsHidden());
            Host.Click(journal.rightButton);
            Host.Run(1f);
            Assert.Equal("2", journal.pageToShow.Text);
            Assert.True(journal.rightButton.IsHidden());
            // With seven pictures, indices 0 to 6, the second page lights three of its four info
            // sprites. The right button is hidden because there is no third page.
            Assert.Equal(new[] { true, true, true, false }, journal.info.Select(i => i.renderer.enabled));

            Host.Click(journal.back);
            Host.Run(1f);
            // Unity's Object converts to false once it has been destroyed. Going back therefore
            // removes the journal controller, releases input and saves page 2.
            Assert.False(journal);
            Assert.False(UIManager.locked);
            _GameSaveLoad.CreateGameData();
            Assert.Equal(2, _GameSaveLoad.GameData().pageJournal);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void B6_Hints_TheHintButtonPointsAtTheNextStepAndATakenStepIsDoneForGood()
        {
            // Five hint steps from Scenes 1 and 2 are already done, one of them twice. The next
            // step is meant to be the rag placed at (120, -40).
            var scene = Play.Car(p => p.hintDone.AddRange(new[] { "Scene 2,carkey,PopUp CarKey", "Scene 2,HOG Dashboard,", "Scene 2,HOG Dashboard,",
                "Scene 2,HOG Dashboard Rect,", "Scene 1,Seatbelt,PopUp Seatbelt" }), s =>
            {
                Rig.Items("item_rag");
                Rig.Array<UIButton>(s, "itemToGet", 1, i => "rag")[0].transform.position = new Vector3(120, -40, 0);
            });
            Host.Run(1f);
            UserInterface ui = Rig.UI;
            Assert.True(ui.hint.GetComponent<BoxCollider>().enabled);

            Host.Click(ui.hint);
            // The hint starts its particles emitting at once. After three seconds they have
            // reached the rag's x and y, stopped emitting, and the hint button's collider is back
            // on.
            Assert.True(ui.parHintMove[0].emit);
            Host.Run(3f);
            Assert.Equal(new[] { 120f, -40f }, new[] { ui.parHintParent.transform.position.x, ui.parHintParent.transform.position.y });
            Assert.False(ui.parHintMove[0].emit);
            Assert.True(ui.hint.GetComponent<BoxCollider>().enabled); // recharged

            // Picking up the rag is a hint step taken. It is saved in hintDone, and the head of
            // HintSystem.itemList moves on to the leather seat.
            Host.Click(scene.itemToGet[0]);
            Host.Run(2f);
            Assert.Equal("Scene 3,leatherseat,", HintSystem.itemList[0]);
            _GameSaveLoad.CreateGameData();
            Assert.Contains("Scene 3,rag,", _GameSaveLoad.GameData().hintDone);
            // anniePathInForest holds two digits, each 0 or 1. Its first digit decides whether the
            // hint list leads to Scene 57 or Scene 54.
            string path = _GameSaveLoad.GameData().anniePathInForest;
            Assert.Matches("^[01],[01]$", path);
            Assert.Contains(path[0] == '0' ? "Scene 57,Up Location," : "Scene 54,Up Location,", HintSystem.itemList);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void B6_HintPath_PointsTheWayToAnotherSceneAndToAMiniGame()
        {
            Host.Start();
            // Each entry gives the scene the player is in, the place the hint points at, and the
            // particle expected for that way. Both Scene 31 and Scene 32 point at the same
            // mini-game.
            foreach (var way in new[] { new[] { "Scene 3", "Scene 2", "Particle_hint_bawah" }, new[] { "Scene 3", "Scene 4", "Particle_hint_tengah" },
                                         new[] { "Scene 31", "MiniGame Soup", "Particle_hint_tengah" }, new[] { "Scene 50", "MiniGame Gembok", "Particle_hint_tengah" },
                                         new[] { "Scene 32", "MiniGame Soup", "Particle_hint_tengah" } })
            {
                GlobalDefines.Instance.PREVIOUS_SCENE = way[0];
                HintSystem.ShowPath(way[1]);
                // Unity names an instantiated object after its prefab with "(Clone)" added. The
                // clone is destroyed at once, so the next entry that expects the same particle
                // cannot find an old one.
                GameObject particle = GameObject.Find(way[2] + "(Clone)");
                Assert.True(particle != null, string.Join(" -> ", way));
                UnityEngine.Object.DestroyImmediate(particle);
            }
        }

        [Fact]
        public void B7_Texts_CommentStaticCommentTextBoxAndLabelShowTheirTextThenGo()
        {
            var scene = Play.Car(p => { Rig.Items("item_hutkey"); p.itemCollected = "item_hutkey"; });
            Host.Run(1f);
            UserInterface ui = Rig.UI;

            // Clicking an item in the bar shows its label, which stays up together with the three
            // text widgets started next.
            Host.Click(ui.itemCollected[0]);
            ui.showComment.ShowComment("objective_new");
            ui.showStaticComment.ShowStaticComment("objective_complete", false, true);
            ui.showText.ShowTextBox("jessica");
            Assert.Equal("New objective: ", ui.showComment.textShow.Text);
            Assert.False(ui.showComment.textShow.hidden);
            Assert.Equal("Objective complete: ", ui.showStaticComment.textShow.Text);
            Assert.Equal("ITEM_HUTKEY", ui.showLabelItem.label.Text);
            Assert.False(ui.showLabelItem.label.hidden);
            // The text box only shows its text after half a second, while the comment and the
            // static comment show theirs at once.
            Host.Run(0.5f);
            Assert.Equal("Jessica", ui.showText.textShow.Text);
            Assert.False(ui.showText.textShow.hidden);

            Host.Press(); // a click skips the static comment
            Host.Run(0.5f);
            // The press also hides the item label. The plain comment is not skipped: it stays
            // until about 2.5 s and the text box until about 5.5 s.
            Assert.True(ui.showLabelItem.label.hidden);
            Assert.True(ui.showStaticComment.textShow.hidden);
            Assert.False(ui.showComment.textShow.hidden);
            Host.Run(2f);
            Assert.True(ui.showComment.textShow.hidden);
            Host.Run(3f);
            Assert.True(ui.showText.textShow.hidden);
            Assert.Empty(Host.Errors);
        }
    
        [Fact]
        public void B9_PopUpsExitsAndHover_BlinkHoverPopUpThenAnExitWithTheFifteenthChangeAd()
        {
            var scene = Play.Car(p =>
            {
                p.hintDone.AddRange(new[] { "Scene 2,carkey,PopUp CarKey", "Scene 2,HOG Dashboard,", "Scene 2,HOG Dashboard,",
                    "Scene 2,HOG Dashboard Rect,", "Scene 1,Seatbelt,PopUp Seatbelt" });
                p.itemState.leatherSeat.itemState = ItemState.Used1;
            }, s =>
            {
                Rig.Array<UIButton>(s, "itemToGet", 1, i => "rag")[0].transform.position = new Vector3(120, -40, 0);
                Rig.Array<UIButton>(s, "popUp", 1, i => "PopUp Trunk");
                Rig.Array<UIButton>(s, "closePopUp", 1, i => "Close PopUp");
                GameObject manager = Host.Object("PopUp Trunk Manager", s.gameObject);
                manager.Add<UIPanelManager>();
                GameObject panel = Host.Object("PopUp Trunk Panel", manager);
                panel.Add<UIPanel>().Dismiss();
                Host.Add<UIButton>("Trunk", panel).Hide(true);
            });
            // Set after the level is built. The exit taken below is then the fifteenth scene
            // change, which is expected to show one interstitial and reset the counter to 0.
            GlobalDefines.Instance.SCENE_CHANGE_COUNT = 14;
            Host.Run(6f);
            UserInterface ui = Rig.UI;
            GameObject blink = GameObject.Find("Particle_item_PopUp(Clone)"); // casual mode: the next step blinks
            Assert.True(blink != null);
            // The blink particle sits on the rag's x and y at z = 100.
            Assert.Equal(new[] { 120f, -40f, 100f }, new[] { blink.transform.position.x, blink.transform.position.y, blink.transform.position.z });

            // Hovering over an exit sets the cursor to "up" and shows the exit's text, with no
            // click needed.
            Host.Hover(scene.nextLocation[0]);
            Host.Run(0.5f);
            Assert.Equal(CursorStatus.up, GlobalDefines.Instance.CURSOR_STATUS);
            Assert.Equal("COLLISION", ui.showText.textShow.Text);

            // Opening a pop-up blurs the main camera and shows the pop-up's panel and its Trunk
            // button. Closing it undoes all three.
            Host.Click(scene.popUp[0]);
            Host.Run(0.5f);
            Assert.True(ui.mainCam.GetComponent<BlurEffect>().enabled);
            Assert.True(GameObject.Find("PopUp Trunk Panel").GetComponent<UIPanel>().shown);
            Assert.False(GameObject.Find("Trunk").GetComponent<UIButton>().IsHidden());
            Host.Click(scene.closePopUp[0]);
            Host.Run(0.5f);
            Assert.False(ui.mainCam.GetComponent<BlurEffect>().enabled);
            Assert.False(GameObject.Find("PopUp Trunk Panel").GetComponent<UIPanel>().shown);
            Assert.True(GameObject.Find("Trunk").GetComponent<UIButton>().IsHidden());

            Host.Click(scene.nextLocation[0]);
            Host.Run(1f);
            Assert.Equal(new[] { "Scene 4" }, Host.Levels);
            Assert.Equal(1, MelvatoAds.interstitialShows);
            Assert.Equal(0, GlobalDefines.Instance.SCENE_CHANGE_COUNT);
            Assert.Equal(150, Play.Controller().seqCapture); // input stays locked until the next level has faded in (B1)
            Assert.True(UIManager.locked);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void B9_DemoCap_TheEndOfTheButlerDialogInTheDemoLeadsToDemoEnd()
        {
            Host.Start();
            // All 14 tutorials are done, so none of them can stop the Scene 13 dialog.
            Rig.Player().tutoDone = Enumerable.Repeat(true, 14).ToArray();
            _GameSaveLoad.Save();
            var scene = Rig.Scene<Scene13>("Scene 13", s =>
            {
                Host.Add<UIButton>("LampLight", s.gameObject);
                Host.Add<UIButton>("Light", s.gameObject);
            });
            Host.Run(1f);
            // While the butler dialog runs, the menu button is disabled and journal picture 8 has
            // already been opened.
            Assert.False(Rig.UI.menu.controlIsEnabled);
            Assert.True(_GameSaveLoad.GameData().journalPicAvailable[8]);

            // One press ends the dialog. The game then asks for "Demo End" and the shared
            // interface object is gone.
            Host.Press();
            Host.Run(1.5f);
            Assert.Equal(new[] { "Demo End" }, Host.Levels);
            Assert.True(GameObject.Find("User Interface") == null);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void B11_MiniGameFrame_HelpSkipBarAndSkipReturnToTheCallingSceneWithTheGameFinished()
        {
            Play.BugHunt();
            UserInterface ui = Rig.UI;
            // At the start the back button shows and skip is disabled. The help text appears after
            // half a second, and a press hides it and unlocks input.
            Assert.False(ui.back.IsHidden());
            Assert.False(ui.skip.controlIsEnabled);
            Host.Run(0.5f);
            Assert.False(ui.helpHint.hidden);
            Assert.Equal("HELP_MG_BUG", ui.helpHint.Text);
            Host.Press();
            Host.Run(0.5f);
            Assert.True(ui.helpHint.hidden);
            Assert.False(UIManager.locked);

            // Fifty seconds fill the skip bar to 1 or more and start the skip particles. Skipping
            // returns to Scene 19, the PREVIOUS_SCENE set in BugHunt, with the mini-game finished.
            Host.Run(50f);
            Assert.True(ui.skipBar.Value >= 1f);
            Assert.True(ui.parSkip[0].emit);
            Host.Click(ui.skip);
            Host.Run(4f);
            Assert.Equal(new[] { "Scene 19" }, Host.Levels);
            Assert.True(GlobalDefines.Instance.FINISH_MG);
            Assert.Empty(Host.Errors);
        }
    
        [Fact]
        public void B11_MiniGameHintAndBack_TheHintShowsTheSolutionAndBackLeavesUnfinished()
        {
            Play.BugHunt();
            UserInterface ui = Rig.UI;
            Host.Run(0.5f);
            Host.Press(); // past the help
            Host.Run(0.5f);

            // The hint shows the solution text together with a clone of the hint prefab. One press
            // removes both.
            Host.Click(ui.hint);
            Host.Run(0.5f);
            Assert.Equal("MINIGAME_BUG_HINT", ui.helpHint2.Text);
            Assert.False(ui.helpHint2.hidden);
            Assert.True(GameObject.Find("Help_MG_Bug_Hint(Clone)") != null);
            Host.Press();
            Host.Run(0.5f);
            Assert.True(ui.helpHint2.hidden);
            Assert.True(GameObject.Find("Help_MG_Bug_Hint(Clone)") == null);

            // Back also returns to Scene 19 but leaves FINISH_MG false, and GAME_MODE is no longer
            // the onMiniGame that BugHunt set.
            Host.Click(ui.back);
            Host.Run(1f);
            Assert.Equal(new[] { "Scene 19" }, Host.Levels);
            Assert.False(GlobalDefines.Instance.FINISH_MG);
            Assert.Equal(GameMode.onGame2, GlobalDefines.Instance.GAME_MODE);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void B12_AnimCodes_StepEachFrameLoopOrStopAndCallTheirDelegates()
        {
            Host.Start();
            UIButtonMelvato book = Host.Add<UIButtonMelvato>("Book");
            book.gameObject.Add<BoxCollider>();
            // Anim codes count frames from 1, so "open" with 1,2,3 is expected to show frame
            // indices 0, 1 and 2.
            book.AnimasiAnimCode.Add(new AnimCodeCls { name = "open", animCode = "1,2,3", animCodeExecute = new List<int> { 1, 2, 3 }, delay = 0.05f });
            book.AnimasiAnimCode.Add(new AnimCodeCls { name = "flutter", animCode = "2,1", animCodeExecute = new List<int> { 2, 1 }, delay = 0.05f, loop = true });
            int completed = 0, pageTurns = 0, clicked = 0;
            // The complete delegate adds its data, 1, on each completion. It counts completions,
            // including the one StopAnim causes at the end.
            book.SetAnimCompleteDelegateMelvato((b, data) => completed += data, 1);
            book.addFrameEventListener(2, o => pageTurns++);
            book.SetValueChangedDelegateMelvato((b, data) => clicked = data, 3);
            SuperAnim candle = Host.Add<SuperAnim>("Candle");
            var flame = new exSpriteAnimClip { name = "flame" };
            // The flame clip has four frames, 0 to 3, so "burn" with codes 2,3,4 ends on index 3.
            flame.frameInfos.AddRange(Enumerable.Range(0, 4).Select(i => new exSpriteAnimClip.FrameInfo()));
            candle.GetComponent<exSpriteAnimation>().animations.Add(flame);
            candle.AnimasiAnimCode.Add(new SuperAnimCode { Name = "burn", AnimCodeList = new List<int> { 2, 3, 4 }, DelayAnimCode = 0.05f });
            int burnt = 0;
            candle.SetAnimCompleteDelegateObjMelvato((o, data) => burnt = data, 5);
            Host.Frames(1);

            Host.Click(book); // the pixel under the pointer is opaque
            Assert.Equal(3, clicked);
            book.playAnimCode("open");
            candle.PlayAnimCode("burn");
            var frames = new List<int>();
            // Five frames are sampled against a 0.05 s delay per step, so a frame can repeat;
            // Distinct keeps only the order of the frames.
            for (int i = 0; i < 5; i++) { Host.Frames(1); frames.Add(book.GetCurrentFrame()); }
            Assert.Equal(new[] { 0, 1, 2 }, frames.Distinct());
            Assert.Equal(1, completed);
            Assert.Equal(1, pageTurns);
            Assert.Equal(5, burnt);
            Assert.Equal(3, candle.GetComponent<exSpriteAnimation>().frame);

            // "flutter" loops, so nine frames add no completion and the book is still animating.
            // Only StopAnim completes it, which raises completed to 2.
            book.playAnimCode("flutter");
            Host.Frames(9);
            Assert.Equal(1, completed);
            Assert.True(book.animating);
            book.StopAnim();
            Assert.Equal(2, completed);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void B13_EyesOpening_VignetteAndBlurEaseToTheirEndThenInputUnlocks()
        {
            Host.Start();
            GameObject cam = Host.Object("Main Camera");
            Vignetting vignette = cam.Add<Vignetting>();
            BlurEffect blur = cam.Add<BlurEffect>();
            Camera_Effect eyes = cam.Add<Camera_Effect>();
            // jessicaCloseEyeTime = 1 appears to make the eyes close once more after the first
            // opening. The check on vignette values 50 and 120 below relies on that sequence.
            eyes.jessicaCloseEyeTime = 1;
            Host.Frames(2);
            Assert.True(UIManager.locked);
            var vignettes = new List<float>();
            float blurred = 0f;
            // Host.RunUntil calls the condition before each frame and once after the last. The
            // samples therefore begin with the values before the first frame, and the run stops at
            // most at 30 seconds of game time.
            Assert.True(Host.RunUntil(() =>
            {
                vignettes.Add(vignette.intensity);
                blurred = Math.Max(blurred, blur.blurSpread);
                return eyes.stateCamera == StateCamera.None;
            }, 30f));
            Assert.Contains(50f, vignettes);
            Assert.True(vignettes.IndexOf(50f) < vignettes.LastIndexOf(120f)); // the eyes open, close once more, then open
            // The largest blur spread seen must be 0.6 to three decimal places. At the end the
            // blur is disabled, the vignette is at 0 and input is unlocked.
            Assert.Equal(0.6f, blurred, 3);
            Assert.Equal(0f, vignette.intensity);
            Assert.False(blur.enabled);
            Assert.False(UIManager.locked);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void B14_Swipe_PastTheThresholdMovesThePanelsOnOrBack()
        {
            Host.Start();
            UIPanelManager manager = Host.Add<UIPanelManager>("Pages");
            UIInteractivePanel first = Host.Add<UIInteractivePanel>("Page 1", manager.gameObject);
            SwipeDetection swipe = first.gameObject.Add<SwipeDetection>();
            // dx below is how far the pointer moved left of its origin, since devicePos.x = 300 -
            // dx. Against a threshold of 50, 30 stays on the page and 80 swipes.
            swipe.swipeThreshold = 50f;
            UIPanel second = Host.Add<UIPanel>("Page 2", manager.gameObject);
            manager.CurrentPanel = first;
            Action<float, POINTER_INFO.INPUT_EVENT> drag = (dx, evt) =>
            {
                // Only DRAG events count as active. The RELEASE event ends the swipe, so a later
                // drag can move again.
                var ptr = new POINTER_INFO { evt = evt, active = evt == POINTER_INFO.INPUT_EVENT.DRAG, origPos = new Vector3(300, 200, 0), devicePos = new Vector3(300 - dx, 200, 0) };
                first.OnInput(ref ptr);
            };

            drag(30f, POINTER_INFO.INPUT_EVENT.DRAG);
            Assert.Same(first, manager.CurrentPanel);
            drag(80f, POINTER_INFO.INPUT_EVENT.DRAG);
            // 120 continues the same drag as 80, so the panel that moved at 80 does not move a
            // second time.
            drag(120f, POINTER_INFO.INPUT_EVENT.DRAG); // one swipe moves one page
            Assert.Same(second, manager.CurrentPanel);
            drag(0f, POINTER_INFO.INPUT_EVENT.RELEASE);
            Host.Run(0.5f);
            // After the release and half a second, -80 is a move of 80 to the right, which goes
            // back to the first page.
            drag(-80f, POINTER_INFO.INPUT_EVENT.DRAG);
            Assert.Same(first, manager.CurrentPanel);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void B15_DropDownList_MouseDownOpensMouseUpChoosesTheRowClosesAndCallsBack()
        {
            Host.Start();
            bool shown = false;
            int entry = 1, calls = 0;
            // The list's button covers x 10 to 110 and y 10 to 30. The entry starts at 1, "DE".
            var area = new Rect(10, 10, 100, 20);
            object[] languages = { "EN", "DE", "FR" };
            Func<EventType, Vector2, bool> list = (type, at) =>
            {
                // Popup.List reads the event from Event.current, so each call first puts in a
                // fresh event with the given type and mouse position.
                Event.current = new Event { type = type, mousePosition = at };
                return Popup.List(area, ref shown, ref entry, new GUIContent(), languages, "list", () => calls++);
            };

            // A mouse-down outside the button does nothing. A mouse-down inside opens the list but
            // still returns false, because only the mouse-up that chooses a row returns true.
            Assert.False(list(EventType.mouseDown, new Vector2(200, 200)));
            Assert.False(shown);
            Assert.False(list(EventType.mouseDown, new Vector2(20, 15)));
            Assert.True(shown);
            Assert.True(list(EventType.mouseUp, new Vector2(20, 55))); // released on the third row
            Assert.False(shown);
            Assert.Equal(1, calls);
            // The release at y = 55 chooses entry 2, "FR", closes the list and calls the callback
            // exactly once.
            Assert.Equal(2, entry);
        }
    }
}
