using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // A2-A14: the screens after the boot, each from the class Unity calls, as a player meets them.
    public class StartupTests
    {
        // The "InActive" object of a level prefab's clone (only the registered prefab holds one).
        static GameObject Hotspot(string level)
        {
            return Player.Live().Single(g => g.name == "Hidden Hotspot" && g.transform.parent.name == level);
        }

        [Fact]
        public void A2_DeveloperLogo_PlaysBothMoviesThenAsksForTheMainMenu()
        {
            Host.Start();
            TextManager.LoadLanguage("EN");
            _SettingSaveLoad.SettingData().musicVolume = 0.4f;
            GameObject root = Host.Object("Developer Logo");
            root.Add<MovieSubtitle>().subtitle = new[] { Host.Add<SpriteText>("SubtitleJessica"), Host.Add<SpriteText>("SubtitleOther") };
            DeveloperLogo logo = Rig.Wire(root.Add<DeveloperLogo>(), 0);
            logo.playMobileMovie.gameObject.Add<AudioSource>();
            var played = new List<string>();
            logo.playMobileMovie.onFinished += m => played.Add(m.Path);

            Host.RunUntil(() => Host.Levels.Count > 0);

            Assert.Equal(new[] { "developer.ogv", "opening1.ogv" }, played);
            Assert.Equal(0.4f, logo.movieVolume.volume);
            Assert.Equal(new[] { "MainMenu" }, Host.Levels);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void A3_AMasterScript_BringsTheInterfaceOnceAndTheDemoLevel()
        {
            Host.Start();
            Rig.Player();
            Rig.Sound();
            Resources.Register("User Interface", Rig.UserInterface().root);
            foreach (string path in new[] { "Scene/Demo/Scene 1", "Scene/Scene 14" })
            {
                GameObject level = Host.Object(path);
                Host.Object("Hidden Hotspot", level).tag = "InActive";
                Resources.Register(path, level);
            }
            Host.BuildLevel = level => Host.Add<AMasterScript>(level);
            Host.Add<AMasterScript>("Scene 1");

            Host.Frames(1);
            UIController live = GameObject.Find("User Interface").GetComponent<UIController>();
            Assert.Same(live, UIController.Instance);
            Host.Frames(2);
            Assert.Equal(200, live.seqCapture);
            Assert.False(Hotspot("Scene 1").activeSelf);

            Application.LoadLevel("Scene 14");
            Host.Frames(3);
            Assert.Single(Player.Live(), g => g.name == "User Interface");
            Assert.False(Hotspot("Scene 14").activeSelf);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void A3_MainMenuScript_BringsTheMenuPrefabAndHidesItsInActiveObjects()
        {
            Host.Start();
            GameObject menu = Host.Object("MainMenu");
            Host.Object("Hidden Hotspot", menu).tag = "InActive";
            Resources.Register("MainMenu", menu);
            Host.Add<MainMenuScript>("MainMenu");

            Host.Frames(3);

            Assert.False(Hotspot("MainMenu").activeSelf);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void A4_CheckUserNameOnPlay_NewNameMakesASelectedPlayerThenTheLevelChoiceLoads()
        {
            Host.Start();
            MainMenu menu = Menu.Build();
            var check = Host.Add<CheckUserNameOnPlay>("Prologue", menu.gameObject);
            check.mainMenu = menu;
            Rig.Wire(check, 0);
            Host.Frames(1);

            Menu.Type(check.playTextField, "Ann");
            Host.Run(0.5f);
            Host.Click(menu.gameLevelButton[0]);
            Host.Frames(1);

            Assert.Equal("Ann", _GameSaveLoad._GameData.Single().userName);
            Assert.Equal(0, GlobalDefines.Instance.LAST_USER_INDEX);
            Assert.Equal(0, GlobalDefines.Instance.USER_NAME._selected);
            Assert.Equal("Ann", check.welcomeText.Text);
            Assert.False(check.createNamePanel.shown);
            Assert.Equal(GameLevel.Level1, GlobalDefines.Instance.GAME_LEVEL);
            Assert.Equal(0, _GameSaveLoad.GameData().gameLevel);
            Assert.Equal(new[] { "LoadingScreen" }, Host.Levels);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void A4_EnterName_AnExistingOrEmptyNameAddsNoPlayerANewOneIsAddedAndSelected()
        {
            Host.Start();
            Rig.Player("Ann");
            MainMenu menu = Menu.Build();
            ChangePlayer players = Menu.Players(menu);
            var enter = Host.Add<EnterName>("Enter Name", menu.gameObject);
            enter.changePlayerProp = players;
            enter.optionsProp = players.optionsProp;
            enter.mainMenu = menu;
            Rig.Wire(enter, 0);
            Host.Frames(1);

            Menu.Type(enter.txtField, "ann");
            Menu.Type(enter.txtField, "");
            Assert.Single(_GameSaveLoad._GameData);
            Menu.Type(enter.txtField, "Bob");
            Host.Frames(1);

            Assert.Equal(new[] { "Ann", "Bob" }, _GameSaveLoad._GameData.Select(g => g.userName));
            Assert.Equal(new[] { "Ann", "Bob" }, GlobalDefines.Instance.USER_NAME.list().Select(e => e.name));
            Assert.Equal(1, GlobalDefines.Instance.LAST_USER_INDEX);
            Assert.Equal("Bob", enter.welcomeText.Text);
            Assert.Empty(Host.Errors);
        }
    }

    // The main menu level's objects the start-up jobs use.
    static class Menu
    {
        // The "Controller" with MainMenu, its game-level buttons (casual, normal) and the sound objects it leaves.
        internal static MainMenu Build()
        {
            Rig.Sound();
            MainMenu menu = Rig.Wire(Host.Add<MainMenu>("Controller"), 0);
            Rig.Array<UIButton>(menu, "gameLevelButton", 2, i => i == 0 ? "Casual" : "Normal");
            return menu;
        }

        // Runs a method of the game when the control's value changes, as the level's EZGUI wiring does.
        internal static T Bind<T>(T control, MonoBehaviour script, string method) where T : AutoSpriteControlBase
        {
            control.scriptWithMethodToInvoke = script;
            control.methodToInvoke = method;
            return control;
        }

        internal static Options Options(MainMenu menu)
        {
            var options = Host.Add<Options>("Options", menu.gameObject);
            options.ambienceProp = GameObject.Find("Prefab_Ambience").GetComponent<Ambience>();
            Rig.Wire(options, 1);
            options.confirmAspectRatio.keepAspectRatio = options.keepAspectRatio;
            Bind(options.sliderMusic, options, "SetVolumeMusic");
            Bind(options.sliderSFX, options, "SetVolumeSound");
            Bind(options.sliderEnvironment, options, "SetVolumeAmbience");
            Bind(options.sliderVoice, options, "SetVolumeVoiceOver");
            Bind(options.keepAspectRatio, options, "SetAspectRatio");
            Bind(options.fullScreen, options, "SetFullScreen");
            return options;
        }

        internal static ChangePlayer Players(MainMenu menu)
        {
            var players = Host.Add<ChangePlayer>("Change Player", menu.gameObject);
            players.optionsProp = Options(menu);
            Rig.Wire(players, 1);
            Rig.Array<UIBtnChangePanel>(players, "deleteButton", players.maxUser, i => "Delete" + (i + 1));
            players.listPlayerObj = new[] { Host.Object("Player Name"), Host.Object("Player Name JA") };
            return players;
        }

        // The player types a name (the field's text changes over some frames), then presses Return.
        internal static void Type(UITextField field, string text)
        {
            field.Text = text;
            Host.Frames(1);
            Host.Type(field, text);
        }
    }
}
