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

        [Fact]
        public void A5_ChangePlayer_DeleteAndSwitchPlayersCreateOnlyUnderSix()
        {
            Host.Start();
            for (int i = 1; i <= 6; i++) Rig.Player("P" + i);
            MainMenu menu = Menu.Build();
            ChangePlayer players = Menu.Players(menu);
            UIButton yes = Menu.Bind(Host.Add<UIButton>("Yes Delete", menu.gameObject), players, "DeletePlayer");
            UIButton ok = Menu.Bind(Host.Add<UIButton>("OK Player", menu.gameObject), players, "SwitchUser");
            Host.Run(2f);
            Assert.Equal(6, players.list.items.Count);
            Assert.False(players.btnCreate.controlIsEnabled);

            Host.Click(players.deleteButton[5]);
            Host.Click(yes);
            Host.Frames(1);
            Assert.Equal(new[] { "P1", "P2", "P3", "P4", "P5" }, GlobalDefines.Instance.USER_NAME.list().Select(e => e.name));
            Assert.Equal(4, GlobalDefines.Instance.LAST_USER_INDEX);
            Assert.Equal("P5", players.welcomeText.Text);
            Assert.True(players.deleteButton[5].IsHidden());
            Assert.True(players.btnCreate.controlIsEnabled);
            _GameSaveLoad.CreateGameData();
            Assert.Equal(5, _GameSaveLoad._GameData.Count);

            players.list.SetSelectedItem(0);
            Host.Click(ok);
            Host.Frames(1);
            Assert.Equal(0, GlobalDefines.Instance.LAST_USER_INDEX);
            Assert.Equal("P1", players.welcomeText.Text);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void A6_Options_SlidersAndKeepAspectReachTheSoundAndAreReadBackAfterARestart()
        {
            string dir = Host.Start();
            Rig.Player();
            MainMenu menu = Menu.Build();
            Options options = Menu.Options(menu);
            options.voiceOverProp.audioSource.Add(Host.Add<AudioSource>("button_voice"));
            UIButton close = Menu.Bind(Host.Add<UIButton>("Close Options", menu.gameObject), options, "CloseOptions");
            Host.Run(0.5f);

            float[] values = { 0.3f, 0.5f, 0.6f, 0.7f };
            for (int i = 0; i < 4; i++)
            {
                Menu.Sliders(options)[i].Value = values[i];
                Host.Input(Menu.Sliders(options)[i], POINTER_INFO.INPUT_EVENT.RELEASE);
            }
            Host.Click(options.keepAspectRatio);
            Host.Click(close);
            Host.Frames(1);
            Assert.Equal(0.3f, GameObject.Find("Prefab_BGM").GetComponent<BGM>().audioSource.volume);
            Assert.Equal(0.5f, GameObject.Find("buttonSFX").GetComponent<AudioSource>().volume);
            Assert.All(options.ambienceProp.audioSource, a => Assert.Equal(0.6f, a.volume));
            Assert.Equal(0.7f, options.voiceOverProp.audioSource[0].volume);
            Assert.Empty(Host.Errors);

            Host.Start();
            System.Environment.SetEnvironmentVariable("GAME_DATA_PATH", dir);
            _GameSaveLoad.CreateGameData();
            options = Menu.Options(Menu.Build());
            Host.Frames(2);
            Assert.Equal(values, Menu.Sliders(options).Select(slider => slider.Value));
            Assert.Equal("Off", options.keepAspectRatio.StateName);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void A6_ConfirmAspectRatio_KeepAspectTurnedOnAsksAndNoTurnsItOffAgain()
        {
            Host.Start();
            Rig.Player();
            _SettingSaveLoad.SettingData().keepAspectRatio = false;
            Options options = Menu.Options(Menu.Build());
            Host.Frames(2);

            Host.Click(options.keepAspectRatio);
            Host.Frames(1);
            Assert.True(_SettingSaveLoad.SettingData().keepAspectRatio);
            Host.Click(options.confirmAspectRatio.no);
            Host.Run(0.5f);

            Assert.False(_SettingSaveLoad.SettingData().keepAspectRatio);
            Assert.Equal("Off", options.keepAspectRatio.StateName);
            Assert.False(options.confirmAspectRatio.panel.shown);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void A7_ChangeLanguage_CancelKeepsTheLanguageOkRestartsTheMenuInTheChosenOne()
        {
            Host.Start();
            TextManager.LoadLanguage(GlobalDefines.Instance.GAME_LANGUAGE);
            MainMenu menu = Menu.Build();
            var change = Rig.Wire(Host.Add<ChangeLanguage>("Change Language", menu.gameObject), 0);
            Rig.Array<UIButton>(change, "allLanguage", 3, i => new[] { "EN", "DE", "FR" }[i]);
            Host.BuildLevel = level =>
            {
                var text = Host.Add<SpriteText>("Help Text");
                text.Text = "HELP_PRESSTOCONTINUE";
                LocalizationString loc = text.gameObject.Add<LocalizationString>();
                loc.font = new TextAsset[2];
                loc.materials = new Material[2];
            };
            Host.Run(1.1f);

            Host.Click(change.allLanguage[2]);
            Host.Click(change.cancelButton);
            Host.Run(0.5f);
            Assert.Equal("EN", GlobalDefines.Instance.GAME_LANGUAGE);
            Assert.False(menu.changeLanguagePanel.shown);
            Assert.Empty(Host.Levels);

            Host.Click(change.allLanguage[1]);
            Host.Click(change.okButton);
            Host.Run(0.2f);
            Assert.Equal("DE", GlobalDefines.Instance.GAME_LANGUAGE);
            Assert.Equal(new[] { "MainMenu" }, Host.Levels);
            Assert.Equal("Klicken zum Fortfahren", GameObject.Find("Help Text").GetComponent<SpriteText>().Text);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void A8_LoadingScreen_FirstPlayShowsTheOpeningMovieThenLoadsScene1()
        {
            Host.Start();
            Rig.Player();
            LoadingScreen loading = Menu.Loading();
            var played = new List<string>();
            loading.playMobileMovie.onFinished += m => played.Add(m.Path);

            Host.RunUntil(() => Host.Levels.Count > 0);
            Assert.Equal(new[] { "opening2.ogv" }, played);
            Assert.Equal(new[] { "Scene 1" }, Host.Levels);
            Assert.Equal(1f, loading.bar.Value);
            Host.Run(2f);

            Assert.False(GlobalDefines.Instance.IS_LOADING);
            Assert.False(GlobalDefines.Instance.FIRST_TIME_PLAY);
            Assert.Null(GameObject.Find("loadingParent"));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void A8_LoadingScreen_ASavedGameGoesBackToItsLastSceneWithTheMusic()
        {
            Host.Start();
            Rig.Player().lastScene = "Scene 7";
            LoadingScreen loading = Menu.Loading();

            Host.Run(2f);

            Assert.Equal(new[] { "Scene 7" }, Host.Levels);
            Assert.True(GameObject.Find("Prefab_BGM").GetComponent<AudioSource>().isPlaying);
            Assert.False(GlobalDefines.Instance.IS_LOADING);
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

        // The loading level: LoadingScreen with its movie and subtitles; the bar, background and rose under loadingParent.
        internal static LoadingScreen Loading()
        {
            Rig.Sound();
            Resources.Register("Audio/Movie/opening2_audio", new AudioClip());
            Host.Add<Camera>("Loading Camera");
            LoadingScreen loading = Rig.Wire(Host.Add<LoadingScreen>("Loading"), 0);
            loading.gameObject.Add<MovieSubtitle>().subtitle = Rig.Array<SpriteText>(loading, "subtitle", 2);
            loading.playMobileMovie.gameObject.Add<AudioSource>();
            loading.loadingParent.transform.parent = null;
            foreach (Component c in new Component[] { loading.bar, loading.background, loading.rose }) c.transform.parent = loading.loadingParent.transform;
            return loading;
        }

        internal static UISlider[] Sliders(Options options)
        {
            return new[] { options.sliderMusic, options.sliderSFX, options.sliderEnvironment, options.sliderVoice };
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
