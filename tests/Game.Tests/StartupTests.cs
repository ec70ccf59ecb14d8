/*
 * Walks the start-up screens one test at a time. Each test calls Host.Start to begin a fresh run.
 * It builds only the objects a screen's script uses, through Rig and the nested Menu helpers, then
 * advances time with Host.Frames, Host.Run or Host.RunUntil. Finally it asserts on saved player
 * and setting data, on GlobalDefines, on the levels recorded in Host.Levels and on an empty
 * Host.Errors. Levels that a script loads are built by the Host.BuildLevel callback, so a test
 * that expects a chain of levels sets that callback before any frame runs. Within a test, all
 * wiring happens before the first frame is advanced.
 */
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
            // Single throws when no clone, or more than one clone, of the level has a child with
            // that name, so a duplicated level instance also fails the test.
            return Player.Live().Single(g => g.name == "Hidden Hotspot" && g.transform.parent.name == level);
        }

        [Fact]
        public void A2_DeveloperLogo_PlaysBothMoviesThenAsksForTheMainMenu()
        {
            Host.Start();
            TextManager.LoadLanguage("EN");
            _SettingSaveLoad.SettingData().musicVolume = 0.4f;
            GameObject root = Host.Object("Developer Logo");
            // MovieSubtitle is given two text objects, SubtitleJessica and SubtitleOther, to write
            // into while the logo movies play.
            root.Add<MovieSubtitle>().subtitle = new[] { Host.Add<SpriteText>("SubtitleJessica"), Host.Add<SpriteText>("SubtitleOther") };
            DeveloperLogo logo = Rig.Wire(root.Add<DeveloperLogo>(), 0);
            // An AudioSource is placed on the movie's object; the test later expects
            // logo.movieVolume to equal the 0.4 music volume set above.
            logo.playMobileMovie.gameObject.Add<AudioSource>();
            var played = new List<string>();
            // Each finished movie appends its path, so the list records the order in which the
            // movies played.
            logo.playMobileMovie.onFinished += m => played.Add(m.Path);

            // RunUntil stops as soon as any level is requested, so only the movies that finished
            // before that request are in the list.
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
            // The interface prefab is registered under the name that gets loaded; the test expects
            // exactly one live copy, even after a second level starts.
            Resources.Register("User Interface", Rig.UserInterface().root);
            // Each level prefab gets a child tagged InActive; the test expects that child to be
            // switched off in the live clone.
            foreach (string path in new[] { "Scene/Demo/Scene 1", "Scene/Scene 14" })
            {
                GameObject level = Host.Object(path);
                Host.Object("Hidden Hotspot", level).tag = "InActive";
                Resources.Register(path, level);
            }
            // Every level loaded later gets its own AMasterScript, so Scene 14 runs the same
            // start-up as Scene 1.
            Host.BuildLevel = level => Host.Add<AMasterScript>(level);
            Host.Add<AMasterScript>("Scene 1");

            // After one frame the interface exists and its controller is the singleton; seqCapture
            // is expected to reach 200 only after two more frames.
            Host.Frames(1);
            UIController live = GameObject.Find("User Interface").GetComponent<UIController>();
            Assert.Same(live, UIController.Instance);
            Host.Frames(2);
            Assert.Equal(200, live.seqCapture);
            Assert.False(Hotspot("Scene 1").activeSelf);

            // Loading Scene 14 runs AMasterScript again; Assert.Single then shows the interface
            // was not created a second time.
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
            // The script sits on an object named like the registered prefab; three frames are
            // allowed for the clone to appear with its tagged child turned off.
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
            // The check is placed under the menu's object and given the menu, whose first level
            // button is clicked below.
            var check = Host.Add<CheckUserNameOnPlay>("Prologue", menu.gameObject);
            check.mainMenu = menu;
            Rig.Wire(check, 0);
            Host.Frames(1);

            // Types a name no player has yet; half a second of time passes before the Casual
            // button is pressed.
            Menu.Type(check.playTextField, "Ann");
            Host.Run(0.5f);
            Host.Click(menu.gameLevelButton[0]);
            Host.Frames(1);

            // Expected result: one saved player named Ann at index 0, selected and greeted, the
            // naming panel hidden, GameLevel.Level1 saved as gameLevel 0, and the loading screen
            // requested.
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

            // First a name that differs from the saved "Ann" only in case, then an empty name;
            // Assert.Single checks that neither one added a player.
            Menu.Type(enter.txtField, "ann");
            Menu.Type(enter.txtField, "");
            Assert.Single(_GameSaveLoad._GameData);
            Menu.Type(enter.txtField, "Bob");
            Host.Frames(1);

            // Bob is appended after Ann, so the new player sits at index 1, and that index becomes
            // LAST_USER_INDEX.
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
            // Six players fill the list; the test expects creating a player to be disabled at six
            // and enabled again once there are five.
            for (int i = 1; i <= 6; i++) Rig.Player("P" + i);
            MainMenu menu = Menu.Build();
            ChangePlayer players = Menu.Players(menu);
            // These two buttons stand for the confirm buttons, bound by name to DeletePlayer and
            // SwitchUser on the player list.
            UIButton yes = Menu.Bind(Host.Add<UIButton>("Yes Delete", menu.gameObject), players, "DeletePlayer");
            UIButton ok = Menu.Bind(Host.Add<UIButton>("OK Player", menu.gameObject), players, "SwitchUser");
            Host.Run(2f);
            Assert.Equal(6, players.list.items.Count);
            Assert.False(players.btnCreate.controlIsEnabled);

            // Deletes the sixth player (index 5). The test expects the selection to fall to index
            // 4, P5, and that row's delete button to be hidden.
            Host.Click(players.deleteButton[5]);
            Host.Click(yes);
            Host.Frames(1);
            Assert.Equal(new[] { "P1", "P2", "P3", "P4", "P5" }, GlobalDefines.Instance.USER_NAME.list().Select(e => e.name));
            Assert.Equal(4, GlobalDefines.Instance.LAST_USER_INDEX);
            Assert.Equal("P5", players.welcomeText.Text);
            Assert.True(players.deleteButton[5].IsHidden());
            Assert.True(players.btnCreate.controlIsEnabled);
            // After CreateGameData the count is still five, so the deletion outlasts that call.
            _GameSaveLoad.CreateGameData();
            Assert.Equal(5, _GameSaveLoad._GameData.Count);

            // Selecting the first row and pressing OK switches to P1 at index 0.
            players.list.SetSelectedItem(0);
            Host.Click(ok);
            Host.Frames(1);
            Assert.Equal(0, GlobalDefines.Instance.LAST_USER_INDEX);
            Assert.Equal("P1", players.welcomeText.Text);

            // a player above the chosen one is deleted: the chosen player stays chosen
            players.list.SetSelectedItem(2);
            // Worked case: P3 at index 2 is chosen, then P1 at index 0 is deleted. P3 shifts down
            // to index 1, so LAST_USER_INDEX is expected to be 1, not 2.
            Host.Click(ok);
            Host.Click(players.deleteButton[0]);
            Host.Click(yes);
            Host.Frames(1);
            Assert.Equal(1, GlobalDefines.Instance.LAST_USER_INDEX);
            Assert.Equal("P3", players.welcomeText.Text);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void A6_Options_SlidersAndKeepAspectReachTheSoundAndAreReadBackAfterARestart()
        {
            // Start returns the data folder; it is kept so the second run can read the same saved
            // settings.
            string dir = Host.Start();
            Rig.Player();
            MainMenu menu = Menu.Build();
            Options options = Menu.Options(menu.gameObject);
            // One voice-over source is supplied so the voice slider has something to change.
            options.voiceOverProp.audioSource.Add(Host.Add<AudioSource>("button_voice"));
            UIButton close = Menu.Bind(Host.Add<UIButton>("Close Options", menu.gameObject), options, "CloseOptions");
            Host.Run(0.5f);

            float[] values = { 0.3f, 0.5f, 0.6f, 0.7f };
            // Each slider is set and then receives a release event, in the order Sliders returns
            // them: music, sound effects, ambience, voice.
            for (int i = 0; i < 4; i++)
            {
                Menu.Sliders(options)[i].Value = values[i];
                Host.Input(Menu.Sliders(options)[i], POINTER_INFO.INPUT_EVENT.RELEASE);
            }
            // Keep-aspect is clicked once; after the restart its state is expected to read Off.
            Host.Click(options.keepAspectRatio);
            Host.Click(close);
            Host.Frames(1);
            // Each value reaches its own target: 0.3 for the music, 0.5 for the button effects,
            // 0.6 for every ambience source and 0.7 for the voice.
            Assert.Equal(0.3f, GameObject.Find("Prefab_BGM").GetComponent<BGM>().audioSource.volume);
            Assert.Equal(0.5f, GameObject.Find("buttonSFX").GetComponent<AudioSource>().volume);
            Assert.All(options.ambienceProp.audioSource, a => Assert.Equal(0.6f, a.volume));
            Assert.Equal(0.7f, options.voiceOverProp.audioSource[0].volume);
            Assert.Empty(Host.Errors);

            // A second Start begins a new run. GAME_DATA_PATH is pointed at the first run's folder
            // before CreateGameData, so the new Options can read back the stored values.
            Host.Start();
            System.Environment.SetEnvironmentVariable("GAME_DATA_PATH", dir);
            _GameSaveLoad.CreateGameData();
            options = Menu.Options(Menu.Build().gameObject);
            Host.Frames(2);
            // All four slider values must match the values array exactly, in Sliders order.
            Assert.Equal(values, Menu.Sliders(options).Select(slider => slider.Value));
            Assert.Equal("Off", options.keepAspectRatio.StateName);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void A6_ConfirmAspectRatio_KeepAspectTurnedOnAsksAndNoTurnsItOffAgain()
        {
            Host.Start();
            Rig.Player();
            // Keep-aspect starts off, so the click turns it on and the confirmation is expected to
            // appear.
            _SettingSaveLoad.SettingData().keepAspectRatio = false;
            Options options = Menu.Options(Menu.Build().gameObject);
            Host.Frames(2);

            Host.Click(options.keepAspectRatio);
            Host.Frames(1);
            Assert.True(_SettingSaveLoad.SettingData().keepAspectRatio);
            // Answering No must set the setting back to false, show Off on the button and hide the
            // panel within half a second.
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
            // Three language buttons named EN, DE and FR, so index 1 is DE and index 2 is FR.
            Rig.Array<UIButton>(change, "allLanguage", 3, i => new[] { "EN", "DE", "FR" }[i]);
            // A reloaded level gets a help text that holds a key, with two-slot font and material
            // arrays for LocalizationString; after the change the key is expected to show in
            // German.
            Host.BuildLevel = level =>
            {
                var text = Host.Add<SpriteText>("Help Text");
                text.Text = "HELP_PRESSTOCONTINUE";
                LocalizationString loc = text.gameObject.Add<LocalizationString>();
                loc.font = new TextAsset[2];
                loc.materials = new Material[2];
            };
            Host.Run(1.1f);

            // FR is picked and then cancelled; a later OK must keep EN, hide the panel and load no
            // level.
            Host.Click(change.allLanguage[2]);
            Host.Click(change.cancelButton);
            Host.Run(0.5f);
            Host.Click(change.okButton);
            Host.Run(0.2f);
            Assert.Equal("EN", GlobalDefines.Instance.GAME_LANGUAGE);
            Assert.False(menu.changeLanguagePanel.shown);
            Assert.Empty(Host.Levels);

            // DE with OK changes the language and reloads MainMenu, whose help key then shows its
            // German text.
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

            // For a fresh player the opening movie plays before Scene 1 is requested, and the bar
            // is full at that point.
            Host.RunUntil(() => Host.Levels.Count > 0);
            Assert.Equal(new[] { "opening2.ogv" }, played);
            Assert.Equal(new[] { "Scene 1" }, Host.Levels);
            Assert.Equal(1f, loading.bar.Value);
            // Two more seconds let loading finish: both flags are expected to be false and the
            // loadingParent holder to be gone.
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
            // A lastScene on the player marks a saved game; Scene 7 is expected to load with the
            // menu music playing.
            Rig.Player().lastScene = "Scene 7";
            LoadingScreen loading = Menu.Loading();

            Host.Run(2f);

            Assert.Equal(new[] { "Scene 7" }, Host.Levels);
            Assert.True(GameObject.Find("Prefab_BGM").GetComponent<AudioSource>().isPlaying);
            Assert.False(GlobalDefines.Instance.IS_LOADING);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void A9_Decoy_FlashBackPlaysTheQueuedMovieThenGoesBackToTheLastScene()
        {
            Host.Start();
            Rig.Player().lastScene = "Scene 22";
            List<string> played = Menu.Movies();
            // The queued name is the movie to play; the recorded path adds .ogv to it.
            GlobalDefines.Instance.MOVIE_NAME_TO_PLAY = "hans_flashback";
            // Decoy gets a main camera to work with.
            Host.Add<Decoy>("Decoy").mainCamera = Host.Add<Camera>("Main Camera");

            // Waits for three loads: FlashBack plays the movie, then Decoy, then the saved last
            // scene. Both queued names must be empty afterwards.
            Host.RunUntil(() => Host.Levels.Count == 3);

            Assert.Equal(new[] { "hans_flashback.ogv" }, played);
            Assert.Equal(new[] { "FlashBack", "Decoy", "Scene 22" }, Host.Levels);
            Assert.Equal(string.Empty, GlobalDefines.Instance.MOVIE_NAME_TO_PLAY);
            Assert.Equal(string.Empty, GlobalDefines.Instance.LOAD_NEW_LEVEL_PASSING_DECOY);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void A9_FlashBack_AClickSkipsTheMovieThatPlays()
        {
            Host.Start();
            Rig.Player().lastScene = "Scene 22";
            List<string> played = Menu.Movies();
            MobileMovieTexture.frames = int.MaxValue; // the movie plays on until it is skipped
            GlobalDefines.Instance.MOVIE_NAME_TO_PLAY = "hans_flashback";
            Application.LoadLevel("FlashBack");
            // After five seconds the movie is still playing and only FlashBack has been loaded.
            Host.Run(5f);
            MobileMovieTexture movie = GameObject.Find("FlashBack").GetComponent<FlashBack>().playMobileMovie;
            Assert.True(movie.isPlaying);
            Assert.Equal(new[] { "FlashBack" }, Host.Levels);

            // One press skips the movie: playing stops, its path is still reported through
            // onFinished, and the same three-level chain follows.
            Host.Press();
            Host.RunUntil(() => Host.Levels.Count == 3);

            Assert.False(movie.isPlaying);
            Assert.Equal(new[] { "hans_flashback.ogv" }, played);
            Assert.Equal(new[] { "FlashBack", "Decoy", "Scene 22" }, Host.Levels);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void A9_FlashBack_TheFactChainsBothEndingsThenTheCredits()
        {
            Host.Start();
            // MovieScene61 is set to the_fact and saved before the chain starts.
            Rig.Player().MovieScene61 = "the_fact";
            _GameSaveLoad.Save();
            List<string> played = Menu.Movies();
            GlobalDefines.Instance.MOVIE_NAME_TO_PLAY = "the_fact";
            Application.LoadLevel("FlashBack");

            Host.RunUntil(() => Host.Levels.Contains("Credits"));

            Assert.Equal(new[] { "the_fact.ogv", "ending.ogv", "ending2.ogv" }, played);
            // Three FlashBack and Decoy pairs, one for each movie, come before Credits; both
            // ending flags must be saved and TEMP_IN_SCENE set to TheEnd.
            Assert.Equal("FlashBack,Decoy,FlashBack,Decoy,FlashBack,Decoy,Credits", string.Join(",", Host.Levels));
            Assert.True(_GameSaveLoad.GameData().isAlreadyPlayMovieEnding1 && _GameSaveLoad.GameData().isAlreadyPlayMovieEnding2);
            Assert.Equal("TheEnd", GlobalDefines.Instance.TEMP_IN_SCENE);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void A10_Credits_LoopWithTheirMusicUntilAClickLeadsToTheMainMenu()
        {
            Host.Start();
            TextManager.LoadLanguage("EN");
            Rig.Sound();
            _SettingSaveLoad.SettingData().musicVolume = 0.6f;
            Credits credits = Rig.Wire(Host.Add<Credits>("Credits"), 0);
            // The credits music gets a clip to play; the font and material arrays have two slots
            // each.
            credits.bgm.clip = new AudioClip();
            credits.font = new TextAsset[2];
            credits.materials = new Material[2];
            // One localised text holds the key JESSICA, which is expected to read Jessica after
            // three seconds.
            Rig.Array<SpriteText>(credits, "textLocalisation", 1)[0].Text = "JESSICA";
            Host.Run(3f);

            // The shared menu music object is gone, while the credits' own music loops at the
            // saved 0.6 and no level has been loaded yet.
            Assert.Null(GameObject.Find("Prefab_BGM"));
            Assert.True(credits.bgm.isPlaying && credits.bgm.loop);
            Assert.Equal(0.6f, credits.bgm.volume);
            Assert.Equal("Jessica", credits.textLocalisation[0].Text);
            Assert.Empty(Host.Levels);
            // focus lost and back: the time scale drops to 0 and returns, and so does the sound
            Time.timeScale = 0;
            Host.Frames(1);
            Assert.True(AudioListener.pause);
            Time.timeScale = 1;
            Host.Frames(1);
            Assert.False(AudioListener.pause);

            // A press followed by 2.5 seconds leads to MainMenu.
            Host.Press();
            Host.Run(2.5f);
            Assert.Equal(new[] { "MainMenu" }, Host.Levels);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void A11_DemoEnd_AClickLeadsToTheInAppPromo()
        {
            Host.Start();
            Rig.Sound();
            DemoEnd end = Rig.Wire(Host.Add<DemoEnd>("Demo End"), 0);
            Host.Frames(2);

            // Clicking the background must remove the shared music, record Scene 13 as the
            // previous scene and load InAppPromo.
            Host.Click(end.background);
            Host.Frames(1);

            Assert.Null(GameObject.Find("Prefab_BGM"));
            Assert.Equal("Scene 13", GlobalDefines.Instance.PREVIOUS_SCENE);
            Assert.Equal(new[] { "InAppPromo" }, Host.Levels);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void A12_ExitGame_YesInTheDemoAsksForAnAdNoCloses()
        {
            Host.Start();
            ExitGame exit = Rig.Wire(Host.Add<ExitGame>("Exit Game"), 0);
            Host.Frames(1);

            // In the demo, Yes shows one interstitial ad and does not quit; No then removes the
            // dialog within a frame.
            Host.Click(exit.yesExit);
            Assert.Equal(1, MelvatoAds.interstitialShows);
            Assert.False(Application.quit);
            Host.Click(exit.noExit);
            Host.Frames(1);
            Assert.Null(GameObject.Find("Exit Game"));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void A12_ExitGame_YesQuitsInTheFullGameAndWhenAdsAreLocked()
        {
            // Runs twice: once as the bought full game and once with ads locked. Both runs must
            // quit without showing an ad.
            foreach (bool full in new[] { true, false })
            {
                Host.Start();
                if (full) Host.BootBought(); else MelvatoAds.lockAds = true;
                ExitGame exit = Rig.Wire(Host.Add<ExitGame>("Exit Game"), 0);
                Host.Frames(1);

                Host.Click(exit.yesExit);

                Assert.True(Application.quit);
                Assert.Equal(0, MelvatoAds.interstitialShows);
            }
        }

        [Fact]
        public void A13_BGM_MenuMusicThenTheChapterOfTheLastSceneOnAModeChange()
        {
            Host.Start();
            // With lastScene Scene 30 the menu music plays first; after GAME_MODE becomes onGame3
            // the clip is expected to be Chapter3, still at 0.8.
            Rig.Player().lastScene = "Scene 30";
            _SettingSaveLoad.SettingData().musicVolume = 0.8f;
            Rig.Sound();
            AudioSource music = GameObject.Find("Prefab_BGM").GetComponent<BGM>().audioSource;
            Host.Run(0.5f);
            Assert.Equal("MainMenu_Audio", music.clip.name);
            Assert.True(music.isPlaying && music.loop);
            Assert.Equal(0.8f, music.volume);

            GlobalDefines.Instance.GAME_MODE = GameMode.onGame3;
            Host.Run(0.5f);

            Assert.Equal("Chapter3", music.clip.name);
            Assert.True(music.isPlaying);
            Assert.Equal(0.8f, music.volume);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void A14_Pause_MenuStopsTimeUntilTheOptionsCloseMainMenuGoesThroughDecoy()
        {
            Host.Start();
            Rig.Player().lastScene = "Scene 2";
            Rig.Sound();
            // CREATE_INTERFACE is set as a level would set it; going back to the main menu must
            // clear it and destroy the interface.
            GlobalDefines.Instance.CREATE_INTERFACE = true;
            Rig.Interface it = Rig.UserInterface();
            it.ui.menu.name = "Menu";
            // The menu button is renamed Menu and objToDrag is cleared before the pause object is
            // created under the interface root.
            it.ui.objToDrag = null;
            Pause pause = Rig.Wire(Host.Add<Pause>("Pause Controller", Host.Object("Pause", it.root)), 0);
            // The pause panel starts offscreen at x 2000.
            pause.pausePanel.transform.localPosition = new Vector3(2000f, 0f, 0f);
            Menu.Bind(pause.toMainMenu, pause, "GoBackToMainMenu");
            Options options = Menu.Options(pause.gameObject);
            UIButton close = Menu.Bind(Host.Add<UIButton>("Close Options", pause.gameObject), options, "CloseOptions");
            Host.Frames(2);

            Host.Click(it.ui.menu);
            Host.Run(0.5f);
            // Time.time is read after half a second; another half second must leave it unchanged
            // with timeScale 0, showing that game time stops.
            float time = Time.time;
            Host.Run(0.5f);
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal(time, Time.time);
            // Closing the options brings timeScale back to 1.
            Host.Click(close);
            Host.Frames(1);
            Assert.Equal(1f, Time.timeScale);

            Host.Click(it.ui.menu);
            Host.Run(0.5f);
            // The main-menu button must leave timeScale at 1 and lead to Decoy, not straight to
            // MainMenu.
            Host.Click(pause.toMainMenu);
            Host.Frames(2);
            Assert.Equal(1f, Time.timeScale);
            Assert.False(GlobalDefines.Instance.CREATE_INTERFACE);
            Assert.Null(GameObject.Find("User Interface"));
            Assert.Equal(new[] { "Decoy" }, Host.Levels);
            Assert.Empty(Host.Errors);
        }

        // The main menu level's objects the start-up jobs use.
        private static class Menu
        {
            // The "Controller" with MainMenu, its game-level buttons (casual, normal) and the sound objects it leaves.
            internal static MainMenu Build()
            {
                // Rig.Sound runs first so the sound objects exist before MainMenu and Options look
                // them up.
                Rig.Sound();
                MainMenu menu = Rig.Wire(Host.Add<MainMenu>("Controller"), 0);
                // Index 0 is Casual and index 1 is Normal.
                Rig.Array<UIButton>(menu, "gameLevelButton", 2, i => i == 0 ? "Casual" : "Normal");
                return menu;
            }

            // Runs a method of the game when the control's value changes, as the level's EZGUI wiring does.
            internal static T Bind<T>(T control, MonoBehaviour script, string method) where T : AutoSpriteControlBase
            {
                // The method is given as a string, so renaming it is not caught at compile time.
                control.scriptWithMethodToInvoke = script;
                control.methodToInvoke = method;
                return control;
            }

            internal static Options Options(GameObject parent)
            {
                var options = Host.Add<Options>("Options", parent);
                // Find returns null unless the sound objects were made first, as Build does;
                // GetComponent on that null would throw.
                options.ambienceProp = GameObject.Find("Prefab_Ambience").GetComponent<Ambience>();
                // Rig.Wire runs after ambienceProp is set, and the confirm dialog is then pointed
                // at the same keep-aspect button.
                Rig.Wire(options, 1);
                options.confirmAspectRatio.keepAspectRatio = options.keepAspectRatio;
                // Each of the four sliders and both toggles is bound to its setter on this
                // Options.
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
                Host.Add<Camera>("Loading Camera");
                LoadingScreen loading = Rig.Wire(Host.Add<LoadingScreen>("Loading"), 0);
                loading.gameObject.Add<MovieSubtitle>().subtitle = Rig.Array<SpriteText>(loading, "subtitle", 2);
                loading.playMobileMovie.gameObject.Add<AudioSource>();
                // loadingParent is moved to the scene root and the bar, background and rose are
                // placed under it, so removing that one holder removes them all, as A8 expects.
                loading.loadingParent.transform.parent = null;
                foreach (Component c in new Component[] { loading.bar, loading.background, loading.rose }) c.transform.parent = loading.loadingParent.transform;
                return loading;
            }

            // The Decoy and FlashBack levels; returns the movies played, in order.
            internal static List<string> Movies()
            {
                Rig.Sound();
                var played = new List<string>();
                Host.BuildLevel = level =>
                {
                    // Decoy gets a camera each time it loads; every level other than Decoy and
                    // FlashBack is left empty.
                    if (level == "Decoy") Host.Add<Decoy>("Decoy").mainCamera = Host.Add<Camera>("Main Camera");
                    if (level != "FlashBack") return;
                    FlashBack flashBack = Rig.Wire(Host.Add<FlashBack>("FlashBack"), 0);
                    flashBack.gameObject.Add<MovieSubtitle>().subtitle = new[] { Host.Add<SpriteText>("SubtitleJessica"), Host.Add<SpriteText>("SubtitleOther") };
                    flashBack.playMobileMovie.gameObject.Add<AudioSource>();
                    // The same list is returned to the test and filled by every FlashBack built,
                    // so across chained loads it keeps all movies in order.
                    flashBack.playMobileMovie.onFinished += m => played.Add(m.Path);
                };
                return played;
            }

            internal static UISlider[] Sliders(Options options)
            {
                // The order is music, sound effects, environment, voice; A6 matches its values
                // array against it.
                return new[] { options.sliderMusic, options.sliderSFX, options.sliderEnvironment, options.sliderVoice };
            }

            internal static ChangePlayer Players(MainMenu menu)
            {
                var players = Host.Add<ChangePlayer>("Change Player", menu.gameObject);
                // ChangePlayer gets its own Options under the menu, which needs the sound objects
                // Build made.
                players.optionsProp = Options(menu.gameObject);
                Rig.Wire(players, 1);
                // One delete button for each allowed user, maxUser in all, named Delete1 and
                // onwards.
                Rig.Array<UIBtnChangePanel>(players, "deleteButton", players.maxUser, i => "Delete" + (i + 1));
                players.listPlayerObj = new[] { Host.Object("Player Name"), Host.Object("Player Name JA") };
                return players;
            }

            // The player types a name (the field's text changes over some frames), then presses Return.
            internal static void Type(UITextField field, string text)
            {
                // The text is set and one frame passes before Host.Type sends it, so the field has
                // changed before Return is pressed.
                field.Text = text;
                Host.Frames(1);
                Host.Type(field, text);
            }
        }
    }
}
