using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // E21-E40: the location scenes Scene21 to Scene40, each started on its level root inside the "User Interface".
    public class Scenes21To40Tests
    {
        static Scene21 Piano(params string[] items)
        {
            return S.Scene<Scene21>("Scene 21", s =>
            {
                S.Locations(s, "Left Location");
                S.Array(s, "popUp", "PopUp PianoOffice");
                S.Array(s, "closePopUp", "Close PopUp");
                S.Buttons("Scene 21", "FurnitureLightOn", "HallwayLight", "key_1", "key_3", "key_6", "LampLightOff", "LampLightOn",
                          "Music_Sheet_1", "Music_Sheet_2", "SlidedBookcase");
                foreach (string n in new[] { "asep1", "asep2", "asep3", "Star1", "Star2" }) S.At<ParticleEmitter>("Scene 21/Particle/Particle_Solve/" + n);
                string panel = S.PopUp("Scene 21", "PopUp PianoOffice", "emptyTuts3");
                for (int i = 0; i < 11; i++) S.At<UIButtonMelvato>(panel + "/sign" + i);
                for (int i = 0; i < 7; i++) S.Button(panel + "/tuts" + i);
            });
        }

        static readonly int[] tune = { 6, 0, 2, 5, 4, 1, 3, 0, 1, 4, 6 };

        static void Play(params int[] keys)
        {
            foreach (int key in keys) Host.Click(GameObject.Find("tuts" + key).GetComponent<UIButton>());
        }

        [Fact]
        public void E21_Scene21_PianoKeyAndTheTuneOpenTheWayToScene22()
        {
            var p = S.Player("Scene 21", "item_pianokey3");
            ref var st = ref p.itemState;
            st.musicsheet1.itemState = st.musicsheet2.itemState = st.pianokey1.itemState = st.pianokey2.itemState = ItemState.Used1;
            st.pianokey3.itemState = ItemState.Obtained;
            st.pianokey3.useFor = "emptyTuts3";
            _GameSaveLoad.Save();
            var scene = Piano();
            Host.Run(2f);

            Host.Click(scene.popUp[0]);
            Host.Run(1f);
            Host.Drop(S.Item("item_pianokey3"), GameObject.Find("emptyTuts3"));
            Host.Run(1f);
            Assert.Equal(ItemState.Used1, _GameSaveLoad.GameData().itemState.pianokey3.itemState);
            Assert.Equal(string.Empty, _GameSaveLoad.GameData().itemCollected);

            Play(tune);
            Host.Run(20f);
            Assert.Equal(ItemState.Used2, _GameSaveLoad.GameData().itemState.musicsheet1.itemState);
            Assert.True(scene.nextLocation[0].GetComponent<BoxCollider>().enabled);
            Host.Click(scene.nextLocation[0]);
            Host.Run(1f);
            Assert.Empty(Host.Errors);
            Assert.Equal(new[] { "Scene 22" }, Host.Levels);
        }

        [Fact]
        public void E21_Scene21_AWrongNoteEndsTheTuneAndItStartsAgain()
        {
            var p = S.Player("Scene 21");
            ref var st = ref p.itemState;
            st.musicsheet1.itemState = st.musicsheet2.itemState = st.pianokey1.itemState = st.pianokey2.itemState = st.pianokey3.itemState = ItemState.Used1;
            _GameSaveLoad.Save();
            var scene = Piano();
            Host.Run(2f);
            Host.Click(scene.popUp[0]);
            Host.Run(1f);

            Play(6, 0, 2, 5, 4, 1, 3, 0, 1, 4, 5);
            Host.Run(2f);
            Assert.Equal(ItemState.Used1, _GameSaveLoad.GameData().itemState.musicsheet1.itemState);
            Play(6, 5);
            Host.Run(2f);
            Play(tune);
            Host.Run(2f);
            Assert.Empty(Host.Errors);
            Assert.Equal(ItemState.Used2, _GameSaveLoad.GameData().itemState.musicsheet1.itemState);
        }

        [Fact]
        public void E22_Scene22_MatchesLightTheCandlesAndOpenTheHOG()
        {
            var p = S.Player("Scene 22", "item_matches5");
            S.Have(ref p.itemState.matches5, "NeedMatches");
            var scene = S.Scene<Scene22>("Scene 22", s =>
            {
                s.needMatches.name = "NeedMatches";
                S.Locations(s, "Bottom Location", "Up Location");
                S.Bg("Scene 22", "HOG Secret Room");
            });
            Host.Run(2f);
            Assert.False(scene.nextLocation[1].GetComponent<BoxCollider>().enabled);

            Host.Drop(S.Item("item_matches5"), scene.needMatches.gameObject);
            Host.Run(2f);
            Assert.Equal(ItemState.Used1, _GameSaveLoad.GameData().itemState.matches5.itemState);
            Assert.True(scene.nextLocation[1].GetComponent<BoxCollider>().enabled);
            Host.Click(S.Find("HOG Secret Room"));
            Host.Run(1f);
            Assert.Empty(Host.Errors);
            Assert.Equal(new[] { "HOG Secret Room" }, Host.Levels);
            Assert.Equal(GameMode.onHOG, GlobalDefines.Instance.GAME_MODE);
        }

        [Fact]
        public void E23_Scene23_CasketKeyOpensTheCasketForTheLettersAndTheHairpin()
        {
            var p = S.Player("Scene 23", "item_casketkey");
            S.Have(ref p.itemState.casketkey, "jewerlybox");
            Rig.Items("item_hairpin");
            var scene = S.Scene<Scene23>("Scene 23", s =>
            {
                S.Array(s, "popUp", "PopUp Casket");
                S.Bg("Scene 23", "bg_casket_open");
                S.PopUp("Scene 23", "PopUp Casket", "*key", "casketopen", "letter", "piecepaper", "hairpin", "letter_notes", "letter_owner", "jewerlybox");
            });
            Host.Run(2f);
            Host.Click(scene.popUp[0]);
            Host.Run(1f);
            Host.Drop(S.Item("item_casketkey"), GameObject.Find("jewerlybox"));
            Host.Run(3f);
            Assert.Equal(ItemState.Used1, _GameSaveLoad.GameData().itemState.casketkey.itemState);

            foreach (string n in new[] { "letter", "hairpin", "letter_notes", "piecepaper" })
            {
                Host.Click(S.Find(n));
                Host.Run(1f);
            }
            var data = _GameSaveLoad.GameData();
            Assert.Equal(ItemState.Obtained, data.itemState.hairpin.itemState);
            Assert.Equal("Minigame Gembok", data.itemState.hairpin.useFor);
            Assert.Equal("item_hairpin", data.itemCollected);
            Assert.True(data.udAmbilLetterOwnerScene23 && data.udAmbilLetterNotesScene23 && data.udAmbilPieceScene23);
            Assert.False(scene.popUp[0].GetComponent<BoxCollider>().enabled);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void E24_Scene24_AnnieCrossesOnceAndTheHOGDinnerTableOpens()
        {
            var p = S.Player("Scene 24");
            p.itemState.glove.itemState = p.itemState.pocketWatchClean2.itemState = ItemState.Obtained;
            _GameSaveLoad.Save();
            var scene = S.Scene<Scene24>("Scene 24", s =>
            {
                s.hogDinnerTable.name = "HOG Dinner Table";
                S.Anim(s.annie);
                s.annie.Hide(true);
            });
            Assert.False(scene.annie.IsHidden());
            Assert.True(_GameSaveLoad.GameData().annieAppearScene24);
            Host.Run(4f);
            Assert.True(scene.annie.IsHidden());

            Host.Click(scene.hogDinnerTable);
            Host.Run(1f);
            Assert.Empty(Host.Errors);
            Assert.Equal(new[] { "HOG Dinner Table" }, Host.Levels);
        }

        static Scene25 Corridor()
        {
            return S.Scene<Scene25>("Scene 25", s =>
            {
                S.Locations(s, "Bottom Location", "Up Location");
                S.Array(s, "popUp", "PopUp DoorCorridor");
                S.Button("Scene 25/Door Open").Hide(true);
                S.PopUp("Scene 25", "PopUp DoorCorridor", "CheckDoor");
            });
        }

        [Fact]
        public void E25_Scene25_TheCleanPocketWatchOpensTheDoorToScene26()
        {
            var p = S.Player("Scene 25");
            p.itemState.pocketWatchClean2.itemState = ItemState.Obtained;
            _GameSaveLoad.Save();
            var scene = Corridor();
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
            S.Player("Scene 25");
            var scene = Corridor();
            Host.Run(2f);
            Host.Click(scene.popUp[0]);
            Host.Run(1f);
            Host.Click(S.Find("CheckDoor"));
            Assert.Equal(TextManager.GetText("mansion_doorcorridor_locked", true), S.UI.showComment.textShow.Text);
            Assert.False(scene.nextLocation[1].GetComponent<BoxCollider>().enabled);
            Assert.False(_GameSaveLoad.GameData().doorOpenScene25);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void E26_Scene26_TheThreeRocksAreTaken()
        {
            S.Player("Scene 26");
            string[] rocks = { "rock1", "rock2", "rock3" };
            Rig.Items("item_rock1", "item_rock2", "item_rock3");
            var scene = S.Scene<Scene26>("Scene 26", s =>
            {
                foreach (UIButton rock in S.Array(s, "itemToGet", rocks)) rock.Hide(true);
            });
            Host.Run(2f);
            foreach (UIButton rock in scene.itemToGet)
            {
                Assert.False(rock.IsHidden());
                Host.Click(rock);
                Host.Run(1.5f);
            }
            var st = _GameSaveLoad.GameData().itemState;
            foreach (var rock in new[] { st.rock1, st.rock2, st.rock3 })
            {
                Assert.Equal(ItemState.Obtained, rock.itemState);
                Assert.Equal("NeedRock", rock.useFor);
            }
            Assert.Equal("item_rock1,item_rock2,item_rock3", _GameSaveLoad.GameData().itemCollected);
            Assert.Empty(Host.Errors);
        }
    }

    // Builds what a scene's level holds: objects at a path, buttons, pop-ups, the controller's arrays, a player's record.
    static class S
    {
        /// <summary>The object at "A/B/C" (the missing parts made), holding a T (a control gets its collider).</summary>
        public static T At<T>(string path) where T : Component
        {
            GameObject go = null;
            string sofar = "";
            foreach (string part in path.Split('/'))
            {
                sofar += "/" + part;
                go = GameObject.Find(sofar) ?? Host.Object(part, go);
            }
            if (typeof(AutoSpriteControlBase).IsAssignableFrom(typeof(T)) && go.GetComponent<BoxCollider>() == null) go.Add<BoxCollider>();
            return go.GetComponent<T>() ?? go.Add<T>();
        }

        /// <summary>Rig.Scene, with what the scenes' steps show on the interface: the two objective banners (new,
        /// completed) and the journal's new-page animation.</summary>
        public static T Scene<T>(string level, Action<T> build) where T : SceneBase
        {
            return Rig.Scene<T>(level, s =>
            {
                Rig.Array<UIButton>(UI, "taskToShow", 2);
                UI.journal.AnimasiAnimCode.Add(new AnimCodeCls { name = "new page", animCode = "1,2,3,4,5,6,7", animCodeExecute = Enumerable.Range(1, 7).ToList() });
                build(s);
            });
        }

        /// <summary>A button at the path; a name starting with '*' is a UIButtonMelvato, with '+' a button with an Animation.</summary>
        public static UIButton Button(string path)
        {
            int cut = path.LastIndexOf('/') + 1;
            char mark = path[cut];
            if (mark != '*' && mark != '+') return At<UIButton>(path);
            path = path.Remove(cut, 1);
            if (mark == '+') At<Animation>(path);
            return mark == '*' ? At<UIButtonMelvato>(path) : At<UIButton>(path);
        }

        /// <summary>Buttons on the level's background panel "Scene NN/Background Manager/Panel Background".</summary>
        public static void Bg(string root, params string[] names) { Buttons(root + "/Background Manager/Panel Background", names); }

        public static UIButton Find(string path) { return GameObject.Find(path).GetComponent<UIButton>(); }

        /// <summary>A frame animation (anim code 0) for a UIButtonMelvato the scene plays.</summary>
        public static UIButtonMelvato Anim(UIButtonMelvato button)
        {
            button.AnimasiAnimCode.Add(new AnimCodeCls { name = "anim", animCode = "1,2,3", animCodeExecute = new System.Collections.Generic.List<int> { 1, 2, 3 } });
            return button;
        }

        /// <summary>An item obtained for a target, saved.</summary>
        public static void Have(ref state item, string useFor)
        {
            item.itemState = ItemState.Obtained;
            item.useFor = useFor;
            _GameSaveLoad.Save();
        }

        public static void Buttons(string root, params string[] names) { foreach (string n in names) Button(root + "/" + n); }

        /// <summary>A pop-up "name Manager/Panel PopUp" under the level root, holding the buttons named; returns the panel's path.</summary>
        public static string PopUp(string root, string name, params string[] buttons)
        {
            string manager = root + "/" + name + " Manager";
            At<UIPanelManager>(manager);
            string panel = manager + "/Panel PopUp";
            At<UIPanel>(panel);
            foreach (string b in buttons) Button(panel + "/" + b);
            return panel;
        }

        /// <summary>Fills one of the controller's button arrays with buttons of these names under the controller.</summary>
        public static UIButton[] Array(SceneBase scene, string field, params string[] names)
        {
            return Rig.Array<UIButton>(scene, field, names.Length, i => names[i]);
        }

        public static UIButton[] Locations(SceneBase scene, params string[] names) { return Array(scene, "nextLocation", names); }

        /// <summary>A player in the scene (tutorials done) holding the items named, saved before the level is built.</summary>
        public static SaveStructure.GameItems Player(string scene, params string[] items)
        {
            Host.Start();
            var p = Rig.Player();
            p.lastScene = scene;
            p.tutoDone = Enumerable.Repeat(true, 14).ToArray();
            p.itemCollected = string.Join(",", items);
            _GameSaveLoad.Save();
            Rig.Items(items);
            return p;
        }

        public static UserInterface UI { get { return GameObject.Find("InterfaceController").GetComponent<UserInterface>(); } }

        public static UIButton Item(string name) { return UI.itemCollected.Single(i => i.name == name); }
    }
}
