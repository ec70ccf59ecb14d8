/*
 * Plays the location scenes 21 to 40 through their puzzles using the Host and Rig helpers. Each
 * test first seeds the player's save with Rig.PlayerIn, Rig.Have, or direct field writes followed
 * by _GameSaveLoad.Save(). It then builds the scene's level objects through Rig.Scene, with a
 * callback that uses the nested S helpers, and clicks, drops items and lets time pass with
 * Host.Run in the scene's own order. Results are read back from _GameSaveLoad.GameData(), from
 * buttons' hidden and collider state, from GlobalDefines.Instance and from Host.Levels, and each
 * test also asserts that Host.Errors is empty. Shared builders such as Piano, Shed, Kitchen or
 * Office fix the names and array orders the tests index into, so popUp[1] or itemToGet[2] only
 * mean what the builder set up.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // E21-E40: the location scenes Scene21 to Scene40, each started on its level root inside the "User Interface".
    public class Scenes21To40Tests
    {
        /// <summary>
        /// Builds Scene 21 around its piano pop-up, which holds 19 buttons. Eleven are '*sign0' to
        /// '*sign10' as UIButtonMelvato. Seven are 'tuts0' to 'tuts6', the keys Play clicks by
        /// name. The last is 'emptyTuts3', the slot the third piano key is dropped on. Both piano
        /// tests build through here, so a renamed button has to be renamed in Play and in the drops
        /// as well.
        /// </summary>
        static Scene21 Piano()
        {
            return Rig.Scene<Scene21>("Scene 21", s =>
            {
                // The single exit becomes nextLocation[0], the collider the first test expects to
                // be enabled once the tune is solved.
                Rig.Exits(s, "Left Location");
                // popUp[0] is the trigger for "PopUp PianoOffice", the pop-up built at the end of
                // this callback.
                S.Array(s, "popUp", "PopUp PianoOffice");
                S.Array(s, "closePopUp", "Close PopUp");
                // Ten plain buttons at the level root; no test below reads them back.
                S.Buttons(s, "FurnitureLightOn", "HallwayLight", "key_1", "key_3", "key_6", "LampLightOff", "LampLightOn",
                          "Music_Sheet_1", "Music_Sheet_2", "SlidedBookcase");
                // Five ParticleEmitter components are attached at "Particle/Particle_Solve/" plus
                // each name; no test below reads them back.
                foreach (string n in new[] { "asep1", "asep2", "asep3", "Star1", "Star2" }) Rig.At<ParticleEmitter>(s, "Particle/Particle_Solve/" + n);
                // Enumerable.Range(0, 11) yields 0 to 10, so the '*' names run from '*sign0' to
                // '*sign10'. Range(0, 7) yields 'tuts0' to 'tuts6', the only key names Play can
                // find.
                S.PopUp(s, "PopUp PianoOffice", Enumerable.Range(0, 11).Select(i => "*sign" + i)
                    .Concat(Enumerable.Range(0, 7).Select(i => "tuts" + i)).Concat(new[] { "emptyTuts3" }).ToArray());
            });
        }

        /// <summary>
        /// The solving tune as key indices, each in 0 to 6, which Play maps to 'tuts' plus the
        /// index. It has 11 notes, and the first and last are key 6. The wrong-note test plays the
        /// first ten of these with a 5 in place of the final 6.
        /// </summary>
        static readonly int[] tune = { 6, 0, 2, 5, 4, 1, 3, 0, 1, 4, 6 };

        /// <summary>
        /// Clicks the keys in the order given, with no Host.Run between presses, so callers wait
        /// afterwards.
        /// </summary>
        static void Play(params int[] keys)
        {
            // Each key is looked up by name. A key outside 0 to 6 makes GameObject.Find return
            // null, and the GetComponent call then throws.
            foreach (int key in keys) Host.Click(GameObject.Find("tuts" + key).GetComponent<UIButton>());
        }

        [Fact]
        public void E21_Scene21_PianoKeyAndTheTuneOpenTheWayToScene22()
        {
            var p = Rig.PlayerIn("Scene 21", "item_pianokey3");
            // Assignments through the ref local st land in p.itemState itself rather than in a
            // local copy.
            ref var st = ref p.itemState;
            // The chained assignment sets all four pieces to Used1 in one statement, so only the
            // third key is still to be placed.
            st.musicsheet1.itemState = st.musicsheet2.itemState = st.pianokey1.itemState = st.pianokey2.itemState = ItemState.Used1;
            // Pairs pianokey3 with "emptyTuts3", the name of the slot it is dropped on below.
            Rig.Have(ref st.pianokey3, "emptyTuts3");
            var scene = Piano();
            Host.Run(2f);

            // Opens the piano pop-up first; its buttons are looked up by name only after it has
            // been clicked and time has passed.
            Host.Click(scene.popUp[0]);
            Host.Run(1f);
            Host.Drop(Rig.Item("item_pianokey3"), GameObject.Find("emptyTuts3"));
            Host.Run(1f);
            // Placing the key uses it (Used1) and collects nothing, so itemCollected stays the
            // empty string.
            Assert.Equal(ItemState.Used1, _GameSaveLoad.GameData().itemState.pianokey3.itemState);
            Assert.Equal(string.Empty, _GameSaveLoad.GameData().itemCollected);

            // All 11 notes are pressed back to back. The 20-unit wait that follows is the longest
            // in the file and comes before the result is checked.
            Play(tune);
            Host.Run(20f);
            // musicsheet1 reaching Used2 is how both piano tests read that the tune was accepted.
            Assert.Equal(ItemState.Used2, _GameSaveLoad.GameData().itemState.musicsheet1.itemState);
            // Read before the click: the exit's collider has to be on for the click that follows
            // to lead to the next scene.
            Assert.True(scene.nextLocation[0].GetComponent<BoxCollider>().enabled);
            Host.Click(scene.nextLocation[0]);
            Host.Run(1f);
            Assert.Empty(Host.Errors);
            // Host.Levels must hold exactly one level, "Scene 22", so any other level asked for
            // during the puzzle fails the test.
            Assert.Equal(new[] { "Scene 22" }, Host.Levels);
        }

        [Fact]
        public void E21_Scene21_AWrongNoteEndsTheTuneAndItStartsAgain()
        {
            var p = Rig.PlayerIn("Scene 21");
            ref var st = ref p.itemState;
            // No held item here. All five pieces are marked Used1 directly and written with Save()
            // before the scene is built, so the test goes straight to playing.
            st.musicsheet1.itemState = st.musicsheet2.itemState = st.pianokey1.itemState = st.pianokey2.itemState = st.pianokey3.itemState = ItemState.Used1;
            _GameSaveLoad.Save();
            var scene = Piano();
            Host.Run(2f);
            Host.Click(scene.popUp[0]);
            Host.Run(1f);

            // The first ten notes match the tune; the eleventh is 5 instead of 6.
            Play(6, 0, 2, 5, 4, 1, 3, 0, 1, 4, 5);
            Host.Run(2f);
            // After the wrong last note musicsheet1 is still Used1, so nothing was solved.
            Assert.Equal(ItemState.Used1, _GameSaveLoad.GameData().itemState.musicsheet1.itemState);
            // Two more presses, 6 then 5, with no assert. The full tune played next must still
            // count from its own first note, so these leftover presses must not carry into it.
            Play(6, 5);
            Host.Run(2f);
            Play(tune);
            Host.Run(2f);
            Assert.Empty(Host.Errors);
            // Used2 here shows the tune was accepted after the earlier wrong notes.
            Assert.Equal(ItemState.Used2, _GameSaveLoad.GameData().itemState.musicsheet1.itemState);
        }

        [Fact]
        public void E22_Scene22_MatchesLightTheCandlesAndOpenTheHOG()
        {
            var p = Rig.PlayerIn("Scene 22", "item_matches5");
            // Pairs matches5 with "NeedMatches". The builder renames the scene's needMatches
            // object to that same name, so the pairing and the drop target agree.
            Rig.Have(ref p.itemState.matches5, "NeedMatches");
            var scene = Rig.Scene<Scene22>("Scene 22", s =>
            {
                s.needMatches.name = "NeedMatches";
                // nextLocation[0] is "Bottom Location" and nextLocation[1] is "Up Location". The
                // up exit starts with its collider off.
                Rig.Exits(s, "Bottom Location", "Up Location");
                S.Bg(s, "HOG Secret Room");
            });
            Host.Run(2f);
            // Checked before the drop, so the enabled collider afterwards is shown to come from
            // the matches.
            Assert.False(scene.nextLocation[1].GetComponent<BoxCollider>().enabled);

            Host.Drop(Rig.Item("item_matches5"), scene.needMatches.gameObject);
            Host.Run(2f);
            Assert.Equal(ItemState.Used1, _GameSaveLoad.GameData().itemState.matches5.itemState);
            Assert.True(scene.nextLocation[1].GetComponent<BoxCollider>().enabled);
            // The secret room is reached by clicking the background button "HOG Secret Room", not
            // through nextLocation. Both the level name and GAME_MODE onHOG are checked after.
            Host.Click(S.Find("HOG Secret Room"));
            Host.Run(1f);
            Assert.Empty(Host.Errors);
            Assert.Equal(new[] { "HOG Secret Room" }, Host.Levels);
            Assert.Equal(GameMode.onHOG, GlobalDefines.Instance.GAME_MODE);
        }

        [Fact]
        public void E23_Scene23_CasketKeyOpensTheCasketForTheLettersAndTheHairpin()
        {
            var p = Rig.PlayerIn("Scene 23", "item_casketkey");
            // Pairs casketkey with "jewerlybox", the last button in the casket pop-up and the
            // object it is dropped on.
            Rig.Have(ref p.itemState.casketkey, "jewerlybox");
            Rig.Items("item_hairpin");
            var scene = Rig.Scene<Scene23>("Scene 23", s =>
            {
                S.Array(s, "popUp", "PopUp Casket");
                S.Bg(s, "bg_casket_open");
                // "*key" becomes a UIButtonMelvato at "PopUp Casket Manager/Panel PopUp/key". The
                // other seven are plain buttons, looked up later by name alone.
                S.PopUp(s, "PopUp Casket", "*key", "casketopen", "letter", "piecepaper", "hairpin", "letter_notes", "letter_owner", "jewerlybox");
            });
            Host.Run(2f);
            Host.Click(scene.popUp[0]);
            Host.Run(1f);
            Host.Drop(Rig.Item("item_casketkey"), GameObject.Find("jewerlybox"));
            // A 3-unit wait follows the drop before casketkey is checked as Used1.
            Host.Run(3f);
            Assert.Equal(ItemState.Used1, _GameSaveLoad.GameData().itemState.casketkey.itemState);

            // The four are clicked in this order with a 1-unit wait after each. "letter_owner" is
            // not clicked directly, yet udAmbilLetterOwnerScene23 is asserted set below.
            foreach (string n in new[] { "letter", "hairpin", "letter_notes", "piecepaper" })
            {
                Host.Click(S.Find(n));
                Host.Run(1f);
            }
            var data = _GameSaveLoad.GameData();
            Assert.Equal(ItemState.Obtained, data.itemState.hairpin.itemState);
            // The hairpin's useFor is "Minigame Gembok", the same name the Scene 34 builder pairs
            // the hairpin with and the paperclip test expects on the bent paperclip.
            Assert.Equal("Minigame Gembok", data.itemState.hairpin.useFor);
            Assert.Equal("item_hairpin", data.itemCollected);
            Assert.True(data.udAmbilLetterOwnerScene23 && data.udAmbilLetterNotesScene23 && data.udAmbilPieceScene23);
            // Once everything is taken, the casket trigger's collider is turned off.
            Assert.False(scene.popUp[0].GetComponent<BoxCollider>().enabled);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void E24_Scene24_AnnieCrossesOnceAndTheHOGDinnerTableOpens()
        {
            var p = Rig.PlayerIn("Scene 24");
            // Both items are set to Obtained and saved before building. With these in the save,
            // Annie is expected to appear as soon as the scene is built.
            p.itemState.glove.itemState = p.itemState.pocketWatchClean2.itemState = ItemState.Obtained;
            _GameSaveLoad.Save();
            var scene = Rig.Scene<Scene24>("Scene 24", s =>
            {
                s.hogDinnerTable.name = "HOG Dinner Table";
                // S.Anim gives annie one anim code entry, and Hide(true) starts her hidden.
                // IsHidden being false right after building therefore means the scene itself
                // showed her.
                S.Anim(s.annie);
                s.annie.Hide(true);
            });
            // Checked before any Host.Run: she is already shown and annieAppearScene24 is already
            // true in the game data.
            Assert.False(scene.annie.IsHidden());
            Assert.True(_GameSaveLoad.GameData().annieAppearScene24);
            // After 4 units she is hidden again, which the test name calls crossing once.
            Host.Run(4f);
            Assert.True(scene.annie.IsHidden());

            // hogDinnerTable was renamed "HOG Dinner Table" in the builder, and that is the level
            // name expected.
            Host.Click(scene.hogDinnerTable);
            Host.Run(1f);
            Assert.Empty(Host.Errors);
            Assert.Equal(new[] { "HOG Dinner Table" }, Host.Levels);
        }

        /// <summary>
        /// Builds Scene 25 with nextLocation[0] "Bottom Location" and nextLocation[1] "Up
        /// Location". "Door Open" is created hidden, so the watch test can see the scene reveal it.
        /// The door pop-up holds only "CheckDoor".
        /// </summary>
        static Scene25 Corridor()
        {
            return Rig.Scene<Scene25>("Scene 25", s =>
            {
                Rig.Exits(s, "Bottom Location", "Up Location");
                S.Array(s, "popUp", "PopUp DoorCorridor");
                S.Button(s, "Door Open").Hide(true);
                S.PopUp(s, "PopUp DoorCorridor", "CheckDoor");
            });
        }

        [Fact]
        public void E25_Scene25_TheCleanPocketWatchOpensTheDoorToScene26()
        {
            var p = Rig.PlayerIn("Scene 25");
            p.itemState.pocketWatchClean2.itemState = ItemState.Obtained;
            _GameSaveLoad.Save();
            var scene = Corridor();
            // No clicks at all: with the clean watch Obtained, 8 units of running alone have to
            // open the door, show "Door Open" and enable the up exit.
            Host.Run(8f);
            Assert.True(_GameSaveLoad.GameData().doorOpenScene25);
            Assert.False(S.Find("Door Open").IsHidden());
            Assert.True(scene.nextLocation[1].GetComponent<BoxCollider>().enabled);
            Host.Click(scene.nextLocation[1]);
            Host.Run(1f);
            Assert.Empty(Host.Errors);
            Assert.Equal(new[] { "Scene 26" }, Host.Levels);
        }

        [Fact]
        public void E25_Scene25_WithoutTheWatchTheDoorStaysLocked()
        {
            // A fresh player without the watch.
            Rig.PlayerIn("Scene 25");
            var scene = Corridor();
            Host.Run(2f);
            Host.Click(scene.popUp[0]);
            Host.Run(1f);
            // CheckDoor is clicked with no wait, and the shown comment must then be the text of
            // "mansion_doorcorridor_locked".
            Host.Click(S.Find("CheckDoor"));
            S.Comment("mansion_doorcorridor_locked");
            Assert.False(scene.nextLocation[1].GetComponent<BoxCollider>().enabled);
            Assert.False(_GameSaveLoad.GameData().doorOpenScene25);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void E26_Scene26_TheThreeRocksAreTaken()
        {
            Rig.PlayerIn("Scene 26");
            // Array below turns these names, in this order, into itemToGet[0] to itemToGet[2].
            string[] rocks = { "rock1", "rock2", "rock3" };
            Rig.Items("item_rock1", "item_rock2", "item_rock3");
            var scene = Rig.Scene<Scene26>("Scene 26", s =>
            {
                // Each rock is hidden at build time. The loop below checks that each one is shown
                // before it is clicked.
                foreach (UIButton rock in S.Array(s, "itemToGet", rocks)) rock.Hide(true);
            });
            Host.Run(2f);
            foreach (UIButton rock in scene.itemToGet)
            {
                Assert.False(rock.IsHidden());
                Host.Click(rock);
                // 1.5 units per rock, the same wait other tests use after taking an item.
                Host.Run(1.5f);
            }
            var st = _GameSaveLoad.GameData().itemState;
            foreach (var rock in new[] { st.rock1, st.rock2, st.rock3 })
            {
                Assert.Equal(ItemState.Obtained, rock.itemState);
                // Every rock gets useFor "NeedRock", the single drop target the Scene 31 test
                // pairs all three rocks with.
                Assert.Equal("NeedRock", rock.useFor);
            }
            // Comma-separated, in the order of the clicks above.
            Assert.Equal("item_rock1,item_rock2,item_rock3", _GameSaveLoad.GameData().itemCollected);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void E27_Scene27_TongsTakeTheMeatAndTheScoopDigsUpTheTreadleAndThePadlockKey()
        {
            var p = Rig.PlayerIn("Scene 27", "item_tongs", "item_scoop");
            // isTask22Triggered is set on the player before the scene is built.
            p.isTask22Triggered = true;
            Rig.Have(ref p.itemState.tongs, "NeedTong");
            Rig.Have(ref p.itemState.scoop, "NeedScoop");
            Rig.Items("item_tongs2", "item_meat", "item_treadle", "item_padlock_key");
            var scene = Rig.Scene<Scene27>("Scene 27", s =>
            {
                // popUp[0] is "PopUp BBQ" and popUp[1] is "PopUp Dirt", matching the order of the
                // clicks below.
                S.Array(s, "popUp", "PopUp BBQ", "PopUp Dirt");
                // A popUpParticle array holding one ParticleEmitter.
                Rig.Array<ParticleEmitter>(s, "popUpParticle", 1);
                S.Buttons(s, "*Dirt", "Meat_item");
                // "*+AnimTongs" carries both marks, so one object gets an Animation and a
                // UIButtonMelvato.
                S.PopUp(s, "PopUp BBQ", "NeedTong", "*+AnimTongs", "meat", "tongs");
                // dirt holds the four buttons in order: [0] NeedScoop, [1] AnimScoop, [2] treadle,
                // [3] padlock_key. itemToGet therefore becomes { treadle, padlock_key }.
                UIButton[] dirt = S.PopUp(s, "PopUp Dirt", "*NeedScoop", "+AnimScoop", "treadle", "padlock_key");
                S.Set(s, "itemToGet", dirt[2], dirt[3]);
            });
            Host.Run(2f);
            Host.Click(scene.popUp[0]);
            Host.Run(1f);
            Host.Drop(Rig.Item("item_tongs"), GameObject.Find("NeedTong"));
            Host.Run(4f);
            var st = _GameSaveLoad.GameData().itemState;
            // Using the tongs turns them to Used1 and hands out tongs2 together with the meat.
            Assert.Equal(new[] { ItemState.Used1, ItemState.Obtained, ItemState.Obtained }, new[] { st.tongs.itemState, st.tongs2.itemState, st.meat.itemState });
            // The meat's useFor "tableAnnie" is the drop target the Scene 38 test pairs it with.
            Assert.Equal("tableAnnie", st.meat.useFor);

            Host.Click(scene.popUp[1]);
            Host.Run(1f);
            Host.Drop(Rig.Item("item_scoop"), GameObject.Find("NeedScoop"));
            Host.Run(5f);
            // Both items are clicked with no wait between them; the 2-unit wait then covers both.
            Host.Click(scene.itemToGet[0]);
            Host.Click(scene.itemToGet[1]);
            Host.Run(2f);
            st = _GameSaveLoad.GameData().itemState;
            Assert.Equal(ItemState.Used1, st.scoop.itemState);
            // The treadle and padlock key get the "Need..." names of the Scene 29 targets they are
            // dropped on there.
            Assert.Equal(new[] { "NeedTreadle", "NeedPadlockKey" }, new[] { st.treadle.useFor, st.padlockKey.useFor });
            // With both items taken, the dirt pop-up trigger is hidden.
            Assert.True(scene.popUp[1].IsHidden());
            // tongs2 and meat come before treadle and padlock_key, in the order they were handed
            // out here.
            Assert.Equal("item_tongs2,item_meat,item_treadle,item_padlock_key", _GameSaveLoad.GameData().itemCollected);
            Assert.Empty(Host.Errors);
        }

        /// <summary>
        /// Builds Scene 28. It renames hogVegetable to "HOG Vegetables", the name used both as the
        /// drop target pairing and as the level expected, and creates "garden_shear_result2"
        /// hidden.
        /// </summary>
        static Scene28 Barn()
        {
            return Rig.Scene<Scene28>("Scene 28", s =>
            {
                s.hogVegetable.name = "HOG Vegetables";
                S.Button(s, "garden_shear_result2").Hide(true);
            });
        }

        [Fact]
        public void E28_Scene28_TheGardenShearOpensTheHOGVegetables()
        {
            var p = Rig.PlayerIn("Scene 28", "item_garden_shear_result");
            // axe is set to Used1 before the scene is built; both Scene 28 tests do this.
            p.itemState.axe.itemState = ItemState.Used1;
            // The state field is gardenShearWithGloves while the item dropped is
            // "item_garden_shear_result"; its pairing name is the HOG object's name.
            Rig.Have(ref p.itemState.gardenShearWithGloves, "HOG Vegetables");
            Rig.Items("item_garden_shear_result2");
            var scene = Barn();
            Host.Run(2f);
            Host.Drop(Rig.Item("item_garden_shear_result"), scene.hogVegetable.gameObject);
            Host.Run(2f);
            var st = _GameSaveLoad.GameData().itemState;
            Assert.Equal(ItemState.Used1, st.gardenShearWithGloves.itemState);
            // The drop also gives gardenShearWithGloves2 the useFor "annie_outside_house", the
            // target the Scene 35 test drops "item_garden_shear_result2" on.
            Assert.Equal("annie_outside_house", st.gardenShearWithGloves2.useFor);
            Assert.Equal("MG_Vegetables", GlobalDefines.Instance.NAME_OF_MG);
            Assert.Empty(Host.Errors);
            Assert.Equal(new[] { "HOG Vegetables" }, Host.Levels);
        }

        [Fact]
        public void E28_Scene28_BackFromTheHOGTheTomatoesAndCarrotsAreTaken()
        {
            var p = Rig.PlayerIn("Scene 28");
            p.itemState.axe.itemState = ItemState.Used1;
            p.itemState.gardenShearWithGloves.itemState = ItemState.Used1;
            _GameSaveLoad.Save();
            Rig.Items("item_tomatoes", "item_carrots");
            // Both flags are set to true and NAME_OF_MG to "MG_Vegetables" before building, so the
            // scene starts as if returning from that finished mini-game. Both flags have to be
            // cleared afterwards, as asserted below.
            GlobalDefines.Instance.ENTER_MG = GlobalDefines.Instance.FINISH_MG = true;
            GlobalDefines.Instance.NAME_OF_MG = "MG_Vegetables";
            var scene = Barn();
            Host.Run(3f);
            var st = _GameSaveLoad.GameData().itemState;
            Assert.Equal(new[] { ItemState.Obtained, ItemState.Obtained }, new[] { st.tomatoes.itemState, st.carrots.itemState });
            Assert.Equal("item_tomatoes,item_carrots", _GameSaveLoad.GameData().itemCollected);
            // The HOG trigger is hidden after the return.
            Assert.True(scene.hogVegetable.IsHidden());
            Assert.False(GlobalDefines.Instance.ENTER_MG || GlobalDefines.Instance.FINISH_MG);
            Assert.Empty(Host.Errors);
        }

        /// <summary>
        /// Builds Scene 29 with popUp[0] Axe, [1] WoodenBox and [2] Sharpening Stone. more is an
        /// optional hook run last inside the build callback; null skips it.
        /// </summary>
        static Scene29 Shed(Action<Scene29> more = null)
        {
            return Rig.Scene<Scene29>("Scene 29", s =>
            {
                s.mgRubberBelt.name = "MiniGame RubberTires";
                S.Array(s, "popUp", "PopUp Axe", "PopUp WoodenBox", "PopUp Sharpening Stone");
                S.Array(s, "closePopUp", "Close PopUp");
                S.Buttons(s, "Box_With_Axe", "Box_Without_Axe");
                // axe holds [0] AnimBreakGlass (UIButtonMelvato), [1] AnimHammer (with an
                // Animation), [2] glass_cutter and [3] dullaxe. itemToGet takes [2] and [3].
                UIButton[] axe = S.PopUp(s, "PopUp Axe", "*AnimBreakGlass", "+AnimHammer", "glass_cutter", "dullaxe");
                S.PopUp(s, "PopUp WoodenBox", "NeedPadlockKey", "AnimPadlockKey");
                // Only "axe" carries a mark ('+'). The other names include the three "Need..."
                // targets the sharpening test drops on.
                S.PopUp(s, "PopUp Sharpening Stone", "+axe", "item_dullaxe", "item_rubberbelt", "item_treadle", "NeedTreadle", "NeedRubberBelt", "NeedDullAxe");
                // A PackedSprite at "AnimRotate" inside the sharpening pop-up's panel.
                Rig.At<PackedSprite>(s, "PopUp Sharpening Stone Manager/Panel PopUp/AnimRotate");
                S.Set(s, "itemToGet", axe[2], axe[3]);
                if (more != null) more(s);
            });
        }

        [Fact]
        public void E29_Scene29_HammerFreesTheDullAxeAndThePadlockKeyOpensTheRubberTires()
        {
            var p = Rig.PlayerIn("Scene 29", "item_hammer3", "item_padlock_key");
            // Pairs hammer3 with "AnimBreakGlass", the UIButtonMelvato it is dropped on.
            Rig.Have(ref p.itemState.hammer3, "AnimBreakGlass");
            Rig.Have(ref p.itemState.padlockKey, "NeedPadlockKey");
            Rig.Items("item_hammer4", "item_dullaxe");
            var scene = Shed();
            Host.Run(2f);
            Host.Click(scene.popUp[0]);
            Host.Run(1f);
            Host.Drop(Rig.Item("item_hammer3"), GameObject.Find("AnimBreakGlass"));
            Host.Run(3f);
            // "dullaxe" is taken by name; it is also itemToGet[1].
            Host.Click(S.Find("dullaxe"));
            Host.Run(2f);
            var st = _GameSaveLoad.GameData().itemState;
            // hammer3 is used up, hammer4 is handed out in its place, and dullaxe is obtained.
            Assert.Equal(new[] { ItemState.Used1, ItemState.Obtained, ItemState.Obtained }, new[] { st.hammer3.itemState, st.hammer4.itemState, st.dullaxe.itemState });
            Assert.Equal("NeedDullAxe", st.dullaxe.useFor);

            // The axe pop-up is closed through closePopUp[0] before the wooden box pop-up is
            // opened.
            Host.Click(scene.closePopUp[0]);
            Host.Run(1f);
            Host.Click(scene.popUp[1]);
            Host.Run(1f);
            Host.Drop(Rig.Item("item_padlock_key"), GameObject.Find("NeedPadlockKey"));
            Host.Run(2f);
            Assert.Equal(ItemState.Used1, _GameSaveLoad.GameData().itemState.padlockKey.itemState);
            // mgRubberBelt has to be visible after the padlock key. Clicking it loads "MiniGame
            // RubberTires", its renamed name, in mini-game mode.
            Assert.False(scene.mgRubberBelt.IsHidden());
            Host.Click(scene.mgRubberBelt);
            Host.Run(1f);
            Assert.Empty(Host.Errors);
            Assert.Equal(new[] { "MiniGame RubberTires" }, Host.Levels);
            Assert.Equal(GameMode.onMiniGame, GlobalDefines.Instance.GAME_MODE);
        }

        [Fact]
        public void E29_Scene29_TheDullAxeIsSharpenedOnlyWithTheBeltAndTheTreadleOn()
        {
            // All three parts are held, each paired with its own "Need..." target.
            var p = Rig.PlayerIn("Scene 29", "item_dullaxe", "item_rubberbelt", "item_treadle");
            Rig.Have(ref p.itemState.dullaxe, "NeedDullAxe");
            Rig.Have(ref p.itemState.rubberbelt, "NeedRubberBelt");
            Rig.Have(ref p.itemState.treadle, "NeedTreadle");
            Rig.Items("item_axe");
            var scene = Shed();
            Host.Run(2f);
            Host.Click(scene.popUp[2]);
            Host.Run(1f);
            // The dull axe goes on first with nothing else in place, then the belt, with no wait
            // between the two drops.
            Host.Drop(Rig.Item("item_dullaxe"), GameObject.Find("NeedDullAxe"));
            Host.Drop(Rig.Item("item_rubberbelt"), GameObject.Find("NeedRubberBelt"));
            Host.Run(1f);
            // A second try with the belt on but no treadle. The assert after it shows the axe
            // still Obtained, so it was not taken.
            Host.Drop(Rig.Item("item_dullaxe"), GameObject.Find("NeedDullAxe"));
            Host.Run(1f);
            Assert.Equal(ItemState.Obtained, _GameSaveLoad.GameData().itemState.dullaxe.itemState);
            Host.Drop(Rig.Item("item_treadle"), GameObject.Find("NeedTreadle"));
            Host.Run(1f);
            // A third try with both parts on. The 7-unit wait covers the sharpening before the
            // state check.
            Host.Drop(Rig.Item("item_dullaxe"), GameObject.Find("NeedDullAxe"));
            Host.Run(7f);
            var st = _GameSaveLoad.GameData().itemState;
            // Belt, treadle and dull axe all end Used1, and the sharpened axe is Obtained.
            Assert.Equal(new[] { ItemState.Used1, ItemState.Used1, ItemState.Used1, ItemState.Obtained }, new[] { st.rubberbelt.itemState, st.treadle.itemState, st.dullaxe.itemState, st.axe.itemState });
            // The axe's useFor "NeedAxe" is the target the Scene 33 test pairs it with.
            Assert.Equal("NeedAxe", st.axe.useFor);
            Assert.Equal("item_axe", _GameSaveLoad.GameData().itemCollected);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void E30_Scene30_ThePaperclipPicksTheLockToScene31()
        {
            var p = Rig.PlayerIn("Scene 30", "item_paperclip");
            // Pairs paperclip with "DoorFarmhouse", a button in the door knob pop-up.
            Rig.Have(ref p.itemState.paperclip, "DoorFarmhouse");
            Rig.Items("item_paperclipbended");
            var scene = Rig.Scene<Scene30>("Scene 30", s =>
            {
                Rig.Exits(s, "Bottom Location", "Left Location", "Up Location");
                S.Array(s, "popUp", "PopUp DoorKnob Farmhouse", "PopUp Window");
                // "DoorOpen" starts hidden.
                S.Button(s, "DoorOpen").Hide(true);
                S.PopUp(s, "PopUp DoorKnob Farmhouse", "BackgroundDoor", "DoorFarmhouse", "BackgroundDoorOpen", "paperclip1", "paperclip2", "paperclip3", "paperclip4");
            });
            Host.Run(2f);
            // nextLocation[1] is "Left Location". It is hidden until the lock is picked; this test
            // checks IsHidden, not the collider.
            Assert.True(scene.nextLocation[1].IsHidden());
            Host.Click(scene.popUp[0]);
            Host.Run(1f);
            Host.Drop(Rig.Item("item_paperclip"), GameObject.Find("DoorFarmhouse"));
            Host.Run(7f);
            var st = _GameSaveLoad.GameData().itemState;
            Assert.Equal(ItemState.Used1, st.paperclip.itemState);
            // The bent paperclip gets useFor "Minigame Gembok", the same as the hairpin in Scene
            // 23.
            Assert.Equal("Minigame Gembok", st.paperclipbended.useFor);
            Assert.Equal("item_paperclipbended", _GameSaveLoad.GameData().itemCollected);
            Assert.False(scene.nextLocation[1].IsHidden());
            Host.Click(scene.nextLocation[1]);
            Host.Run(1f);
            Assert.Empty(Host.Errors);
            Assert.Equal(new[] { "Scene 31" }, Host.Levels);
        }

        /// <summary>
        /// Builds Scene 31 with popUp[0] Fireplace and [1] Basement.
        /// </summary>
        static Scene31 Farmhouse()
        {
            return Rig.Scene<Scene31>("Scene 31", s =>
            {
                // Exits returns the three exits. The builder turns off the collider of [1] "Left
                // Location", the exit the fire test later expects to be enabled.
                Rig.Exits(s, "Bottom Location", "Left Location", "Down Location")[1].GetComponent<BoxCollider>().enabled = false;
                S.Array(s, "popUp", "PopUp Fireplace Farmhouse", "PopUp Basement");
                // "*NeedRock" is a UIButtonMelvato; "NeedBasket" and "Retain" are plain buttons at
                // the level root.
                S.Buttons(s, "BackgroundOn", "*NeedRock", "NeedBasket", "Retain");
                // fire holds [0] Anim_Tincan (Animation), [1] BackgroundLight, [2] NeedMatches,
                // [3] tincan, [4] NeedTinCan, [5] Matches Item and [6] Matches Piece Item.
                // itemToGet is set to { tincan } only.
                UIButton[] fire = S.PopUp(s, "PopUp Fireplace Farmhouse", "+Anim_Tincan", "BackgroundLight", "NeedMatches", "tincan", "NeedTinCan", "+Matches Item", "+Matches Piece Item");
                // A PackedSprite "FirePopUp" in the fireplace pop-up's panel.
                Rig.At<PackedSprite>(s, "PopUp Fireplace Farmhouse Manager/Panel PopUp/FirePopUp");
                S.PopUp(s, "PopUp Basement", "Wood", "NeedRope", "BasementOpen", "Rope");
                S.Set(s, "itemToGet", fire[3]);
            });
        }

        [Fact]
        public void E31_Scene31_RopeBasketAndRocksOpenTheWayDownToScene33()
        {
            var p = Rig.PlayerIn("Scene 31", "item_rope", "item_basket", "item_rock1", "item_rock2", "item_rock3");
            // The chained assignment sets both isTask23Triggered and triggerCarpetScene31 to true.
            p.isTask23Triggered = p.triggerCarpetScene31 = true;
            // matches3 is already Used1 here, while the fire test holds matches3 instead.
            p.itemState.matches3.itemState = ItemState.Used1;
            Rig.Have(ref p.itemState.rope, "NeedRope");
            Rig.Have(ref p.itemState.basket, "NeedBasket");
            // All three rocks share the single target "NeedRock", matching the useFor that Scene
            // 26 gives them.
            Rig.Have(ref p.itemState.rock1, "NeedRock");
            Rig.Have(ref p.itemState.rock2, "NeedRock");
            Rig.Have(ref p.itemState.rock3, "NeedRock");
            var scene = Farmhouse();
            Host.Run(2f);
            Host.Click(scene.popUp[1]);
            Host.Run(1f);
            // "Wood" is clicked before the rope is dropped on "NeedRope".
            Host.Click(S.Find("Wood"));
            Host.Run(1f);
            Host.Drop(Rig.Item("item_rope"), GameObject.Find("NeedRope"));
            Host.Run(2f);
            Host.Drop(Rig.Item("item_basket"), GameObject.Find("NeedBasket"));
            Host.Run(2f);
            // nextLocation[2] is "Down Location". It is still hidden after the rope and basket, so
            // the rocks are what reveal it.
            Assert.True(scene.nextLocation[2].IsHidden());
            // The three rocks are dropped one after another with no wait between drops.
            foreach (string rock in new[] { "item_rock1", "item_rock2", "item_rock3" }) Host.Drop(Rig.Item(rock), GameObject.Find("NeedRock"));
            Host.Run(1f);
            var data = _GameSaveLoad.GameData();
            Assert.True(data.triggerOpenWoodRetainingScene31);
            // rock3, the last rock dropped, stands for the rocks in this check.
            Assert.Equal(new[] { ItemState.Used1, ItemState.Used1, ItemState.Used1 }, new[] { data.itemState.rope.itemState, data.itemState.basket.itemState, data.itemState.rock3.itemState });
            // Nothing is collected in this sequence.
            Assert.Equal(string.Empty, data.itemCollected);
            Assert.False(scene.nextLocation[2].IsHidden());
            Host.Click(scene.nextLocation[2]);
            Host.Run(1f);
            Assert.Empty(Host.Errors);
            // Down Location leads to "Scene 33".
            Assert.Equal(new[] { "Scene 33" }, Host.Levels);
        }

        [Fact]
        public void E31_Scene31_TinCanAndMatchesLightTheFireAndOpenTheWayToScene32()
        {
            // item_merged is held only so it can be dragged during a click below.
            var p = Rig.PlayerIn("Scene 31", "item_matches3", "item_merged");
            p.isTask23Triggered = true;
            Rig.Have(ref p.itemState.matches3, "NeedMatches");
            Rig.Items("item_tincan", "item_matches4");
            var scene = Farmhouse();
            Host.Run(2f);
            Host.Click(scene.popUp[0]);
            Host.Run(1f);
            // While objToDrag is set, the click on the tin can must not take it, so its state
            // stays NotObtained. objToDrag is then reset to null so the next click is made with
            // nothing dragged.
            Rig.UI.objToDrag = Rig.Item("item_merged");
            Host.Click(scene.itemToGet[0]);
            Rig.UI.objToDrag = null;
            Assert.Equal(ItemState.NotObtained, _GameSaveLoad.GameData().itemState.tincan.itemState);
            Host.Click(scene.itemToGet[0]);
            Host.Run(1.5f);
            // The tin can is taken on the second click and paired with "NeedTinCan", where it is
            // dropped next.
            Assert.Equal("NeedTinCan", _GameSaveLoad.GameData().itemState.tincan.useFor);

            Host.Drop(Rig.Item("item_tincan"), GameObject.Find("NeedTinCan"));
            Host.Run(5f);
            // matches3 goes on "NeedMatches" after the tin can's 5-unit wait.
            Host.Drop(Rig.Item("item_matches3"), GameObject.Find("NeedMatches"));
            Host.Run(5f);
            var st = _GameSaveLoad.GameData().itemState;
            // matches3 is used and matches4 handed out; matches4 is the set the Scene 32 test
            // holds.
            Assert.Equal(new[] { ItemState.Used1, ItemState.Used1, ItemState.Obtained }, new[] { st.tincan.itemState, st.matches3.itemState, st.matches4.itemState });
            Assert.False(scene.fire.IsHidden());
            // This exit's collider was turned off in Farmhouse, so enabled here comes from
            // lighting the fire.
            Assert.True(scene.nextLocation[1].GetComponent<BoxCollider>().enabled);
            Host.Click(scene.nextLocation[1]);
            Host.Run(1f);
            Assert.Empty(Host.Errors);
            Assert.Equal(new[] { "Scene 32" }, Host.Levels);
        }

        /// <summary>
        /// Builds Scene 32 with popUp[0] DiningTable, [1] Sink and [2] CuttingBoard. itemToGet is
        /// gathered from three places: [0] basket and [1] emptypot at the level root, [2]
        /// candlelight from the table, and [3] potwithwater from the sink. more is an optional hook
        /// run last; null skips it.
        /// </summary>
        static Scene32 Kitchen(Action<Scene32> more = null)
        {
            return Rig.Scene<Scene32>("Scene 32", s =>
            {
                s.minigameSoup.name = "MG Soup";
                S.Array(s, "popUp", "PopUp DiningTable", "PopUp Sink", "PopUp CuttingBoard");
                Rig.Array<ParticleEmitter>(s, "popUpParticle", 1);
                // Three objects, "candle0" to "candle2", are created under the scene's object and
                // stored in candlePar by reflection through S.Set.
                S.Set(s, "candlePar", Enumerable.Range(0, 3).Select(i => Host.Object("candle" + i, s.gameObject)).ToArray());
                // item_bowl is a root button as well, but it is not placed in itemToGet.
                UIButton[] scene = { S.Button(s, "basket"), S.Button(s, "emptypot"), S.Button(s, "item_bowl") };
                UIButton[] table = S.PopUp(s, "PopUp DiningTable", "bowl", "+Matches Piece Item", "+Matches Item", "candlelight", "NeedMatches");
                UIButton[] sink = S.PopUp(s, "PopUp Sink", "EmptyPot", "potwithwater", "TapOpen", "NeedEmptyPot", "Tap");
                // Both vegetable animations are UIButtonMelvato ('*'); the knife animation gets an
                // Animation ('+').
                S.PopUp(s, "PopUp CuttingBoard", "*Anim_Carrots", "*Anim_Tomatoes", "+Anim_Knife", "NeedCuttingBoard");
                S.Set(s, "itemToGet", scene[0], scene[1], table[3], sink[1]);
                if (more != null) more(s);
            });
        }

        [Fact]
        public void E32_Scene32_CandleAndPotOfWaterThenTheMiniGameSoup()
        {
            var p = Rig.PlayerIn("Scene 32", "item_matches4");
            Rig.Have(ref p.itemState.matches4, "NeedMatches");
            Rig.Items("item_emptypot", "item_potwithwater", "item_matches5", "item_candlelight");
            var scene = Kitchen();
            Host.Run(2f);
            // itemToGet[1] is the empty pot at the level root.
            Host.Click(scene.itemToGet[1]);
            Host.Run(1.5f);
            Host.Click(scene.popUp[1]);
            Host.Run(1f);
            Host.Drop(Rig.Item("item_emptypot"), GameObject.Find("NeedEmptyPot"));
            Host.Run(1.5f);
            // The tap is clicked after the pot is placed. Five units pass before the filled pot,
            // itemToGet[3], is taken.
            Host.Click(S.Find("Tap"));
            Host.Run(5f);
            Host.Click(scene.itemToGet[3]);
            Host.Run(1.5f);
            Assert.Equal("NeedPotWithWater", _GameSaveLoad.GameData().itemState.potwithwater.useFor);
            // Taking the filled pot hides the sink pop-up trigger.
            Assert.True(scene.popUp[1].IsHidden());

            Host.Click(scene.popUp[0]);
            Host.Run(1f);
            // matches4 lights the candle on the table, and the candlelight, itemToGet[2], is taken
            // after it.
            Host.Drop(Rig.Item("item_matches4"), GameObject.Find("NeedMatches"));
            Host.Run(3.5f);
            Host.Click(scene.itemToGet[2]);
            Host.Run(1.5f);
            var st = _GameSaveLoad.GameData().itemState;
            // item_candlelight is tracked in candleWithHolder. matches5, handed out here, is the
            // set the Scene 22 test holds.
            Assert.Equal(new[] { ItemState.Used1, ItemState.Obtained, ItemState.Obtained }, new[] { st.emptypot.itemState, st.matches5.itemState, st.candleWithHolder.itemState });
            Assert.Equal("NeedCandleLight", st.candleWithHolder.useFor);
            // The empty pot, taken at the start and then used, is not in the list.
            Assert.Equal("item_potwithwater,item_matches5,item_candlelight", _GameSaveLoad.GameData().itemCollected);

            // The level loaded is "MiniGame Soup", while the trigger object was renamed "MG Soup"
            // in the builder.
            Host.Click(scene.minigameSoup);
            Host.Run(1f);
            Assert.Empty(Host.Errors);
            Assert.Equal(new[] { "MiniGame Soup" }, Host.Levels);
        }

        [Fact]
        public void E32_Scene32_VegetablesAreCutOneAtATime()
        {
            var p = Rig.PlayerIn("Scene 32", "item_tomatoes", "item_carrots", "item_kitchenknife2");
            // Pairs all three with "NeedCuttingBoard"; the state field for item_kitchenknife2 is
            // knife2.
            Rig.Have(ref p.itemState.tomatoes, "NeedCuttingBoard");
            Rig.Have(ref p.itemState.carrots, "NeedCuttingBoard");
            Rig.Have(ref p.itemState.knife2, "NeedCuttingBoard");
            Rig.Items("item_sliced_tomato", "item_sliced_carrot", "item_kitchenknife3");
            var scene = Kitchen();
            Host.Run(2f);
            Host.Click(scene.popUp[2]);
            Host.Run(1f);
            // Looked up once, since every drop in this test goes on the same board.
            GameObject board = GameObject.Find("NeedCuttingBoard");
            Host.Drop(Rig.Item("item_tomatoes"), board);
            Host.Run(1f);
            // The carrots are dropped right after the tomatoes, while the tomatoes are still
            // uncut. The static comment must then show "cut_tomatoes_first".
            Host.Drop(Rig.Item("item_carrots"), board);
            S.Static("cut_tomatoes_first");
            // The knife cuts the tomatoes; after 6 units the sliced tomato is Obtained.
            Host.Drop(Rig.Item("item_kitchenknife2"), board);
            Host.Run(6f);
            Assert.Equal(ItemState.Obtained, _GameSaveLoad.GameData().itemState.slicedtomato.itemState);
            // The carrots again, now accepted, cut with knife3, the knife handed out after knife2
            // was used.
            Host.Drop(Rig.Item("item_carrots"), board);
            Host.Run(1f);
            Host.Drop(Rig.Item("item_kitchenknife3"), board);
            Host.Run(6f);
            var st = _GameSaveLoad.GameData().itemState;
            Assert.Equal(new[] { "NeedSlicedTomato", "NeedSlicedCarrot" }, new[] { st.slicedtomato.useFor, st.slicedcarrot.useFor });
            // Both knives end Used1.
            Assert.Equal(new[] { ItemState.Used1, ItemState.Used1 }, new[] { st.knife2.itemState, st.knife3.itemState });
            Assert.Equal("item_sliced_tomato,item_sliced_carrot", _GameSaveLoad.GameData().itemCollected);
            // Once both vegetables are cut, the board pop-up trigger is hidden.
            Assert.True(scene.popUp[2].IsHidden());
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void E32_Scene32_AClickWhileDraggingLeavesTheItemToTake()
        {
            // Only the merged item is held, so it can be dragged; the basket is the item taken.
            Rig.PlayerIn("Scene 32", "item_merged");
            Rig.Items("item_basket");
            var scene = Kitchen();
            Host.Run(2f);
            Rig.UI.objToDrag = Rig.Item("item_merged");
            // A click while dragging leaves the basket at NotAvailable. The same click with
            // nothing dragged then takes it with useFor "NeedBasket", the target in Scene 31.
            Host.Click(scene.itemToGet[0]);
            Rig.UI.objToDrag = null;
            Assert.Equal(ItemState.NotAvailable, _GameSaveLoad.GameData().itemState.basket.itemState);
            Host.Click(scene.itemToGet[0]);
            Host.Run(1.5f);
            Assert.Equal("NeedBasket", _GameSaveLoad.GameData().itemState.basket.useFor);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void E33_Scene33_CandleAxeAndSoupLeadThroughTheDialogsToHansFlashback()
        {
            var p = Rig.PlayerIn("Scene 33", "item_candlelight", "item_axe", "item_tomatosoup");
            // isTask24Triggered is set before building.
            p.isTask24Triggered = true;
            Rig.Have(ref p.itemState.candleWithHolder, "NeedCandleLight");
            Rig.Have(ref p.itemState.axe, "NeedAxe");
            Rig.Have(ref p.itemState.tomatoSoup, "NeedTomatoSoup");
            var scene = Rig.Scene<Scene33>("Scene 33", s =>
            {
                S.Array(s, "popUp", "PopUp Feet");
                // The candle and soup targets are plain root buttons. The axe target lives in
                // "PopUp Feet" next to "cut" and "AnimAxe", which gets an Animation.
                S.Buttons(s, "NeedCandleLight", "NeedTomatoSoup", "HansCorpse");
                S.PopUp(s, "PopUp Feet", "NeedAxe", "cut", "+AnimAxe");
            });
            Host.Run(2f);
            Host.Drop(Rig.Item("item_candlelight"), GameObject.Find("NeedCandleLight"));
            Host.Run(2f);
            // Lighting the candle sets the first Hans dialog flag.
            Assert.True(_GameSaveLoad.GameData().triggerDialogHans1Scene33);
            Host.Click(scene.popUp[0]);
            Host.Run(1f);
            Host.Drop(Rig.Item("item_axe"), GameObject.Find("NeedAxe"));
            Host.Run(4f);
            // The soup target is visible after the axe step, before the soup is dropped.
            Assert.False(S.Find("NeedTomatoSoup").IsHidden());
            Host.Drop(Rig.Item("item_tomatosoup"), GameObject.Find("NeedTomatoSoup"));
            Host.Run(1f);
            var data = _GameSaveLoad.GameData();
            Assert.Equal(new[] { ItemState.Used1, ItemState.Used1, ItemState.Used1 }, new[] { data.itemState.candleWithHolder.itemState, data.itemState.axe.itemState, data.itemState.tomatoSoup.itemState });
            Assert.True(data.triggerDialogHansForSoupScene33);
            Assert.Empty(Host.Errors);
            // Dropping the soup ends in a request for level "Decoy", with MOVIE_NAME_TO_PLAY set
            // to "hans_flashback".
            Assert.Equal(new[] { "Decoy" }, Host.Levels);
            Assert.Equal("hans_flashback", GlobalDefines.Instance.MOVIE_NAME_TO_PLAY);
        }

        /// <summary>
        /// Sets up its own player in Scene 34 and pairs the hairpin with "Minigame Gembok" only
        /// when asked. It then builds two exits, nextLocation[0] "Up1 Location" and [1] "Up2
        /// Location", and clicks Up2. The scene is returned so a test can go on to the other exit.
        /// </summary>
        static Scene34 Crossroads(bool hairpin)
        {
            var p = Rig.PlayerIn("Scene 34");
            if (hairpin) Rig.Have(ref p.itemState.hairpin, "Minigame Gembok");
            var scene = Rig.Scene<Scene34>("Scene 34", s => Rig.Exits(s, "Up1 Location", "Up2 Location"));
            Host.Run(2f);
            Host.Click(scene.nextLocation[1]);
            Host.Run(1f);
            return scene;
        }

        [Fact]
        public void E34_Scene34_WithTheHairpinTheWayToTheChurchOpens()
        {
            // With the hairpin, the Up2 click asks for "Scene 41".
            Crossroads(true);
            Assert.Empty(Host.Errors);
            Assert.Equal(new[] { "Scene 41" }, Host.Levels);
        }

        [Fact]
        public void E34_Scene34_TheChurchIsBlockedUntilTheHairpin()
        {
            var scene = Crossroads(false);
            // Without the hairpin, the Up2 click shows the static comment "prevent_to_church" and
            // Host.Levels stays empty.
            S.Static("prevent_to_church");
            Assert.Empty(Host.Levels);
            // nextLocation[0], "Up1 Location", is still open and leads to "Scene 35".
            Host.Click(scene.nextLocation[0]);
            Host.Run(1f);
            Assert.Empty(Host.Errors);
            Assert.Equal(new[] { "Scene 35" }, Host.Levels);
        }

        [Fact]
        public void E35_Scene35_TheGardenShearCutsTheBushOnToScene36()
        {
            var p = Rig.PlayerIn("Scene 35", "item_garden_shear_result2");
            // isTask29Triggered is set first.
            p.isTask29Triggered = true;
            // The drop target "annie_outside_house" is the first button of the bush pop-up, the
            // same name Scene 28 gives as useFor.
            Rig.Have(ref p.itemState.gardenShearWithGloves2, "annie_outside_house");
            var scene = Rig.Scene<Scene35>("Scene 35", s =>
            {
                Rig.Exits(s, "Bottom Location", "Up Location");
                S.Array(s, "popUp", "PopUp Bush");
                S.Bg(s, "door_open");
                // "*anim_bushes" is a UIButtonMelvato; "anim_gardenshears" is plain.
                S.PopUp(s, "PopUp Bush", "annie_outside_house", "*anim_bushes", "anim_gardenshears");
            });
            Host.Run(2f);
            // Up Location's collider is off at the start and has to be on after the bush is cut.
            Assert.False(scene.nextLocation[1].GetComponent<BoxCollider>().enabled);
            Host.Click(scene.popUp[0]);
            Host.Run(1f);
            Host.Drop(Rig.Item("item_garden_shear_result2"), GameObject.Find("annie_outside_house"));
            Host.Run(4f);
            Assert.Equal(ItemState.Used1, _GameSaveLoad.GameData().itemState.gardenShearWithGloves2.itemState);
            Assert.True(scene.popUp[0].IsHidden());
            Assert.True(scene.nextLocation[1].GetComponent<BoxCollider>().enabled);
            Host.Click(scene.nextLocation[1]);
            Host.Run(1f);
            Assert.Empty(Host.Errors);
            Assert.Equal(new[] { "Scene 36" }, Host.Levels);
        }

        [Fact]
        public void E36_Scene36_TheDoorOpensAndTheTongsPullOutTheChiselHandle()
        {
            Rig.PlayerIn("Scene 36");
            // tongs, tongs2 and chiselhandle are all listed; the tongs are taken from the scene
            // first.
            Rig.Items("item_tongs", "item_tongs2", "item_chiselhandle");
            var scene = Rig.Scene<Scene36>("Scene 36", s =>
            {
                Rig.Exits(s, "Bottom Location", "Up Location");
                S.Array(s, "popUp", "PopUp HoleDoor");
                // The single itemToGet button, "tongs", starts hidden.
                S.Array(s, "itemToGet", "tongs")[0].Hide(true);
                // On the background, "DoorOpen" becomes a UIButtonMelvato and "btDoorOpen" is the
                // button clicked to open the door.
                S.Bg(s, "*DoorOpen", "btDoorOpen");
                S.PopUp(s, "PopUp HoleDoor", "NeedTong", "+AnimTongs", "chiselhandle");
            });
            Host.Run(2f);
            Assert.False(scene.nextLocation[1].GetComponent<BoxCollider>().enabled);
            // Clicking btDoorOpen sets openDoorScene36 and enables Up Location's collider.
            Host.Click(S.Find("btDoorOpen"));
            Host.Run(1f);
            Assert.True(_GameSaveLoad.GameData().openDoorScene36);
            Assert.True(scene.nextLocation[1].GetComponent<BoxCollider>().enabled);

            // The tongs are taken before the hole pop-up is opened.
            Host.Click(scene.itemToGet[0]);
            Host.Run(1.5f);
            Host.Click(scene.popUp[0]);
            Host.Run(1f);
            Host.Drop(Rig.Item("item_tongs"), GameObject.Find("NeedTong"));
            Host.Run(2.5f);
            var st = _GameSaveLoad.GameData().itemState;
            // The tongs are used; tongs2 and the chisel handle are obtained.
            Assert.Equal(new[] { ItemState.Used1, ItemState.Obtained, ItemState.Obtained }, new[] { st.tongs.itemState, st.tongs2.itemState, st.chiselHandle.itemState });
            // chiselHandle's useFor "chiselblade" is the target the Scene 40 test pairs it with.
            Assert.Equal("chiselblade", st.chiselHandle.useFor);
            // The taken tongs do not appear in the list; tongs2 and chiselhandle do.
            Assert.Equal("item_tongs2,item_chiselhandle", _GameSaveLoad.GameData().itemCollected);
            Assert.True(scene.popUp[0].IsHidden());
            Host.Click(scene.nextLocation[1]);
            Host.Run(1f);
            Assert.Empty(Host.Errors);
            Assert.Equal(new[] { "Scene 37" }, Host.Levels);
        }

        /// <summary>
        /// Pairs the scraper with "wall" and the pencil with "note" on the caller's player before
        /// building, so both Scene 37 tests start alike. The vase pop-up lists wall, animWall
        /// (UIButtonMelvato), anim_wallscraper (Animation), note (UIButtonMelvato), pencil
        /// (Animation), codeBlank and pianokey2.
        /// </summary>
        static Scene37 LivingRoom(SaveStructure.GameItems p)
        {
            Rig.Have(ref p.itemState.wallscraper, "wall");
            Rig.Have(ref p.itemState.pencil, "note");
            return Rig.Scene<Scene37>("Scene 37", s =>
            {
                S.Array(s, "popUp", "PopUp Vase");
                S.Bg(s, "HOG Annie Living Room");
                S.PopUp(s, "PopUp Vase", "wall", "*animWall", "+anim_wallscraper", "*note", "+pencil", "codeBlank", "pianokey2");
            });
        }

        /// <summary>
        /// Opens the vase pop-up and scrapes the wall, with the waits the following drops rely on.
        /// The code blank test repeats these steps inline because it drops the blank before the
        /// scraper.
        /// </summary>
        static void Scrape(Scene37 scene)
        {
            Host.Run(2f);
            Host.Click(scene.popUp[0]);
            Host.Run(1f);
            Host.Drop(Rig.Item("item_wallscraper"), GameObject.Find("wall"));
            Host.Run(3f);
        }

        [Fact]
        public void E37_Scene37_WallScraperCodeBoxAndPencilGiveTheCodePaper()
        {
            var p = Rig.PlayerIn("Scene 37", "item_wallscraper", "item_codebox2", "item_pencil");
            // codeBox2 is also paired with "wall".
            Rig.Have(ref p.itemState.codeBox2, "wall");
            Rig.Items("item_codepaper");
            var scene = LivingRoom(p);
            Scrape(scene);
            Host.Drop(Rig.Item("item_codebox2"), GameObject.Find("wall"));
            Host.Run(1f);
            Host.Drop(Rig.Item("item_pencil"), GameObject.Find("note"));
            Host.Run(7f);
            var st = _GameSaveLoad.GameData().itemState;
            // The scraper ends Used2, codeBox2 Used1, and the code paper Obtained with useFor
            // "paper".
            Assert.Equal(new[] { ItemState.Used2, ItemState.Used1, ItemState.Obtained }, new[] { st.wallscraper.itemState, st.codeBox2.itemState, st.codePaper.itemState });
            Assert.Equal("paper", st.codePaper.useFor);
            Assert.Equal("item_codepaper", _GameSaveLoad.GameData().itemCollected);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void E37_Scene37_TheCodeBlankGoesOnTheWallOnlyOnceItIsScraped()
        {
            var p = Rig.PlayerIn("Scene 37", "item_codeblank", "item_wallscraper", "item_pencil");
            Rig.Have(ref p.itemState.codeBlank, "wall");
            Rig.Items("item_codebox1");
            var scene = LivingRoom(p);
            Host.Run(2f);
            Host.Click(scene.popUp[0]);
            Host.Run(1f);
            Host.Drop(Rig.Item("item_codeblank"), GameObject.Find("wall"));
            // The code blank dropped before the wall is scraped is refused: checked with no wait,
            // it is still Obtained.
            Assert.Equal(ItemState.Obtained, _GameSaveLoad.GameData().itemState.codeBlank.itemState);
            Host.Drop(Rig.Item("item_wallscraper"), GameObject.Find("wall"));
            Host.Run(3f);
            Host.Drop(Rig.Item("item_codeblank"), GameObject.Find("wall"));
            Host.Run(1f);
            Host.Drop(Rig.Item("item_pencil"), GameObject.Find("note"));
            Host.Run(7f);
            var st = _GameSaveLoad.GameData().itemState;
            // After scraping, placing the blank and using the pencil, codeBlank ends Used3 and
            // codeBox1 is handed out.
            Assert.Equal(new[] { ItemState.Used3, ItemState.Obtained }, new[] { st.codeBlank.itemState, st.codeBox1.itemState });
            // item_pencil is listed as collected here, after item_codebox1.
            Assert.Equal("item_codebox1,item_pencil", _GameSaveLoad.GameData().itemCollected);
            Assert.Empty(Host.Errors);
        }

        /// <summary>
        /// Builds Scene 38 with popUp[0] "PopUp AnnieTable" and [1] "PopUp Brankas". The table
        /// holds [0] tableAnnie to [7] animPencil, with [6] sedativemeat. The safe holds [0]
        /// rotate, [1] safetybox_open, [2] diamond, [3] pianokey3, then '*sign0' to '*sign5' at [4]
        /// to [9]. itemToGet becomes { sedativemeat, diamond, pianokey3 }.
        /// </summary>
        static Scene38 Office()
        {
            return Rig.Scene<Scene38>("Scene 38", s =>
            {
                S.Array(s, "popUp", "PopUp AnnieTable", "PopUp Brankas");
                S.Bg(s, "bgPencil", "bgStamp", "bgSteak", "bgDiamond", "bgPianokey", "BrankasOpen", "bgCodePaper");
                // An Animation on "AnimKursi" in the background panel.
                Rig.At<Animation>(s, "Background Manager/Panel Background/AnimKursi");
                UIButton[] table = S.PopUp(s, "PopUp AnnieTable", "tableAnnie", "*note", "steak", "sedativepills", "+stamp", "sedativepowder", "sedativemeat", "animPencil");
                UIButton[] safe = S.PopUp(s, "PopUp Brankas", new[] { "rotate", "safetybox_open", "diamond", "pianokey3" }.Concat(Enumerable.Range(0, 6).Select(i => "*sign" + i)).ToArray());
                S.Set(s, "itemToGet", table[6], safe[2], safe[3]);
            });
        }

        /// <summary>Turns the safe's dial to the digit (36 degrees each) and lets go, as a press, a drag and a release.</summary>
        static void Dial(int digit)
        {
            // Worked example for digit 9 with the dial at 0. by = 324, so from = -170 and steps =
            // ceil(324 / 30) = 11. The pointer presses at -170 degrees and drags in 11 steps of
            // about 29.5 degrees to 154.
            UIButton dial = S.Find("rotate");
            // by is the signed turn from the current angle, which localEulerAngles.z gives in 0 to
            // 360, so digit 0 turns by -z. Positive turns start at -170 and negative ones at 170,
            // so every sweep stays between -190 and 190 degrees.
            float by = digit * 36 - dial.transform.localEulerAngles.z, from = by > 0 ? -170f : 170f;
            Vector3 c = dial.transform.position;
            // at(a) is the point 100 units from the dial's position at angle a degrees, counted
            // from the x axis, then shifted by half the screen width and height.
            Func<float, Vector3> at = a => new Vector3(c.x + 100f * (float)Math.Cos(a * Math.PI / 180) + Screen.width / 2, c.y + 100f * (float)Math.Sin(a * Math.PI / 180) + Screen.height / 2, 0f);
            // The press sets origPos once, at the start of the arc; the drags below only move
            // devicePos.
            var ptr = new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.PRESS, targetObj = dial, active = true, origPos = at(from) };
            dial.OnInput(ref ptr);
            // Rounding |by| / 30 up keeps each drag step at or under 30 degrees. A by of 0 gives
            // no drag at all, only the press and the release.
            int steps = (int)Math.Ceiling(Math.Abs(by) / 30f);
            for (int k = 1; k <= steps; k++)
            {
                ptr.evt = POINTER_INFO.INPUT_EVENT.DRAG;
                // With k running up to steps, the last drag lands exactly on from + by.
                ptr.devicePos = at(from + by * k / steps);
                dial.OnInput(ref ptr);
            }
            ptr.evt = POINTER_INFO.INPUT_EVENT.RELEASE;
            dial.OnInput(ref ptr);
            // One unit after the release before the next digit is dialled.
            Host.Run(1f);
        }

        [Fact]
        public void E38_Scene38_MeatPillsAndStampMakeTheSedativeMeat()
        {
            var p = Rig.PlayerIn("Scene 38", "item_meat", "item_sedative_pills", "item_stamp");
            // The meat and the pills both go on "tableAnnie"; the stamp's target "sedativepills"
            // is the name of a table button.
            Rig.Have(ref p.itemState.meat, "tableAnnie");
            Rig.Have(ref p.itemState.sedativepills, "tableAnnie");
            Rig.Have(ref p.itemState.stamp, "sedativepills");
            Rig.Items("item_sedativepowder", "item_sedativemeat");
            var scene = Office();
            Host.Run(2f);
            Host.Click(scene.popUp[0]);
            Host.Run(1f);
            // Three drops back to back, meat and pills on the table and the stamp on the pills,
            // followed by one 4-unit wait.
            Host.Drop(Rig.Item("item_meat"), GameObject.Find("tableAnnie"));
            Host.Drop(Rig.Item("item_sedative_pills"), GameObject.Find("tableAnnie"));
            Host.Drop(Rig.Item("item_stamp"), GameObject.Find("sedativepills"));
            Host.Run(4f);
            // The powder is dropped on the steak, and the sedative meat, itemToGet[0], is clicked
            // with no wait between.
            Host.Drop(Rig.Item("item_sedativepowder"), GameObject.Find("steak"));
            Host.Click(scene.itemToGet[0]);
            Host.Run(1.5f);
            var st = _GameSaveLoad.GameData().itemState;
            // The meat ends Used3, the pills Used2, and the powder and sedative meat Used1.
            Assert.Equal(new[] { ItemState.Used3, ItemState.Used2, ItemState.Used1, ItemState.Used1 }, new[] { st.meat.itemState, st.sedativepills.itemState, st.sedativepowder.itemState, st.sedativemeat.itemState });
            // useFor "dog" is the target the Scene 39 test pairs the sedative meat with.
            Assert.Equal("dog", st.sedativemeat.useFor);
            Assert.Equal("item_sedativemeat", _GameSaveLoad.GameData().itemCollected);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void E38_Scene38_TheSafeDialOpensOnTheDiamondAndThePianoKey()
        {
            Rig.PlayerIn("Scene 38");
            Rig.Items("item_diamond", "item_pianokey3");
            var scene = Office();
            Host.Run(2f);
            Host.Click(scene.popUp[1]);
            Host.Run(1f);
            // The six digits are 9, 8, 5, 4, 7 and 3, each turned and released through Dial.
            foreach (int digit in new[] { 9, 8, 5, 4, 7, 3 }) Dial(digit);
            Host.Run(1f);
            // The full code sets the diamond's useFor to "brankasOpen"; taking the diamond then
            // changes it.
            Assert.Equal("brankasOpen", _GameSaveLoad.GameData().itemState.diamond.useFor);
            // Both items are clicked with no wait between them.
            Host.Click(scene.itemToGet[1]);
            Host.Click(scene.itemToGet[2]);
            Host.Run(1.5f);
            var st = _GameSaveLoad.GameData().itemState;
            // pianokey3's useFor "emptyTuts3" is the slot the Scene 21 test places it in.
            Assert.Equal(new[] { "item_glass_cutter", "emptyTuts3" }, new[] { st.diamond.useFor, st.pianokey3.useFor });
            Assert.Equal("item_diamond,item_pianokey3", _GameSaveLoad.GameData().itemCollected);
            // With both items taken, the safe pop-up trigger is hidden.
            Assert.True(scene.popUp[1].IsHidden());
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void E38_Scene38_AWrongDigitSetsTheDialBack()
        {
            Rig.PlayerIn("Scene 38");
            var scene = Office();
            Host.Run(2f);
            Host.Click(scene.popUp[1]);
            Host.Run(1f);
            // 9 then 1, a wrong second digit.
            Dial(9);
            Dial(1);
            Host.Run(1f);
            // The diamond's useFor stays the empty string.
            Assert.Equal(string.Empty, _GameSaveLoad.GameData().itemState.diamond.useFor);
            // An exact float comparison: the dial is back at 0 after the wrong digit.
            Assert.Equal(0f, S.Find("rotate").transform.localEulerAngles.z);
            // The full code entered from the start after the reset then opens the safe.
            foreach (int digit in new[] { 9, 8, 5, 4, 7, 3 }) Dial(digit);
            Host.Run(1f);
            Assert.Equal("brankasOpen", _GameSaveLoad.GameData().itemState.diamond.useFor);
            Assert.Empty(Host.Errors);
        }

        /// <summary>
        /// Sets isTriggerTask30 on the caller's player and saves before building Scene 39. The
        /// exits are [0] Right, [1] Up and [2] Left, and the pop-ups are [0] Door and [1]
        /// MusicStand. "PopUp HansLetter" is both a button inside the music stand pop-up and a
        /// pop-up of its own holding "hansLetter", while another "hansLetter" sits on the
        /// background.
        /// </summary>
        static Scene39 Hall(SaveStructure.GameItems p)
        {
            p.isTriggerTask30 = true;
            _GameSaveLoad.Save();
            return Rig.Scene<Scene39>("Scene 39", s =>
            {
                Rig.Exits(s, "Right Location", "Up Location", "Left Location");
                S.Array(s, "popUp", "PopUp Door", "PopUp MusicStand");
                // A SuperSprite is attached at "dog/dogSuper" before the "dog" button is made.
                Rig.At<SuperSprite>(s, "dog/dogSuper");
                S.Button(s, "dog");
                S.Bg(s, "hansLetter", "musicsheet2");
                S.PopUp(s, "PopUp Door", "annie_bedroom_door", "+glasscutter", "doorknot");
                S.PopUp(s, "PopUp MusicStand", "PopUp HansLetter");
                S.PopUp(s, "PopUp HansLetter", "hansLetter");
            });
        }

        [Fact]
        public void E39_Scene39_TheMeatKnocksOutTheDogAndTheGlassCutterOpensTheWayToScene40()
        {
            var p = Rig.PlayerIn("Scene 39", "item_sedativemeat", "item_glass_cutter_diamond_result");
            // Pairs the sedative meat with "dog" and the glass cutter with "annie_bedroom_door",
            // the first button of the door pop-up.
            Rig.Have(ref p.itemState.sedativemeat, "dog");
            Rig.Have(ref p.itemState.glassCutterWithDiamond, "annie_bedroom_door");
            var scene = Hall(p);
            Host.Run(2f);
            Host.Drop(Rig.Item("item_sedativemeat"), GameObject.Find("dog"));
            Host.Run(5f);
            // After 5 units the meat is Used2.
            Assert.Equal(ItemState.Used2, _GameSaveLoad.GameData().itemState.sedativemeat.itemState);
            Host.Click(scene.popUp[0]);
            Host.Run(1f);
            Host.Drop(Rig.Item("item_glass_cutter_diamond_result"), GameObject.Find("annie_bedroom_door"));
            Host.Run(7f);
            Assert.Equal(ItemState.Used1, _GameSaveLoad.GameData().itemState.glassCutterWithDiamond.itemState);
            // After the glass cutter, doorClose is hidden and the Up exit's collider is on.
            Assert.True(scene.doorClose.IsHidden());
            Assert.True(scene.nextLocation[1].GetComponent<BoxCollider>().enabled);
            Host.Click(scene.nextLocation[1]);
            Host.Run(1f);
            Assert.Empty(Host.Errors);
            Assert.Equal(new[] { "Scene 40" }, Host.Levels);
        }

        [Fact]
        public void E39_Scene39_TheDogAndHansLetterAnswerAClick()
        {
            // Hall receives the player directly; nothing is held.
            var scene = Hall(Rig.PlayerIn("Scene 39"));
            Host.Run(2f);
            // Clicking the dog without the meat must show "need_sedative_meat", checked with no
            // wait.
            Host.Click(S.Find("dog"));
            S.Comment("need_sedative_meat");
            Host.Click(scene.popUp[1]);
            Host.Run(1f);
            // S.Find by the bare name "PopUp HansLetter" picks the button of that name.
            Host.Click(S.Find("PopUp HansLetter"));
            Host.Run(1f);
            // A full path picks the letter inside its own pop-up, since the name "hansLetter" is
            // also used on the background.
            Host.Click(S.Find("PopUp HansLetter Manager/Panel PopUp/hansLetter"));
            Host.Run(1f);
            Assert.True(_GameSaveLoad.GameData().udAmbilHansLetterScene39);
            // The background letter, also found by full path, is hidden once the letter is taken,
            // and udAmbilHansLetterScene39 is set.
            Assert.True(S.Find("Scene 39/Background Manager/Panel Background/hansLetter").IsHidden());
            Assert.Empty(Host.Errors);
        }

        /// <summary>
        /// Sets three flags on the caller's player and saves before building Scene 40, with
        /// popUp[0] FloorBedroom, [1] BedAnnie and [2] Canvas. The bed pop-up holds item1 to item5
        /// for Move, chiselblade (UIButtonMelvato), glue (Animation) and chisel_blade_result. Floor
        /// buttons [2] casketkey and [3] pianokey1 become itemToGet.
        /// </summary>
        static Scene40 Bedroom(SaveStructure.GameItems p)
        {
            p.triggerAnnie1FlashBackScene40 = p.triggerJessicaCommentAfterFlashBackScene40 = p.isTriggerTask32 = true;
            _GameSaveLoad.Save();
            return Rig.Scene<Scene40>("Scene 40", s =>
            {
                S.Array(s, "popUp", "PopUp FloorBedroom", "PopUp BedAnnie", "PopUp Canvas");
                S.Bg(s, "floorOpen", "pianoKey", "casketKey", "ripped", "musicsheet", "HOG Dressing Table");
                S.PopUp(s, "PopUp BedAnnie", "item1", "item2", "item3", "item4", "item5", "*chiselblade", "+glue", "chisel_blade_result");
                UIButton[] floor = S.PopUp(s, "PopUp FloorBedroom", "Cover1", "Cover2", "casketkey", "pianokey1", "+anim_chisel_blade");
                S.Set(s, "itemToGet", floor[2], floor[3]);
            });
        }

        /// <summary>
        /// Clicks the bed items in the given order with no wait between clicks and one 1-unit wait
        /// after all of them.
        /// </summary>
        static void Move(params int[] items)
        {
            foreach (int i in items) Host.Click(S.Find("item" + i));
            Host.Run(1f);
        }

        [Fact]
        public void E40_Scene40_BedItemsGlueAndHandleMakeTheChiselThatOpensTheFloorOnTheCasketKey()
        {
            var p = Rig.PlayerIn("Scene 40", "item_glue", "item_chiselhandle");
            Rig.Have(ref p.itemState.superGlue, "chiselblade");
            Rig.Have(ref p.itemState.chiselHandle, "chiselblade");
            Rig.Items("item_chisel_blade_result", "item_casketkey");
            var scene = Bedroom(p);
            Host.Run(2f);
            Host.Click(scene.popUp[1]);
            Host.Run(1f);
            // 3, 4, 5, 2, 1 is an order the bed accepts; udGeserBantalScene40 is set once all five
            // have moved.
            Move(3, 4, 5, 2, 1);
            Assert.True(_GameSaveLoad.GameData().udGeserBantalScene40);
            // The glue and then the handle go on "chiselblade", after which the chisel's useFor is
            // "Cover1".
            Host.Drop(Rig.Item("item_glue"), GameObject.Find("chiselblade"));
            Host.Run(2.5f);
            Host.Drop(Rig.Item("item_chiselhandle"), GameObject.Find("chiselblade"));
            Host.Run(1.5f);
            Assert.Equal("Cover1", _GameSaveLoad.GameData().itemState.chisel.useFor);
            // preventClick is clicked before the floor pop-up is opened.
            Host.Click(scene.preventClick);
            Host.Run(1f);
            Host.Click(scene.popUp[0]);
            Host.Run(1f);
            // The chisel blade result goes on "Cover1"; after 3 units the casket key,
            // itemToGet[0], is taken.
            Host.Drop(Rig.Item("item_chisel_blade_result"), GameObject.Find("Cover1"));
            Host.Run(3f);
            Host.Click(scene.itemToGet[0]);
            Host.Run(1.5f);
            var st = _GameSaveLoad.GameData().itemState;
            Assert.Equal(new[] { ItemState.Used2, ItemState.Used1, ItemState.Used1, ItemState.Obtained }, new[] { st.superGlue.itemState, st.chiselHandle.itemState, st.chisel.itemState, st.casketkey.itemState });
            // useFor "jewerlybox" is the target the Scene 23 test pairs the casket key with.
            Assert.Equal("jewerlybox", st.casketkey.useFor);
            Assert.Equal("item_casketkey", _GameSaveLoad.GameData().itemCollected);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void E40_Scene40_TheBedItemsMoveOnlyTopFirst()
        {
            var scene = Bedroom(Rig.PlayerIn("Scene 40"));
            Host.Run(2f);
            Host.Click(scene.popUp[1]);
            Host.Run(1f);
            // item1's start position is kept so a refused move can be checked.
            Vector3 start = S.Find("item1").transform.localPosition;
            // Moving item1 first is refused, and the comment "move_item_above_first" is shown.
            Move(1);
            S.Comment("move_item_above_first");
            // Item 2 before item 3 is refused, so the comment shows again. Item 3, clicked after 2
            // in the same call, is never clicked later, yet all five items have moved by the end.
            Move(2, 3);
            S.Comment("move_item_above_first");
            Move(1);
            // An exact Vector3 comparison: item1 has not moved.
            Assert.Equal(start, S.Find("item1").transform.localPosition);
            // With item 3 already moved, 4, 2 and 5 go through, but the flag stays false while
            // item1 is still in place.
            Move(4, 2, 5);
            Assert.False(_GameSaveLoad.GameData().udGeserBantalScene40);
            Move(1);
            Assert.True(_GameSaveLoad.GameData().udGeserBantalScene40);
            // item1's end position is compared exactly with (311, 105, -3).
            Assert.Equal(new Vector3(311f, 105f, -3f), S.Find("item1").transform.localPosition);
            Assert.Empty(Host.Errors);
        }

        // Builds what a scene's level holds: marked buttons at a path, pop-ups holding them, the controller's arrays; and checks the comments.
        private static class S
        {
            /// <summary>A button at the path under the level root; a name marked '*' is a UIButtonMelvato, '+' a button with an Animation ("*+x": both).</summary>
            public static UIButton Button(SceneBase s, string path)
            {
                int cut = path.LastIndexOf('/') + 1;
                // Only leading marks count; a '*' or '+' later in the name stays part of it.
                string marks = new string(path.Substring(cut).TakeWhile(c => c == '*' || c == '+').ToArray());
                // Removing marks.Length characters at cut strips exactly the leading marks and
                // leaves the folders before them untouched.
                path = path.Remove(cut, marks.Length);
                // The Animation is attached before the button component, at the same stripped
                // path.
                if (marks.Contains('+')) Rig.At<Animation>(s, path);
                return marks.Contains('*') ? Rig.At<UIButtonMelvato>(s, path) : Rig.At<UIButton>(s, path);
            }

            /// <summary>Buttons on the level's background panel "Background Manager/Panel Background".</summary>
            public static void Bg(SceneBase s, params string[] names) { foreach (string n in names) Button(s, "Background Manager/Panel Background/" + n); }

            /// <summary>
            /// A path that finds no object makes GameObject.Find return null, and the GetComponent
            /// call then throws.
            /// </summary>
            public static UIButton Find(string path) { return GameObject.Find(path).GetComponent<UIButton>(); }

            /// <summary>A frame animation (anim code 0) for a UIButtonMelvato the scene plays.</summary>
            public static UIButtonMelvato Anim(UIButtonMelvato button)
            {
                // One anim code entry, "anim", whose animCode text "1,2,3" matches the list { 1,
                // 2, 3 } in animCodeExecute.
                button.AnimasiAnimCode.Add(new AnimCodeCls { name = "anim", animCode = "1,2,3", animCodeExecute = new System.Collections.Generic.List<int> { 1, 2, 3 } });
                return button;
            }

            public static void Buttons(SceneBase s, params string[] names) { foreach (string n in names) Button(s, n); }

            /// <summary>A pop-up "name Manager/Panel PopUp" under the level root, holding the buttons named (see Button).</summary>
            public static UIButton[] PopUp(SceneBase s, string name, params string[] buttons)
            {
                // The pop-up is made first, then each button at "name Manager/Panel PopUp/" plus
                // the button name, with marks handled by Button. The returned array keeps the
                // given order, which the builders index into.
                Rig.PopUp(s, name);
                return buttons.Select(b => Button(s, name + " Manager/Panel PopUp/" + b)).ToArray();
            }

            /// <summary>Points one of the controller's array fields at objects the level holds.</summary>
            public static void Set<T>(Component owner, string field, params T[] items)
            {
                // The field must be public and per-instance, otherwise GetField returns null and
                // the SetValue call throws. The array is stored as passed, so T[] has to fit the
                // field's type.
                owner.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public).SetValue(owner, items);
            }

            /// <summary>Fills one of the controller's button arrays with buttons of these names under the controller.</summary>
            public static UIButton[] Array(SceneBase scene, string field, params string[] names)
            {
                // Element i of the field gets names[i], and the array length is names.Length.
                return Rig.Array<UIButton>(scene, field, names.Length, i => names[i]);
            }

            /// <summary>The comment (or the static comment) shows the text of this key.</summary>
            public static void Comment(string key) { Assert.Equal(TextManager.GetText(key, true), Rig.UI.showComment.textShow.Text); }

            /// <summary>
            /// The same exact-text check as Comment, made against showStaticComment instead of
            /// showComment.
            /// </summary>
            public static void Static(string key) { Assert.Equal(TextManager.GetText(key, true), Rig.UI.showStaticComment.textShow.Text); }
        }
    }
}
