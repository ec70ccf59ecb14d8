/*
 * Drives the hidden-object scenes through clicks, drags and restarts, and checks the save record
 * they leave in hogState[6] and itemState. Each test builds its scene with H: Player or
 * StageOneDone writes the save first, then Storage or Vegetables builds the level. Host.Run moves
 * game time on so that the scene's clicks, animations and level requests take effect before the
 * asserts. Restart reloads the records through CreateGameData, so the second half of a test sees
 * only what was saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // C1-C2: the hidden-object scenes, each started on its level root inside the "User Interface".
    public class HogTests
    {
        [Fact]
        public void C1_HOG_TheFoundListEndsTheStageAndTheScrewdriverGoesBackToScene15()
        {
            H.Player();
            H.Storage();
            Host.Run(1.5f);
            // Index 6 is Storage's whichHOG, set in H.Storage.
            var state = _GameSaveLoad.GameData().hogState[6];
            // listItem[0] is stage 0's list as comma-joined names, and a fresh scene's
            // remaining[0] starts equal to it.
            string[] list = state.listItem[0].Split(',');
            Assert.Equal(5, list.Length);
            Assert.Equal(state.listItem[0], state.remaining[0]);
            // Both sides are sorted because the test doesn't fix which slot holds which name.
            Assert.Equal(list.OrderBy(n => n), Rig.UI.hogTextSlot.Take(5).Select(t => t.name).OrderBy(n => n));

            // Opening the drawer with the knob shows the ring, which every list holds, so every
            // listed name can then be clicked.
            H.Drag(H.Item("knob"), H.Item("drawer").gameObject);
            Host.Run(1f);
            // "3 shells" is a multiple: it is found by clicking its three pieces, while any other
            // name is one object.
            foreach (string name in list)
                foreach (string piece in name == "3 shells" ? new[] { "shells2", "shells", "shell" } : new[] { name })
                {
                    Host.Click(H.Item(piece));
                    Host.Run(0.5f);
                }
            // Set before the last find so the level that the finished HOG asks for is built as
            // Scene 15.
            Host.BuildLevel = level => H.Scene15(level);
            Assert.True(Host.RunUntil(() => Host.Levels.Count > 0, 5f));
            // The stage-0 objectToGet is the screwdriver, and it is what Scene 15 receives.
            Assert.Equal("screwdriver", GlobalDefines.Instance.HOG_ITEM_IN_SCENE);
            state = _GameSaveLoad.GameData().hogState[6];
            // All five have been found, so the stage moves on and nothing remains in stage 0.
            Assert.Equal(1, state.stage);
            Assert.Equal(string.Empty, state.remaining[0]);

            Host.Run(2f); // Scene 15 shows what the HOG found
            Assert.Empty(Host.Errors);
            Assert.Equal(new[] { "Scene 15" }, Host.Levels);
            // Scene 15 confirms the screwdriver, marks it Obtained and adds item_screwdriver to
            // itemCollected.
            Assert.Equal("screwdriver", Rig.UI.itemConfirmation.name);
            Assert.Equal(ItemState.Obtained, _GameSaveLoad.GameData().itemState.screwdriver.itemState);
            Assert.Contains("item_screwdriver", _GameSaveLoad.GameData().itemCollected);
        }

        [Fact]
        public void C1_HOG_EveryRandomListHoldsTheItemToGetThePuzzleFindAndTheMultiple()
        {
            // For each of twelve seeds, the list already saved when Storage returns holds five
            // distinct names, including the object to get, the puzzle's find and the multiple.
            for (int seed = 0; seed < 12; seed++)
            {
                H.Player();
                UnityEngine.Random.source = new System.Random(seed);
                H.Storage();
                string[] list = _GameSaveLoad.GameData().hogState[6].listItem[0].Split(',');
                Assert.Equal(5, list.Distinct().Count());
                Assert.Contains("screwdriver", list);
                Assert.Contains("ring", list);
                Assert.Contains("3 shells", list);
            }
            // An unseeded generator is put back so that later tests don't run on seed 11.
            UnityEngine.Random.source = new System.Random();
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void C1_HOG_AWrongClickFindsNothingAndTheSavedListSurvivesARestart()
        {
            H.Player();
            H.Storage();
            Host.Run(1.5f);
            string listed = _GameSaveLoad.GameData().hogState[6].listItem[0];
            // The list holds five names, and three are screwdriver, ring and 3 shells, so at most
            // two of the nine plain objects are listed and at least seven are not.
            string found = H.Plain.First(n => Module.CheckItem(n, listed) != -1);
            string other = H.Plain.First(n => Module.CheckItem(n, listed) == -1);

            // A click on an unlisted object changes no save data and leaves the object active.
            Host.Click(H.Item(other));
            Host.Run(1f);
            Assert.Equal(listed, _GameSaveLoad.GameData().hogState[6].remaining[0]);
            Assert.True(H.Item(other).gameObject.activeSelf);
            Host.Click(H.Item(found));
            Host.Run(1f);
            // The expected remaining list is listed with found cut out.
            string remaining = Module.CutText(listed, found);
            Assert.Equal(remaining, _GameSaveLoad.GameData().hogState[6].remaining[0]);
            Assert.False(H.Item(found).gameObject.activeSelf);

            // After the restart the list is not chosen again: the saved listItem and remaining
            // come back, the found object stays hidden and its slot takes the done colour.
            H.Restart();
            H.Storage();
            Host.Run(1.5f);
            Assert.Empty(Host.Errors);
            Assert.Equal(listed, _GameSaveLoad.GameData().hogState[6].listItem[0]);
            Assert.Equal(remaining, _GameSaveLoad.GameData().hogState[6].remaining[0]);
            Assert.Equal(listed.Split(',').OrderBy(n => n), Rig.UI.hogTextSlot.Take(5).Select(t => t.name).OrderBy(n => n));
            Assert.True(H.Item(found).IsHidden());
            Assert.Equal(Rig.UI.colorHOGTextDone, Rig.UI.hogTextSlot.Single(t => t.name == found).color);
            Assert.False(H.Item(other).IsHidden());
        }

        [Fact]
        public void C1_HOG_AMultipleCountsDownOnePieceAtATimeAcrossARestart()
        {
            H.Player();
            H.Storage();
            Host.Run(1.5f);
            // The slot shows the count in capitals and is renamed as the count drops, so H.Slot
            // looks it up by its new name.
            Assert.Equal("3 SHELLS", H.Slot("3 shells").Text);
            Host.Click(H.Item("shells2"));
            Host.Run(1f);
            Assert.Equal("2 SHELLS", H.Slot("2 shells").Text);
            // remaining holds the new count's name in place of "3 shells".
            Assert.Contains("2 shells", _GameSaveLoad.GameData().hogState[6].remaining[0].Split(','));

            H.Restart();
            H.Storage();
            Host.Run(1.5f);
            Assert.Equal("2 SHELLS", H.Slot("2 shells").Text);
            // A piece clicked before the restart stays hidden after it.
            Assert.True(H.Item("shells2").IsHidden());
            Host.Click(H.Item("shell"));
            Host.Run(1f);
            Assert.Equal("SHELL", H.Slot("shell").Text);
            Host.Click(H.Item("shells"));
            Host.Run(2.5f);
            Assert.Empty(Host.Errors);
            var state = _GameSaveLoad.GameData().hogState[6];
            // The pieces are recorded in the order they were clicked.
            Assert.Equal("shells2,shell,shells", state.multipleObjectDone[0]);
            // With the last piece found, no shell name is left in remaining.
            Assert.DoesNotContain(state.remaining[0].Split(','), n => n.Contains("shell"));
            Assert.Equal(Rig.UI.colorHOGTextDone, H.Slot("shell").color);
        }

        [Fact]
        public void C1_HOG_ThePuzzleObjectShowsItsFindOnlyOnceItsItemIsDraggedOnIt()
        {
            H.Player();
            H.Storage();
            Host.Run(1.5f);
            // Storage hides the ring until its puzzle is solved.
            Assert.True(H.Item("ring").IsHidden());
            // The cup is not the drawer, so the drop shows nothing and the knob stays.
            H.Drag(H.Item("knob"), H.Item("cup").gameObject);
            Host.Run(1f);
            Assert.True(H.Item("ring").IsHidden());
            Assert.True(H.Item("knob").gameObject.activeSelf);

            H.Drag(H.Item("knob"), H.Item("drawer").gameObject);
            Host.Run(1f);
            // On the drawer the knob meets the requirement: the ring shows, the knob goes, and
            // puzzleObjectDone[0] records the ring.
            Assert.False(H.Item("ring").IsHidden());
            Assert.False(H.Item("knob").gameObject.activeSelf);
            Assert.Equal("ring", _GameSaveLoad.GameData().hogState[6].puzzleObjectDone[0]);

            H.Restart();
            H.Storage();
            Host.Run(1.5f);
            Assert.False(H.Item("ring").IsHidden());
            // After the restart the solved puzzle is restored: the ring is shown and the used knob
            // is hidden.
            Assert.True(H.Item("knob").IsHidden());
            Host.Click(H.Item("ring"));
            Host.Run(1f);
            Assert.Empty(Host.Errors);
            Assert.DoesNotContain("ring", _GameSaveLoad.GameData().hogState[6].remaining[0].Split(','));
        }

        [Fact]
        public void C1_HOG_TheSecondStageListsOtherObjectsAndHandsTheDuctTapeBack()
        {
            // The save is written at stage 1 before the scene starts, so the scene opens in its
            // second stage.
            H.StageOneDone();
            H.Storage();
            Host.Run(1.5f);
            var state = _GameSaveLoad.GameData().hogState[6];
            string[] list = state.listItem[1].Split(',');
            Assert.Equal(5, list.Length);
            Assert.Contains("ducttape", list);
            // Stage 1 lists none of stage 0's names.
            Assert.Empty(list.Intersect(state.listItem[0].Split(',')));
            // Objects found in stage 0 stay hidden.
            Assert.True(H.Item("screwdriver").IsHidden());
            Assert.True(H.Item("cup").IsHidden());

            foreach (string name in list)
            {
                Host.Click(H.Item(name));
                Host.Run(0.5f);
            }
            Assert.True(Host.RunUntil(() => Host.Levels.Count > 0, 5f));
            Assert.Empty(Host.Errors);
            Assert.Equal(new[] { "Scene 15" }, Host.Levels);
            // The stage-1 objectToGet is the duct tape.
            Assert.Equal("ducttape", GlobalDefines.Instance.HOG_ITEM_IN_SCENE);
            // The stage is still 1 after its list is found.
            Assert.Equal(1, _GameSaveLoad.GameData().hogState[6].stage);
            Assert.Equal(string.Empty, _GameSaveLoad.GameData().hogState[6].remaining[1]);
        }

        [Fact]
        public void C1_HOG_InAllItemModeAFoundObjectIsReplacedByOneOfTheRest()
        {
            H.StageOneDone();
            // In this mode a found object's slot is given another object in its place.
            GlobalDefines.Instance.HOG_ALL_ITEM_MODE = true; // the cheat's Ctrl+Shift+F2
            H.Storage();
            Host.Run(1.5f);
            var state = _GameSaveLoad.GameData().hogState[6];
            string found = state.listItem[1].Split(',').First(n => n != "ducttape");
            // The replacement is taken before the click, from allItem as it stands.
            string next = Module.GetItemPos(state.allItem, Module.GetItemCount(state.allItem));
            // The slot is kept now because it is renamed after the replacement, and H.Slot(found)
            // would no longer find it.
            SpriteText slot = H.Slot(found);

            Host.Click(H.Item(found));
            Host.Run(2.5f);
            Assert.Empty(Host.Errors);
            state = _GameSaveLoad.GameData().hogState[6];
            Assert.Equal(next, slot.name);
            Assert.Equal(next.ToUpper(), slot.Text);
            Assert.Contains(next, state.listItem[1].Split(','));
            Assert.DoesNotContain(found, state.listItem[1].Split(','));
            Assert.Contains(next, state.remaining[1].Split(','));
            // The replacement is taken out of allItem, so it can't come up again.
            Assert.Equal(-1, Module.CheckItem(next, state.allItem));
            Host.Click(H.Item(next));
            Host.Run(1f);
            Assert.DoesNotContain(next, _GameSaveLoad.GameData().hogState[6].remaining[1].Split(','));
        }

        [Fact]
        public void C1_HOG_TheHintGoesToAnObjectStillToFind()
        {
            H.Player();
            H.Storage();
            Host.Run(1.5f);
            string[] list = _GameSaveLoad.GameData().hogState[6].listItem[0].Split(',');
            // Only the ring, still hidden behind the drawer, and the shell pieces are left to
            // find.
            foreach (string name in list.Where(n => n != "ring" && n != "3 shells"))
            {
                Host.Click(H.Item(name));
                Host.Run(0.5f);
            }
            Host.Click(Rig.UI.hint);
            Host.Run(1.2f);
            Vector3 at = Rig.UI.parHintParent.transform.localPosition;
            // Only x and y are compared, and each item sits at its own position, so the hint's
            // target is known exactly.
            Assert.Contains(new Vector2(at.x, at.y), new[] { "ring", "shell" }.Select(n => (Vector2)H.Item(n).transform.localPosition));
            // The hint's particles emit while it shows and stop within the next 1.5 seconds.
            Assert.True(Rig.UI.parHintMove[0].emit);
            Host.Run(1.5f);
            Assert.False(Rig.UI.parHintMove[0].emit);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void C2_Vegetables_TenTomatoesAndTenCarrotsGiveBothAndBackToScene28()
        {
            // Scene 28 becomes PREVIOUS_SCENE, the level the mini-game returns to.
            H.Player("Scene 28");
            H.Vegetables();
            Host.Run(1.5f);
            for (int i = 1; i <= 10; i++)
                foreach (string name in new[] { "Tomato_" + i, "Carrot_" + i })
                {
                    Host.Click(GameObject.Find(name).GetComponent<UIButton>());
                    Host.Run(0.2f);
                }
            Host.Run(4f);
            Assert.Empty(Host.Errors);
            Assert.Equal(new[] { "Scene 28" }, Host.Levels);
            Assert.True(GlobalDefines.Instance.FINISH_MG);
            var st = _GameSaveLoad.GameData().itemState;
            // Both vegetables are obtained for use with the cutting board.
            Assert.Equal((ItemState.Obtained, "NeedCuttingBoard"), (st.tomatoes.itemState, st.tomatoes.useFor));
            Assert.Equal((ItemState.Obtained, "NeedCuttingBoard"), (st.carrots.itemState, st.carrots.useFor));
            Assert.Equal("item_tomatoes,item_carrots", _GameSaveLoad.GameData().itemCollected);
        }

        [Fact]
        public void C2_Vegetables_TheFoundOnesAreSavedAndTheCountGoesOnAfterARestart()
        {
            H.Player("Scene 28");
            H.Vegetables();
            Host.Run(1.5f);
            for (int i = 1; i <= 9; i++)
            {
                Host.Click(GameObject.Find("Tomato_" + i).GetComponent<UIButton>());
                Host.Run(0.2f);
            }
            Host.Click(GameObject.Find("Carrot_4").GetComponent<UIButton>());
            Host.Run(1f);
            // Nine tomatoes and one carrot found leave 10 - 9 = 1 tomato and 10 - 1 = 9 carrots,
            // with the singular for one.
            Assert.Equal("Find 1 Tomato and 9 Carrots", Rig.UI.find10.Text);

            H.Restart();
            H.Vegetables();
            Host.Run(1.5f);
            Assert.Equal("Find 1 Tomato and 9 Carrots", Rig.UI.find10.Text);
            Assert.True(GameObject.Find("Tomato_3").GetComponent<UIButton>().IsHidden());
            Assert.True(GameObject.Find("Carrot_4").GetComponent<UIButton>().IsHidden());
            Host.Click(GameObject.Find("Tomato_10").GetComponent<UIButton>());
            Host.Run(1f);
            // When the tomatoes reach zero, their part of the text goes blank and the spaces
            // around it stay.
            Assert.Equal("Find   9 Carrots", Rig.UI.find10.Text);
            // All ten tomatoes alone give no item and ask for no level.
            Assert.Equal(ItemState.Remained, _GameSaveLoad.GameData().itemState.tomatoes.itemState);
            Assert.Empty(Host.Levels);
            Assert.Empty(Host.Errors);
        }

        static class H
        {
            /// <summary>
            /// Nine objects that are neither to get, a puzzle part nor a multiple's piece.
            /// </summary>
            public static readonly string[] Plain = { "cup", "fan", "hat", "jar", "pen", "saw", "mug", "bell", "lamp" };

            /// <summary>A fresh start with a player who has done every tutorial and came from the given level.</summary>
            public static SaveStructure.GameItems Player(string level = "Scene 15")
            {
                var p = Rig.PlayerIn(level);
                // Restart carries this over to the new start.
                GlobalDefines.Instance.PREVIOUS_SCENE = level;
                return p;
            }

            /// <summary>The game quits and starts again on the same save (the player continues where the save left off).</summary>
            public static void Restart()
            {
                // The data path and previous scene are read before Host.Start and set back after
                // it, so the new start reads the same SaveGame.xml.
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                string previous = GlobalDefines.Instance.PREVIOUS_SCENE;
                Host.Start();
                Environment.SetEnvironmentVariable("GAME_DATA_PATH", dir);
                // The player index is -1 after a fresh start, so CreateGameData takes the player
                // saved last along with that player's game level.
                _GameSaveLoad.CreateGameData();
                GlobalDefines.Instance.PREVIOUS_SCENE = previous;
            }

            /// <summary>
            /// HOG Storage (hogState 6) as its level holds it: the screwdriver to get in stage 0 and the duct tape in stage 1,
            /// the drawer that shows the ring once the knob is dragged on it, 3 shells to find, and plain objects.
            /// </summary>
            public static HOG Storage()
            {
                return Rig.Scene<HOG>("HOG Storage", h =>
                {
                    h.hogName = "Storage";
                    h.whichHOG = 6;
                    Rig.Exits(h, "Bottom Location");
                    string[] names = new[] { "screwdriver", "ducttape", "drawer", "knob", "ring", "shell", "shells", "shells2" }.Concat(Plain).ToArray();
                    // 8 named objects plus 9 plain make 17 items.
                    UIButtonCheckPixel[] items = Rig.Array<UIButtonCheckPixel>(h, "item", names.Length, i => names[i]);
                    // Each item sits at (10i, -5i), so no two share a position.
                    for (int i = 0; i < items.Length; i++) items[i].transform.localPosition = new Vector3(10 * i, -5 * i, 0);
                    Func<string, UIButtonCheckPixel> o = n => items.Single(b => b.name == n);
                    // Five empty text slots, one for each listed name of a stage.
                    h.objectToFind = Enumerable.Repeat<SpriteText>(null, 5).ToList();
                    // objectToGet is indexed by stage: the screwdriver in stage 0 and the duct
                    // tape in stage 1.
                    h.objectToGet = new List<UIButtonCheckPixel> { o("screwdriver"), o("ducttape") };
                    o("ring").Hide(true);
                    // Only stage 0 has a puzzle: the drawer takes the knob and shows the ring,
                    // with no animations to play.
                    h.stagePuzzleObjects = new List<StagePuzzleObjects> { new StagePuzzleObjects {
                        puzzleObjects = new List<PuzzleObject> { new PuzzleObject { objectToCheck = o("drawer"), requirement = new List<Requirement> {
                            new Requirement { itemRequire = o("knob"), objectToShow = new List<UIButtonCheckPixel> { o("ring") },
                                              playAnim = new List<PackedSprite>(), animToShow = new List<PackedSprite>() } } } },
                        puzzleObjectToCheck = new StagePuzzleObjectsCheck { objectToCheck = new List<UIButtonCheckPixel>() } } };
                    // The ring counts as the puzzle's find that can be listed.
                    h.stageObjectPuzzleToGet = new List<StageObjectPuzzleToGet> { new StageObjectPuzzleToGet { objectPuzzleToGet = new List<UIButtonCheckPixel> { o("ring") } } };
                    // The three shell pieces make up one multiple.
                    h.multipleObject = new List<ListObject> { new ListObject { multipleObjectToGet = new List<UIButtonCheckPixel> { o("shell"), o("shells"), o("shells2") } } };
                });
            }

            /// <summary>The save as the first stage leaves it: the screwdriver's list found, the drawer opened, the shells taken.</summary>
            public static void StageOneDone()
            {
                // The stage-1 state is written back into the record and saved, so a restart reads
                // the same.
                var h = Player().hogState[6];
                h.stage = 1;
                h.listItem[0] = "screwdriver,ring,shell,cup,fan";
                // The dragged item first, then the object it was dropped on.
                h.puzzleObjectDraggingDone[0] = "knob,drawer";
                h.puzzleObjectDone[0] = "ring";
                h.multipleObjectDone[0] = "shells2,shells";
                _GameSaveLoad.GameData().hogState[6] = h;
                _GameSaveLoad.Save();
            }

            /// <summary>Scene 15 as its level holds it when the HOG returns there, started as AMasterScript starts a level.</summary>
            public static void Scene15(string level)
            {
                Scene15 s = Rig.Level<Scene15>(level);
                // The HOG's entry in Scene 15 starts hidden under the name the HOG scene goes by.
                s.hogStorage.name = "HOG Storage";
                s.hogStorage.Hide(true);
                Rig.Exits(s, "Bottom Location", "Right Location");
                UIController.Instance.seqCapture = 200;
            }

            /// <summary>HOG Vegetables as Scene 28 opens it in the interface it leaves up (the task text set, the game named).</summary>
            public static Vegetables Vegetables()
            {
                Rig.Sound();
                // The interface is built first because the mini-game opens inside the one Scene 28
                // leaves up, with the mini-game flags set as Scene 28 sets them.
                GlobalDefines.Instance.CREATE_INTERFACE = true;
                Rig.UserInterface();
                Host.Run(0.5f);
                GlobalDefines.Instance.ENTER_MG = true;
                GlobalDefines.Instance.NAME_OF_MG = "MG_Vegetables";
                // The task text is built from the same words, each looked up with TextManager, for
                // ten of each.
                Rig.UI.find10.Text = TextManager.GetText("Find", false) + " " + TextManager.GetText("10", false) + " " + TextManager.GetText("Tomatoes", false) + " " +
                                     TextManager.GetText("and", false) + " " + TextManager.GetText("10", false) + " " + TextManager.GetText("Carrots", false);
                Vegetables s = Rig.Level<Vegetables>("HOG Vegetables");
                Rig.Exits(s, "Bottom Location");
                // The vegetables are built under Panel Background/Item beside the level root, each
                // with a BoxCollider.
                GameObject items = Host.Object("Item", Host.Object("Panel Background", s.transform.parent.gameObject));
                for (int i = 1; i <= 10; i++)
                    foreach (string name in new[] { "Carrot_" + i, "Tomato_" + i })
                        Host.Add<UIButton>(name, items).gameObject.Add<BoxCollider>();
                Host.Frames(2);
                return s;
            }

            /// <summary>
            /// Slots are found by their current name, which changes as a multiple counts down or a
            /// replacement comes in.
            /// </summary>
            public static SpriteText Slot(string name) { return Rig.UI.hogTextSlot.Single(t => t.name == name); }

            /// <summary>
            /// Items are looked up in the HOG on "Controller", so the scene must already be built.
            /// </summary>
            public static UIButtonCheckPixel Item(string name) { return GameObject.Find("Controller").GetComponent<HOG>().item.Single(b => b.name == name); }

            /// <summary>
            /// The player drags a control onto a target and lets go: EZGUI tells the drop, and as no one handled it, cancels the
            /// drag (Cancelled) and, once the control is back, ends the cancel (CancelDone) with the target still known.
            /// </summary>
            public static void Drag(AutoSpriteControlBase dragged, GameObject target)
            {
                // Reset so that a flag left by an earlier drag doesn't keep the cancel events from
                // being sent.
                dragged.DropHandled = false;
                Host.Drop(dragged, target);
                // Each cancel step is sent only while no handler has taken the drop.
                foreach (EZDragDropEvent evt in new[] { EZDragDropEvent.Cancelled, EZDragDropEvent.CancelDone })
                    if (!dragged.DropHandled) Host.DragEvent(dragged, evt);
                Host.Frames(1);
            }
        }
    }
}
