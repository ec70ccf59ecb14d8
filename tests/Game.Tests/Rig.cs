// Builds what Unity's levels and prefabs hold for the tests: the "User Interface" every game level shares, the sound
// objects, a player's save record and a level root "Scene NN/Background Manager/Controller" for a scene's controller,
// with the objects and pop-ups at their paths under it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Game.Tests
{
    public static class Rig
    {
        /// <summary>
        /// Gives every empty public object field of a component what the editor would have wired: a child object named
        /// after the field holding the field's component (and a collider for a control), wired the same way in turn.
        /// Fields hidden from the inspector are left empty. Arrays and lists are left as they are; a test sizes those it
        /// needs with Array(). The interface and the scene's controller are never made twice: such a field stays for the
        /// test to point at the one there is.
        /// </summary>
        public static T Wire<T>(T component, int depth = 2) where T : Component
        {
            foreach (FieldInfo f in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (!typeof(Component).IsAssignableFrom(f.FieldType) && f.FieldType != typeof(GameObject)) continue;
                if (f.IsDefined(typeof(HideInInspector), false)) continue; // not set in the editor (UserInterface.objToDrag)
                // Any field of the interface's or a scene controller's type stays empty even when
                // depth is left, so a test points it at the single one it built.
                if (f.FieldType == typeof(UserInterface) || f.FieldType == typeof(UIController) || typeof(SceneBase).IsAssignableFrom(f.FieldType)) continue;
                // The cast makes the null test go through UnityEngine.Object's equality, so a
                // field the test or an earlier step already set is kept and never replaced.
                if ((UnityEngine.Object)f.GetValue(component) != null) continue;
                f.SetValue(component, Make(f.FieldType, f.Name, component.gameObject, depth));
            }
            return component;
        }

        static object Make(Type type, string name, GameObject parent, int depth)
        {
            GameObject go = Host.Object(name, parent);
            if (type == typeof(GameObject)) return go;
            if (type == typeof(Transform)) return go.transform;
            // A control gets its collider on the same object as the control.
            if (typeof(AutoSpriteControlBase).IsAssignableFrom(type) || type == typeof(exSprite)) go.Add<BoxCollider>();
            Component c = go.AddComponent(type);
            // Depth bounds the recursion: Wire(x, 2) makes x's fields, wires theirs, and makes a
            // third level unwired. Sprites and texts are never wired further.
            if (depth > 0 && !(c is AutoSpriteBase) && !(c is SpriteText)) Wire(c, depth - 1);
            return c;
        }

        /// <summary>Fills an array field with wired elements named name1, name2... (or the names given).</summary>
        public static TElem[] Array<TElem>(Component owner, string field, int count, Func<int, string> name = null) where TElem : Component
        {
            var items = new TElem[count];
            // Elements are made at depth 0, so their own fields stay empty. With the default
            // names, "slot" and 8 give slot1 to slot8.
            for (int i = 0; i < count; i++) items[i] = (TElem)Make(typeof(TElem), name != null ? name(i) : field + (i + 1), owner.gameObject, 0);
            // Non-public fields are searched too, so private inspector fields can be sized. A
            // misspelt field name gives null here and fails on the next line.
            FieldInfo f = owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // A list field gets a List of the elements and any other field gets the array. A field
            // the test expects to be a list must be declared as List of that element type.
            f.SetValue(owner, f.FieldType.IsArray ? (object)items : items.ToList());
            return items;
        }

        /// <summary>A player with a fresh save record, selected and saved, as after EnterName.</summary>
        public static SaveStructure.GameItems Player(string name = "Jessica")
        {
            var record = new SaveStructure.GameItems();
            record.userName = name;
            _GameSaveLoad._GameData.Add(record);
            GlobalDefines.Instance.USER_NAME.AddEntry(name);
            // The record was just appended, so its index is the last one, Count - 1.
            GlobalDefines.Instance.LAST_USER_INDEX = _GameSaveLoad._GameData.Count - 1;
            GlobalDefines.Instance.USER_NAME._selected = GlobalDefines.Instance.LAST_USER_INDEX;
            _GameSaveLoad.Save();
            return record;
        }

        /// <summary>A fresh start with a player in the scene, the tutorials done, holding the items named (their prefabs registered), saved.</summary>
        public static SaveStructure.GameItems PlayerIn(string scene, params string[] items)
        {
            Host.Start();
            var record = Player();
            record.lastScene = scene;
            // All 14 tutorial flags are set, so no tutorial starts in the scene.
            record.tutoDone = Enumerable.Repeat(true, 14).ToArray();
            record.itemCollected = string.Join(",", items);
            _GameSaveLoad.Save();
            Items(items);
            return record;
        }

        /// <summary>An item obtained for a target, saved.</summary>
        public static void Have(ref state item, string useFor)
        {
            item.itemState = ItemState.Obtained;
            item.useFor = useFor;
            _GameSaveLoad.Save();
        }

        /// <summary>Registers the inventory-item prefabs "Inventory Item/name": a blank button with its collider.</summary>
        public static void Items(params string[] names)
        {
            foreach (string name in names)
            {
                GameObject prefab = Host.Object(name);
                prefab.Add<UIButton>();
                prefab.Add<BoxCollider>();
                Resources.Register("Inventory Item/" + name, prefab);
            }
        }

        /// <summary>The music, ambience and sound objects the main menu leaves for the game.</summary>
        public static void Sound()
        {
            GameObject bgm = Host.Object("Prefab_BGM");
            bgm.Add<BGM>().audioSource = bgm.Add<AudioSource>();
            GameObject ambience = Host.Object("Prefab_Ambience");
            ambience.Add<Ambience>().audioSource = new[] { Host.Add<AudioSource>("Ambience A", ambience), Host.Add<AudioSource>("Ambience B", ambience) };
            GameObject sound = Host.Object("Prefab_Sound");
            sound.Add<Sound>().audioSource = new List<AudioSource> { Host.Add<AudioSource>("buttonSFX", sound) };
        }

        public class Interface
        {
            public GameObject root;
            public UIController controller;
            public UserInterface ui;
        }

        /// <summary>
        /// The "User Interface" object: UIController with its cameras and backgrounds, and under its UI camera "InterfaceController"
        /// with UserInterface, TextBox, Comment, StaticComment, LabelItem, the merge panel, the dialog and the pause.
        /// </summary>
        public static Interface UserInterface()
        {
            var it = new Interface { root = Host.Object("User Interface") };
            it.controller = it.root.Add<UIController>();
            GameObject mainCam = Host.Object("Main Camera", it.root);
            it.controller.mainCam = mainCam.Add<Camera>();
            mainCam.Add<Animation>();
            mainCam.Add<CC_DoubleVision>();
            mainCam.Add<BlurEffect>();
            mainCam.Add<DepthOfFieldScatter>();
            mainCam.Add<Vignetting>();
            GameObject uiCam = Host.Object("UI Camera", it.root);
            it.controller.uiCam = uiCam.Add<Camera>();
            uiCam.Add<exPixelPerfectCamera>();
            GameObject inner = Host.Object("InterfaceController", uiCam); // two below the root, which PlayMovie destroys
            it.ui = inner.Add<UserInterface>();
            it.controller.interfaceController = it.ui;
            // The cameras and interfaceController are set first so Wire keeps them rather than
            // making second ones.
            Wire(it.controller, 0);
            it.controller.bgHelpMG = (UIButton)Make(typeof(UIButton), "bgHelpMG", it.root, 0);
            // All three buttons must exist by now because each one's gameObject is used. That is
            // why bgHelpMG is made just above.
            foreach (UIButton b in new[] { it.controller.bgBlack, it.controller.bgBlackMG, it.controller.bgHelpMG }) Host.Add<exSprite>("sprite", b.gameObject);

            it.ui.mainCam = it.controller.mainCam;
            it.ui.secondCam = Host.Add<Camera>("Second Camera", it.root);
            it.ui.screenGrabCam = Host.Add<Camera>("Screen Grab Camera", it.root);
            it.ui.screenGrabCam.targetTexture = new RenderTexture();
            it.ui.showText = Wire(Host.Add<TextBox>("TextBox", inner), 0);
            it.ui.showComment = Wire(Host.Add<Comment>("Comment", inner), 0);
            it.ui.showStaticComment = Wire(Host.Add<StaticComment>("StaticComment", inner), 0);
            it.ui.showLabelItem = Wire(Host.Add<LabelItem>("LabelItem", inner), 0);
            it.ui.showText.textHolder.gameObject.Add<SpriteText>();
            it.ui.showComment.textHolder.gameObject.Add<SpriteText>();
            // This runs after the text boxes and cameras are set, so those are kept. Its new
            // children get one more level of wiring, which gives mergeItem its own fields.
            Wire(it.ui, 1);
            // Wire skips fields of type UserInterface, so the merge panel's link back is set here.
            it.ui.mergeItem.userInterface = it.ui;
            it.ui.mergeItem.sfxPopUpMergeClip = new AudioClip[4];
            // what the prefab keeps hidden until it is asked for: the merge panel, the HOG confirmation, the help texts
            it.ui.mergeItem.HideMergeItem();
            foreach (SpriteRoot r in new SpriteRoot[] { it.ui.confirmationBG, it.ui.closeConfirmation, it.ui.itemConfirmation, it.ui.bgHelp }) r.Hide(true);
            foreach (SpriteText t in new[] { it.ui.textConfirmation, it.ui.helpHint, it.ui.helpHint2, it.ui.helpClickToContinue, it.ui.helpClickToContinue2 }) t.Hide(true);
            // the interface's buttons are told apart by their names (UserInterface.CheckButton)
            it.ui.menu.name = "Menu"; it.ui.journal.name = "Journal"; it.ui.inventory.name = "Inventory"; it.ui.objective.name = "Objective";
            it.ui.hint.name = "Hint"; it.ui.help.name = "Help"; it.ui.findItem.name = "FindItem"; it.ui.skip.name = "Skip"; it.ui.back.name = "Back";
            foreach (string code in new[] { "0,1,2,3,4,5,6", "6,5,4,3,2,1,0" }) // the journal's open and close anim codes
                it.ui.journal.AnimasiAnimCode.Add(new AnimCodeCls { name = code, animCode = code, animCodeExecute = code.Split(',').Select(int.Parse).ToList() });
            it.ui.showText.textShow = it.ui.showText.textHolder.GetComponent<SpriteText>(); // the typewriter types into the text box
            // Two banners, taskToShow1 and taskToShow2, each with a child "text" holding its
            // label.
            foreach (UIButton banner in Array<UIButton>(it.ui, "taskToShow", 2)) banner.spriteText = Host.Add<SpriteText>("text", banner.gameObject);
            Array<UIButton>(it.ui, "slot", 8);
            Array<SpriteText>(it.ui, "task", 3);
            Array<SpriteText>(it.ui, "hogTextSlot", 10);
            Array<ParticleEmitter>(it.ui, "parSkip", 1);
            Array<ParticleEmitter>(it.ui, "parHintFull", 1);
            Array<ParticleEmitter>(it.ui, "parHintMove", 1);
            // Runs after Array has filled task. Each entry gets two font and two material slots.
            foreach (SpriteText t in it.ui.task)
            {
                LocalizationString loc = t.gameObject.Add<LocalizationString>();
                loc.font = new TextAsset[2];
                loc.materials = new Material[2];
            }
            Host.Add<UIButton>("PreventPopUpClick", it.root).gameObject.Add<BoxCollider>();
            return it;
        }

        /// <summary>The interface's UserInterface, on "InterfaceController".</summary>
        public static UserInterface UI { get { return GameObject.Find("InterfaceController").GetComponent<UserInterface>(); } }

        /// <summary>The item of that name in the inventory bar.</summary>
        public static UIButton Item(string name) { return UI.itemCollected.Single(i => i.name == name); }

        /// <summary>The scene's exits: its nextLocation buttons, named as given.</summary>
        public static UIButton[] Exits(SceneBase scene, params string[] names) { return Array<UIButton>(scene, "nextLocation", names.Length, i => names[i]); }

        /// <summary>A level root "Scene NN/Background Manager/Controller" holding the scene's controller, wired.</summary>
        public static T Level<T>(string level) where T : SceneBase
        {
            GameObject root = Host.Object(level);
            GameObject manager = Host.Object("Background Manager", root);
            GameObject controller = Host.Object("Controller", manager);
            T scene = controller.Add<T>();
            Wire(scene, 0);
            return scene;
        }

        /// <summary>The object at a path under the scene's level root ("A/B/C", the missing ones made), holding a T (a control gets its collider).</summary>
        public static T At<T>(SceneBase scene, string path) where T : Component
        {
            // Paths start from the level root "Scene NN", not from the Controller the scene sits
            // on.
            GameObject go = scene.transform.root.gameObject;
            foreach (string part in path.Split('/'))
            {
                // Parts that already exist are reused, so calling again with the same or a longer
                // path makes nothing twice.
                Transform child = go.transform.children.FirstOrDefault(c => c.name == part);
                go = child != null ? child.gameObject : Host.Object(part, go);
            }
            // The collider is added only if the object has none, so repeated calls don't stack
            // colliders.
            if (typeof(AutoSpriteControlBase).IsAssignableFrom(typeof(T)) && go.GetComponent<BoxCollider>() == null) go.Add<BoxCollider>();
            return go.GetComponent<T>() ?? go.Add<T>();
        }

        /// <summary>A pop-up under the scene's level root: "name Manager" and its "Panel PopUp" holding the buttons named (the panel is returned).</summary>
        public static GameObject PopUp(SceneBase scene, string name, params string[] buttons)
        {
            At<UIPanelManager>(scene, name + " Manager");
            GameObject panel = At<UIPanel>(scene, name + " Manager/Panel PopUp").gameObject;
            foreach (string b in buttons) At<UIButton>(scene, name + " Manager/Panel PopUp/" + b);
            return panel;
        }

        /// <summary>A started game level: a player, the sound objects, the interface and the scene, run past their Start.</summary>
        public static T Scene<T>(string level, Action<T> build = null) where T : SceneBase
        {
            // A negative index means no player is selected. One already made by the test is kept.
            if (GlobalDefines.Instance.LAST_USER_INDEX < 0) Player();
            Sound();
            // Set before the interface and level are built and started.
            GlobalDefines.Instance.CREATE_INTERFACE = true;
            Interface it = UserInterface();
            T scene = Level<T>(level);
            // The test's additions go in before any frame runs, so the scene's Start sees them.
            if (build != null) build(scene);
            // Two frames let Awake and Start run on the level and the interface before the test
            // looks.
            Host.Frames(2);
            return scene;
        }
    }
}
