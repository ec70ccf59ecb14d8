// The test host: plays Unity's and EZGUI's part for a test on the stand-in player, and gives each test a fresh start.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public static class Host
    {
        /// <summary>
        /// The two assemblies whose static fields are reset between tests.
        /// </summary>
        static readonly Assembly[] gameAssemblies = { typeof(SceneBase).Assembly, typeof(UIButton).Assembly };
        static List<KeyValuePair<FieldInfo, object>> pristine;

        /// <summary>The levels the game asked for since the start, in order.</summary>
        public static readonly List<string> Levels = new List<string>();

        /// <summary>Builds a level's objects when the game loads it (set by a test that follows the game on).</summary>
        public static Action<string> BuildLevel;

        /// <summary>A fresh player: an empty scene, fresh statics of the game and a fresh save folder.</summary>
        public static string Start()
        {
            Player.Reset();
            // The values are taken once, on the first Start. Every later Start puts the game's
            // statics back to what they were then.
            if (pristine == null)
            {
                // Static fields of open generic types cannot be read, and constants and readonly
                // fields cannot be set, so these are skipped.
                pristine = gameAssemblies.SelectMany(a => a.GetTypes()).Where(t => !t.ContainsGenericParameters)
                    .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    .Where(f => !f.IsLiteral && !f.IsInitOnly)
                    .Select(f => new KeyValuePair<FieldInfo, object>(f, f.GetValue(null))).ToList();
            }
            foreach (var p in pristine)
            {
                object value = p.Value;
                // A collection with a parameterless constructor is replaced by a new empty one;
                // the kept instance could still hold the last test's contents. Any other reference
                // is put back as the same object, contents and all.
                if (value is ICollection && value.GetType().GetConstructor(System.Type.EmptyTypes) != null) value = Activator.CreateInstance(value.GetType());
                p.Key.SetValue(null, value);
            }
            string dir = Path.Combine(Path.GetTempPath(), "ss2-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Environment.SetEnvironmentVariable("GAME_DATA_PATH", dir);
            Levels.Clear();
            BuildLevel = null;
            // Each level request is recorded first, then handed to BuildLevel if one is set.
            Player.LevelLoader = level => { Levels.Add(level); if (BuildLevel != null) BuildLevel(level); };
            return dir;
        }

        /// <summary>Unity's first level: ACheckMultiExe boots the game (the purchase check, the saves, the language) and asks for the next level.</summary>
        public static void Boot()
        {
            new GameObject("Check Multi Exe").Add<ACheckMultiExe>();
            // The result is ignored: Boot returns on the first level request or after one second
            // of game time.
            RunUntil(() => Levels.Count > 0, 1f);
        }

        /// <summary>The test's own purchase of the full game, then the boot that reads it; the splash screen asked for is forgotten.</summary>
        public static void BootBought()
        {
            PlayerPrefs.SetInt("SSIITB_UnlockPremium", 1);
            Boot();
            // The boot's splash-screen request is cleared, so a test sees only the levels asked
            // for afterwards.
            Levels.Clear();
        }

        public static void Frames(int count) { for (int i = 0; i < count; i++) Player.Frame(); }

        public static void Run(float seconds) { Player.Run(seconds); }

        /// <summary>Runs frames until the condition holds, at most the given seconds of game time.</summary>
        public static bool RunUntil(Func<bool> done, float seconds = 10f)
        {
            // The time is counted in frame steps. The condition is checked before each frame and
            // once after the last, so a condition already met costs no frame.
            for (float t = 0; t < seconds; t += Player.FrameTime)
            {
                if (done()) return true;
                Player.Frame();
            }
            return done();
        }

        /// <summary>Exceptions the game's code threw into the player loop (Unity logs them and goes on).</summary>
        public static List<Exception> Errors { get { return Player.errors; } }

        public static GameObject Object(string name, GameObject parent = null)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.parent = parent.transform;
            return go;
        }

        public static T Add<T>(this GameObject go) where T : Component { return (T)go.AddComponent(typeof(T)); }

        public static T Add<T>(string name, GameObject parent = null) where T : Component { return Object(name, parent).Add<T>(); }

        /// <summary>A pointer event on a control, as EZGUI's UIManager sends it (nothing reaches a control while input is locked).</summary>
        public static void Input(AutoSpriteControlBase control, POINTER_INFO.INPUT_EVENT evt)
        {
            // While input is locked, the event is dropped without a trace, so a click does
            // nothing.
            if (UIManager.locked) return;
            var ptr = new POINTER_INFO { evt = evt, targetObj = control, active = true };
            control.OnInput(ref ptr);
        }

        public static void Click(AutoSpriteControlBase control) { Input(control, POINTER_INFO.INPUT_EVENT.TAP); }

        public static void Hover(AutoSpriteControlBase control) { Input(control, POINTER_INFO.INPUT_EVENT.MOVE); }

        /// <summary>Drags a control onto a target and drops it, as EZGUI's drag and drop does.</summary>
        public static void Drop(AutoSpriteControlBase dragged, GameObject target)
        {
            EZDragDropDelegate del = dragged.dragDropDelegate;
            dragged.DropTarget = target;
            // Both spellings of each stage are sent, in the order begin, drop, end. Nothing is
            // sent if the control has no delegate.
            foreach (EZDragDropEvent evt in new[] { EZDragDropEvent.Begin, EZDragDropEvent.DRAG_BEGIN, EZDragDropEvent.StartDrag,
                                                     EZDragDropEvent.Dropped, EZDragDropEvent.DROP, EZDragDropEvent.Drop,
                                                     EZDragDropEvent.EndDrag, EZDragDropEvent.DRAG_END })
                if (del != null) del(new EZDragDropParams { evt = evt, dragObj = dragged });
        }

        /// <summary>One drag-and-drop event EZGUI sends to a dragged control's delegate.</summary>
        public static void DragEvent(AutoSpriteControlBase dragged, EZDragDropEvent evt) { dragged.dragDropDelegate(new EZDragDropParams { evt = evt, dragObj = dragged }); }

        /// <summary>The player presses the mouse button for one frame.</summary>
        public static void Press()
        {
            // The button is down for exactly one frame and up again after it.
            UnityEngine.Input.mouseDown = true;
            Frames(1);
            UnityEngine.Input.mouseDown = false;
        }

        /// <summary>The player types a text into a field and presses Return.</summary>
        public static void Type(UITextField field, string text)
        {
            field.Text = text;
            field.Commit();
        }
    }
}
