/*
 * Drives each mini-game level through scripted play in the test host and checks what it leaves
 * behind. Every test goes through Play.Level, which prepares a player coming from a calling scene,
 * applies any inventory progress, saves, records the previous scene, builds the level with its
 * objects wired by name, then lets it run and presses once. The test then feeds clicks, drops,
 * physics messages or timed waits. It asserts that no errors were logged, what the finish flag and
 * saved data hold, and which levels were loaded afterwards. Games with two tests share their setup
 * through a static helper.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // D1-D9: the mini-games, each started on its level root inside the "User Interface".
    public class MiniGameTests
    {
        /// <summary>
        /// Helpers shared by all the mini-game tests; each one stands for a single player action or
        /// a piece of level setup.
        /// </summary>
        static class Play
        {
            /// <summary>
            /// A player who comes from the calling scene, a mini-game or HOG level started as Unity starts it (its
            /// nextLocation buttons named as given, the interface's Back and Skip named as in the prefab), its help closed.
            /// </summary>
            public static T Level<T>(string level, string from, string[] exits, Action<T> build, Action<SaveStructure.GameItems> progress = null) where T : SceneBase
            {
                // The player record is created in the calling scene, so leaving the level can
                // return there.
                var player = Rig.PlayerIn(from);
                // Progress is applied before Save, so the held items and item states set here are
                // in the record written before the level is built.
                if (progress != null) progress(player);
                _GameSaveLoad.Save();
                // The tests expect leaving a level to load this scene: each winning or backing-out
                // test asserts Host.Levels is exactly this name.
                GlobalDefines.Instance.PREVIOUS_SCENE = from;
                // The builder runs inside Rig.Scene's setup, after the interface buttons are
                // renamed, so the level finds everything it looks up by name when it starts.
                T scene = Rig.Scene<T>(level, s =>
                {
                    Rig.UI.back.name = "Back";
                    Rig.UI.skip.name = "Skip";
                    // The interface's taskToShow array gets two UIButtons.
                    Rig.Array<UIButton>(Rig.UI, "taskToShow", 2);
                    Rig.Exits(s, exits);
                    build(s);
                });
                // One second of play, one press and two more frames happen before the test gets
                // the scene, so every test starts from the same settled state.
                Host.Run(1f);
                Host.Press();
                Host.Frames(2);
                return scene;
            }

            /// <summary>Unity's physics sends a collision or trigger message to the body's scripts.</summary>
            public static void Physics(Component body, string message, object other)
            {
                // Each MonoBehaviour on the body's object is checked, and only those where
                // FindMethod returns a method named by the message are called, with `other` as the
                // single argument.
                foreach (MonoBehaviour b in body.gameObject.GetComponents<MonoBehaviour>())
                {
                    MethodInfo m = UnityEngine.Player.FindMethod(b.GetType(), message);
                    if (m != null) UnityEngine.Player.Guard(() => m.Invoke(b, new[] { other }));
                }
            }

            /// <summary>The player drags an inventory item onto a target in the scene.</summary>
            public static void Use(string item, UIButton target) { Host.Drop(Rig.Item(item), target.gameObject); }

            /// <summary>Inventory items the player holds (their item states say what each is for).</summary>
            public static void Holds(SaveStructure.GameItems player, params string[] items)
            {
                // AddItem returns the updated collection, which is stored back on the player
                // before the items are registered with the rig.
                foreach (string item in items) player.itemCollected = Module.AddItem(player.itemCollected, item);
                Rig.Items(items);
            }

            /// <summary>
            /// Reads an instance field, public or not, by reflection, so a test can see state the
            /// game keeps private. GetField returns null for an unknown name, so a wrong name fails
            /// with a NullReferenceException.
            /// </summary>
            public static T Field<T>(object owner, string name)
            {
                return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
            }

            /// <summary>A child of the level's "Background Manager/Panel Background" (and of its "Item" when asked).</summary>
            public static GameObject Panel(SceneBase scene, bool item = false)
            {
                // The panel is looked up under the parent of the level root, not under the level
                // root itself.
                GameObject panel = Host.Object("Panel Background", scene.transform.parent.gameObject);
                return item ? Host.Object("Item", panel) : panel;
            }
        }

        // ---------------------------------------------------------------- D1 Throwing crow

        [Fact]
        public void D1_ThrowingCrow_APebbleThatHitsTheCrowWinsAndTheWinStands()
        {
            // ThrowingCrow is entered from Scene 10, and only Bottom Location and Back are wired
            // as exits.
            Play.Level<ThrowingCrow>("MiniGame ThrowingCrow", "Scene 10", new[] { "Bottom Location", "Back" }, s =>
            {
                GameObject item = Play.Panel(s, true);
                Host.Add<UIButton>("throw", item);
                // Two pebbles, pebbel0 and pebbel1 (spelled as the level expects), each get
                // physics parts and the collision script.
                for (int i = 0; i < 2; i++)
                {
                    GameObject pebble = Host.Object("pebbel" + i, item);
                    pebble.Add<Rigidbody>();
                    pebble.Add<BoxCollider>();
                    pebble.Add<ConstantForce>();
                    pebble.Add<ThrowingCrow_collid>();
                }
                // The crow gets a Rigidbody so the collision sent below can name it as what the
                // pebble hit.
                Host.Add<PackedSprite>("crow", item).gameObject.Add<Rigidbody>();
                Host.Add<UIButton>("target", item);
            });

            // Releasing the throw button launches a pebble, and three frames let the throw start.
            Host.Input(GameObject.Find("throw").GetComponent<UIButton>(), POINTER_INFO.INPUT_EVENT.RELEASE);
            Host.Frames(3);
            // The physics engine does not run here, so the hit is delivered directly: pebbel0 gets
            // OnCollisionEnter with the crow's body.
            Play.Physics(GameObject.Find("pebbel0").transform, "OnCollisionEnter", new Collision { rigidbody = GameObject.Find("crow").GetComponent<Rigidbody>() });
            // Five seconds let the win play out before the saved flag, the finish flag and the
            // single return to Scene 10 are checked.
            Host.Run(5f);
            Assert.Empty(Host.Errors);
            Assert.True(_GameSaveLoad.GameData().finishMGThrowingCrow);
            Assert.True(GlobalDefines.Instance.FINISH_MG);
            Assert.Equal(new[] { "Scene 10" }, Host.Levels);
        }

        // ---------------------------------------------------------------- D2 Soup

        [Fact]
        public void D2_Soup_PotCarrotsTomatoesSeasoningAndBowlMakeTheSoup()
        {
            // These arrays are filled by the builder and read afterwards to check how the pieces
            // fade.
            UIButtonMelvato[] carrots = null, tomatoes = null;
            Soup game = Play.Level<Soup>("MiniGame Soup", "Scene 32", new[] { "Back", "Skip", "Bottom Location" }, s =>
            {
                // Two parMendidih emitters are created on the scene.
                Rig.Array<ParticleEmitter>(s, "parMendidih", 2);
                s.animSeasoning.gameObject.Add<Animation>();
                // The "alas" object sits under the level root's grandparent.
                Host.Object("alas", s.transform.parent.parent.gameObject);
                GameObject item = Play.Panel(s, true);
                Host.Add<PackedSprite>("water", item);
                Host.Add<UIButtonMelvato>("stove", item);
                // The stove button starts as NeedPotWithWater, which is the name the pot's item
                // state is tied to below.
                Host.Add<UIButton>("NeedPotWithWater", item).gameObject.Add<BoxCollider>();
                Host.Add<Rigidbody>("force_it", item);
                // Each piece is named name_index and starts with alpha 0, so a fade-in shows up as
                // alpha 1.
                Func<string, int, UIButtonMelvato[]> pieces = (name, n) => Enumerable.Range(0, n).Select(i =>
                {
                    UIButtonMelvato piece = Host.Add<UIButtonMelvato>(name + "_" + i, item);
                    piece.color = new Color(1, 1, 1, 0);
                    piece.gameObject.Add<Rigidbody>();
                    piece.gameObject.Add<ConstantForce>();
                    piece.gameObject.Add<Soup_collid>();
                    return piece;
                }).ToArray();
                // Eight carrot pieces and six tomato pieces are built.
                carrots = pieces("carrot", 8);
                tomatoes = pieces("tomato", 6);
            }, p =>
            {
                Play.Holds(p, "item_potwithwater", "item_sliced_carrot", "item_sliced_tomato", "item_seasoning", "item_bowl");
                // The soup item is registered but not held; the game awards it at the end.
                Rig.Items("item_tomatosoup");
                // Each held item's state is tied to the target name it must be dropped on, and the
                // stove takes these names in turn.
                Rig.Have(ref p.itemState.potwithwater, "NeedPotWithWater");
                Rig.Have(ref p.itemState.slicedcarrot, "NeedSlicedCarrot");
                Rig.Have(ref p.itemState.slicedtomato, "NeedSlicedTomato");
                Rig.Have(ref p.itemState.seasoning, "NeedSeasoning");
                Rig.Have(ref p.itemState.bowl, "NeedBowl");
            });
            UIButton stove = GameObject.Find("NeedPotWithWater").GetComponent<UIButton>();

            Play.Use("item_potwithwater", stove);
            Host.Run(1.5f);
            Play.Use("item_sliced_carrot", stove);
            Host.Run(1f);
            Host.Press();
            // After the carrots are used and the press, every carrot has faded in fully.
            Assert.All(carrots, c => Assert.Equal(1f, c.color.a));
            // RunUntil waits up to 20 seconds of play for the game to ask for tomatoes, and the
            // assertion fails if it never does.
            Assert.True(Host.RunUntil(() => game.statusGame == "klikTomato", 20f));
            Play.Use("item_sliced_tomato", stove);
            Host.Run(1f);
            Host.Press();
            // the tomato round fades the tomatoes in, and leaves the sunk carrots faded out
            Assert.All(tomatoes, t => Assert.Equal(1f, t.color.a));
            Assert.All(carrots, c => Assert.Equal(0f, c.color.a));
            Assert.True(Host.RunUntil(() => game.statusGame == "klikSeasoning", 20f));
            Play.Use("item_seasoning", stove);
            Assert.True(Host.RunUntil(() => stove.name == "NeedBowl", 10f));
            Play.Use("item_bowl", stove);
            Host.Run(6f);
            Assert.Empty(Host.Errors);
            // At the end the soup is obtained, the pot is in state Used5, and the soup is in the
            // collected items.
            Assert.Equal(ItemState.Obtained, _GameSaveLoad.GameData().itemState.tomatoSoup.itemState);
            Assert.Equal(ItemState.Used5, _GameSaveLoad.GameData().itemState.potwithwater.itemState);
            Assert.Contains("item_tomatosoup", _GameSaveLoad.GameData().itemCollected);
            Assert.Equal(new[] { "Scene 32" }, Host.Levels);
        }

        // ---------------------------------------------------------------- D3 Suitcase

        static Suitcase SuitcaseGame()
        {
            // Five moon cards and five star cards are created, all named Moon or Star. At width
            // 80, their positions lie on a grid 80 units apart.
            return Play.Level<Suitcase>("MiniGame Suitcase", "Scene 4", new[] { "Bottom Location", "Back" }, s =>
            {
                foreach (UIButton card in Rig.Array<UIButton>(s, "moon", 5, i => "Moon").Concat(Rig.Array<UIButton>(s, "star", 5, i => "Star")))
                    card.width = 80;
            });
        }

        /// <summary>
        /// Picks the one moon or star card within 1 unit of x, clicks it and then the space, and
        /// waits 0.4 s. Single throws if no card, or more than one, is there.
        /// </summary>
        static void MoveCard(Suitcase game, float x)
        {
            Host.Click(game.moon.Concat(game.star).Single(c => Mathf.Abs(c.transform.localPosition.x - x) < 1));
            Host.Click(game.space);
            Host.Run(0.4f);
        }

        [Fact]
        public void D3_Suitcase_MoonsLeftStarsRightWinsAndSavesTheCards()
        {
            Suitcase game = SuitcaseGame();
            // Thirty-five moves is the minimum for five cards a side with one space, since (5+1)²
            // − 1 = 35. Each x is where the moved card stands before its move.
            foreach (float x in new float[] { 80, -80, -160, 0, 160, 240, 80, -80, -240, -320, -160, 0, 160, 320, 400, 240, 80, -80,
                                              -240, -400, -320, -160, 0, 160, 320, 240, 80, -80, -240, -160, 0, 160, 80, -80, 0 })
                MoveCard(game, x);
            Host.Run(6f);
            Assert.Empty(Host.Errors);
            Assert.True(GlobalDefines.Instance.FINISH_MG);
            // The saved string lists the cards from left to right, so a win has all moons left of
            // the space.
            Assert.Equal("Moon,Moon,Moon,Moon,Moon,Space,Star,Star,Star,Star,Star", _GameSaveLoad.GameData().miniGameState.suitcase);
            Assert.Equal(new[] { "Scene 4" }, Host.Levels);
        }

        [Fact]
        public void D3_Suitcase_AnIllegalMoveIsRefusedAndResetPutsTheCardsBack()
        {
            Suitcase game = SuitcaseGame();
            // At the start the space is at 0, the moons at 80 to 400, and the stars at −80 to
            // −400.
            MoveCard(game, 240); // three places from the space: refused
            MoveCard(game, 80);  // one place left: moves
            MoveCard(game, 0);   // the same moon back to the right: refused
            Assert.Equal(new float[] { 0, 160, 240, 320, 400 }, game.moon.Select(m => m.transform.localPosition.x).OrderBy(x => x));
            // Reset is followed by 2.5 s for the cards to return, and the moons are back at 80 to
            // 400.
            Host.Click(game.reset);
            Host.Run(2.5f);
            Assert.Equal(new float[] { 80, 160, 240, 320, 400 }, game.moon.Select(m => m.transform.localPosition.x).OrderBy(x => x));
            // Leaving by Back saves the starting layout, stars left and moons right, and does not
            // set the finish flag.
            Host.Click(GameObject.Find("Back").GetComponent<UIButton>());
            Host.Run(2f);
            Assert.Empty(Host.Errors);
            Assert.Equal("Star,Star,Star,Star,Star,Space,Moon,Moon,Moon,Moon,Moon", _GameSaveLoad.GameData().miniGameState.suitcase);
            Assert.False(GlobalDefines.Instance.FINISH_MG);
            Assert.Equal(new[] { "Scene 4" }, Host.Levels);
        }

        // ---------------------------------------------------------------- D4 Rubber tires

        static RubberTires TiresGame()
        {
            // There are 22 blocks and 88 cells. The cell numbers used below fit rows of 11 cells.
            return Play.Level<RubberTires>("MiniGame RubberTires", "Scene 29", new[] { "Bottom Location", "Back" }, s =>
            {
                Rig.Array<UIButton>(s, "objectSnap", 22, i => "Block" + i);
                Rig.Array<UIButton>(s, "checkRect", 88, i => "Cell" + i);
            });
        }

        /// <summary>
        /// Drops a block on a cell and gives the game one frame to settle where the block lands.
        /// </summary>
        static void DropBlock(RubberTires game, int block, int cell)
        {
            Host.Drop(game.objectSnap[block], game.checkRect[cell].gameObject);
            Host.Frames(1);
        }

        [Fact]
        public void D4_RubberTires_BlocksMovedOffTheTyreThenAClickOnItWins()
        {
            RubberTires game = TiresGame();
            // Clicking the tyre before any block has moved loads no level.
            Host.Click(game.rubber);
            Host.Run(4f);
            Assert.Empty(Host.Levels);
            // Each pair is a block index and the cell it is dropped on.
            foreach (int[] move in new[] { new[] { 0, 5 }, new[] { 6, 87 }, new[] { 8, 49 }, new[] { 17, 46 }, new[] { 9, 33 }, new[] { 10, 35 },
                                           new[] { 20, 67 }, new[] { 8, 44 }, new[] { 20, 68 }, new[] { 7, 45 }, new[] { 10, 77 }, new[] { 17, 48 },
                                           new[] { 12, 35 }, new[] { 20, 70 }, new[] { 12, 79 } })
                DropBlock(game, move[0], move[1]);
            // Block 20's Data lists the cells it covers. "70,71,72,73,81,82,83,84" is four cells
            // across two rows, 11 apart.
            Assert.Equal("70,71,72,73,81,82,83,84", game.objectSnap[20].Data);
            Host.Click(game.rubber);
            Host.Run(4f);
            Assert.Empty(Host.Errors);
            Assert.True(GlobalDefines.Instance.FINISH_MG);
            Assert.Equal(new[] { "Scene 29" }, Host.Levels);
        }

        [Fact]
        public void D4_RubberTires_ABlockCantGoOnOccupiedCellsOrOffTheGrid()
        {
            RubberTires game = TiresGame();
            // Dropped on 37, which is occupied, block 0 stays at 36. Block 9 dropped on the last
            // cell, 87, would run off the grid, so it stays on 55,56.
            DropBlock(game, 0, 37);
            DropBlock(game, 9, 87);
            Assert.Equal("36", game.objectSnap[0].Data);
            Assert.Equal("55,56", game.objectSnap[9].Data);
            DropBlock(game, 0, 5);
            Assert.Equal("5", game.objectSnap[0].Data);
            // A cell's Data tells whether it is occupied: 5 is now taken, 36 is freed by block 0,
            // and 37 still holds another block.
            Assert.Equal(new object[] { true, false, true }, new[] { 5, 36, 37 }.Select(i => game.checkRect[i].Data));
            // A click on a cell and then on the tyre, with the blocks not cleared, still loads no
            // level.
            Host.Click(game.checkRect[36]);
            Host.Click(game.rubber);
            Host.Run(4f);
            Assert.Empty(Host.Errors);
            Assert.Empty(Host.Levels);
        }

        // ---------------------------------------------------------------- D5 Padlock

        static Gembok PadlockGame()
        {
            Gembok game = Play.Level<Gembok>("MiniGame Gembok", "Scene 52", new[] { "Back", "Skip", "Bottom Location" }, s =>
            {
                // The padlock has six pins, iron[0] to iron[5].
                Rig.Array<UIButtonMelvato>(s, "iron", 6);
                GameObject panel = Play.Panel(s);
                // These four panel buttons get colliders; both tools are tied to the "Minigame
                // Gembok" one.
                foreach (string name in new[] { "Minigame Gembok", "no_hairpin", "paperclip", "hairpin" })
                    Host.Add<UIButton>(name, panel).gameObject.Add<BoxCollider>();
            }, p =>
            {
                Play.Holds(p, "item_paperclipbended", "item_hairpin");
                Rig.Have(ref p.itemState.paperclipbended, "Minigame Gembok");
                Rig.Have(ref p.itemState.hairpin, "Minigame Gembok");
            });
            UIButton padlock = GameObject.Find("Minigame Gembok").GetComponent<UIButton>();
            // Both tools are dropped on the padlock before the pins can be tried, then one second
            // and a press follow.
            Play.Use("item_paperclipbended", padlock);
            Play.Use("item_hairpin", padlock);
            Host.Run(1f);
            Host.Press();
            return game;
        }

        /// <summary>
        /// Clicks the pins by index with 0.6 s between clicks.
        /// </summary>
        static void Pins(Gembok game, params int[] pins)
        {
            foreach (int pin in pins)
            {
                Host.Click(game.iron[pin]);
                Host.Run(0.6f);
            }
        }

        [Fact]
        public void D5_Gembok_PaperclipHairpinAndTheSixPinsInOrderOpenThePadlock()
        {
            Gembok game = PadlockGame();
            // Reading randomNum gives the order the game drew for this run.
            Pins(game, Play.Field<int[]>(game, "randomNum")); // the lock's hidden order
            Host.Run(5f);
            Assert.Empty(Host.Errors);
            Assert.Equal(ItemState.Used1, _GameSaveLoad.GameData().itemState.hairpin.itemState);
            Assert.Equal(ItemState.Used1, _GameSaveLoad.GameData().itemState.paperclipbended.itemState);
            Assert.True(GlobalDefines.Instance.FINISH_MG);
            Assert.Equal("MG Gembok", GlobalDefines.Instance.NAME_OF_MG);
            Assert.Equal(new[] { "Scene 52" }, Host.Levels);
        }

        [Fact]
        public void D5_Gembok_AWrongPinResetsThePadlock()
        {
            Gembok game = PadlockGame();
            int[] order = Play.Field<int[]>(game, "randomNum");
            // Skipping order[1] makes the second click wrong, so the lock resets.
            Pins(game, order[0], order[2]);
            // After the reset the lock expects order[0] first, so starting from order[1] does not
            // open it and no level loads.
            Pins(game, order.Skip(1).ToArray());
            Host.Run(5f);
            Assert.Empty(Host.Levels);
            // The full order then opens the lock.
            Pins(game, order);
            Host.Run(5f);
            Assert.Empty(Host.Errors);
            Assert.Equal(new[] { "Scene 52" }, Host.Levels);
        }

        // ---------------------------------------------------------------- D6 Cable

        [Fact]
        public void D6_Kabel_AllSixtyTilesTurnedRightLightTheLamp()
        {
            // Sixty tiles are named Kabel01 to Kabel60, with two-digit numbers.
            Kabel game = Play.Level<Kabel>("MiniGame Kabel", "Scene 47", new[] { "Back", "Skip" },
                s => Rig.Array<UIButton>(s, "btnKabel", 60, i => "Kabel" + (i + 1).ToString("00")));
            // each tile is turned until it lies as the picture wants
            int[] state = Play.Field<int[]>(game, "stateKabel"), right = Play.Field<int[]>(game, "stateJawab");
            // Arrays are references, so `state` shows each turn as it happens. The cap of four
            // clicks stops the loop if a tile never reaches its wanted state.
            for (int i = 0; i < 60; i++)
                for (int turns = 0; state[i] != right[i] && turns < 4; turns++) Host.Click(game.btnKabel[i]);
            Host.Run(2f);
            // Two seconds after the last turn the background is fully opaque.
            Assert.Equal(1f, game.thisBG.Color.a);
            Host.Run(4f);
            Assert.Empty(Host.Errors);
            Assert.True(GlobalDefines.Instance.FINISH_MG);
            Assert.NotEqual(ItemState.Obtained, _GameSaveLoad.GameData().itemState.bulb2.itemState);
            Assert.Equal(new[] { "Scene 47" }, Host.Levels);
        }

        // ---------------------------------------------------------------- D7 Rat

        static Rat RatGame()
        {
            // The 70 cells are named "1" to "70", so cell n is hexagon[n - 1].
            return Play.Level<Rat>("MiniGame Rat", "Scene 4", new[] { "Bottom Location", "Back" },
                s => Rig.Array<UIButton>(s, "hexagon", 70, i => (i + 1).ToString()));
        }

        /// <summary>
        /// Parses the number Module.GetItemPos returns from the saved rat string at position 1.
        /// </summary>
        static int RatCell() { return int.Parse(Module.GetItemPos(_GameSaveLoad.GameData().miniGameState.rat, 1)); }

        [Fact]
        public void D7_Rat_BlockedAllRoundTheRatCantMoveAndThePlayerWins()
        {
            // The rat runs on Unity's Random: with its dice fixed, it starts on 36 and these blocks trap it.
            UnityEngine.Random.source = new System.Random(0);
            Rat game = RatGame();
            Assert.Equal(36, RatCell());
            // Reseeding here fixes the rat's moves during the sixteen blocks that follow.
            UnityEngine.Random.source = new System.Random(78332);
            foreach (int cell in new[] { 15, 58, 45, 40, 30, 50, 20, 18, 27, 49, 51, 19, 39, 29, 47, 38 })
            {
                // Checking before every click shows the level is only left after the last block.
                Assert.Empty(Host.Levels);
                Host.Click(game.hexagon[cell - 1]);
                Host.Run(1.5f);
            }
            Host.Run(3f);
            Assert.Empty(Host.Errors);
            Assert.True(GlobalDefines.Instance.FINISH_MG);
            Assert.Equal(new[] { "Scene 4" }, Host.Levels);
        }

        [Fact]
        public void D7_Rat_TheRatAtAnEdgeResetsTheBoard()
        {
            Rat game = RatGame();
            UnityEngine.Random.source = new System.Random(1);
            int clicks = 0;
            // A cell the rat is on is skipped. The loop stops once every cell is enabled again,
            // which means the board was reset.
            foreach (int cell in new[] { 12, 19, 52, 59, 13, 18, 53, 58 })
            {
                if (cell == RatCell()) continue;
                Host.Click(game.hexagon[cell - 1]);
                clicks++;
                Host.Run(2.5f);
                if (game.hexagon.All(h => h.controlIsEnabled)) break;
            }
            Assert.Empty(Host.Errors);
            Assert.True(game.hexagon.All(h => h.controlIsEnabled), "the board is cleared after " + clicks + " blocks");
            // After the reset the rat is saved on 35 or 36 and drawn on that cell.
            Assert.Contains(_GameSaveLoad.GameData().miniGameState.rat, new[] { "35", "36" });
            Assert.Equal(game.hexagon[RatCell() - 1].transform.localPosition, game.ratAnim.transform.localPosition);
            Assert.Empty(Host.Levels);
        }

        // ---------------------------------------------------------------- D8 Bug

        [Fact]
        public void D8_Bug_TenPairsSelectedWinAndAreSaved()
        {
            // Bugs 0–9 are named B1–B10 and bugs 10–19 FB1–FB10, with glows named to match; bug i
            // pairs with bug i + 10.
            Bug game = Play.Level<Bug>("MiniGame Bug", "Scene 19", new[] { "Bottom Location", "Back" }, s =>
            {
                foreach (UIButton bug in Rig.Array<UIButton>(s, "bug", 20, i => i < 10 ? "B" + (i + 1) : "FB" + (i - 9)))
                    bug.gameObject.Add<Animation>();
                Rig.Array<PackedSprite>(s, "bugGlow", 20, i => i < 10 ? "glowB" + (i + 1) : "FglowB" + (i - 9));
            });
            // The first pair is bug 0 and bug 10.
            Host.Click(game.bug[0]);
            Host.Click(game.bug[10]);
            Host.Run(3f);
            Host.Click(game.bug[1]);
            Host.Run(3f);
            // the first pair's release timer has run out, and the bug chosen since stays chosen
            Assert.False(game.bug[1].controlIsEnabled);
            // Bug 11 completes the second pair, then the last eight pairs are clicked with no
            // waits.
            Host.Click(game.bug[11]);
            for (int i = 2; i < 10; i++)
            {
                Host.Click(game.bug[i]);
                Host.Click(game.bug[i + 10]);
            }
            Host.Run(4f);
            Assert.Empty(Host.Errors);
            // All twenty bugs are in the saved list.
            Assert.Equal(20, Module.GetItemCount(_GameSaveLoad.GameData().miniGameState.bug));
            Assert.True(GlobalDefines.Instance.FINISH_MG);
            Assert.Equal(new[] { "Scene 19" }, Host.Levels);
        }

        // ---------------------------------------------------------------- D9 Window

        [Fact]
        public void D9_Window_TheRodSteeredOnTheKeyBringsTheHutKeyBackToScene5()
        {
            Window game = Play.Level<Window>("MiniGame Window", "Scene 5", new[] { "Bottom Location", "Back", "Skip" }, s =>
            {
                // The drop target and the key are renamed to the names the fishing rod's item
                // state and the reward use.
                s.checkDropFishingRod.name = "BackgroundWindow";
                s.itemHutKey.name = "hutkey";
                s.rod.gameObject.Add<Animation>();
                s.itemHutKey.gameObject.Add<Animation>();
            }, p =>
            {
                Play.Holds(p, "item_fishingrod");
                Rig.Items("item_hutkey");
                Rig.Have(ref p.itemState.fishingRod, "BackgroundWindow");
            });
            Play.Use("item_fishingrod", game.checkDropFishingRod);
            Host.Run(1f);
            Host.Press();
            // The mouse is set 150 px right of the screen centre and 120 px below it, since
            // Unity's mouse y grows upward.
            Input.mousePosition = new Vector3(Screen.width / 2 + 150, Screen.height / 2 - 120, 0);
            Host.Press();          // the rod's target glides onto the key...
            Host.Run(1.5f);
            Host.Press();          // ...and the rod strikes there
            // Ten seconds let the catch and the return to Scene 5 finish.
            Host.Run(10f);
            Assert.Empty(Host.Errors);
            Assert.Equal(ItemState.Used1, _GameSaveLoad.GameData().itemState.fishingRod.itemState);
            Assert.Equal(ItemState.Obtained, _GameSaveLoad.GameData().itemState.hutKey.itemState);
            Assert.Contains("item_hutkey", _GameSaveLoad.GameData().itemCollected);
            Assert.Equal(new[] { "Scene 5" }, Host.Levels);
        }
    }
}
