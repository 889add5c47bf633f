/*
 * Drives the console host through whole scenes with xUnit and checks the results by object name,
 * by PlayerPrefs, and by the volume and time scale. The scene list, the prefs and the scripts'
 * statics are all static and shared, so the tests cannot run in parallel and each one starts from
 * a reset. Open must come before Do, because Run acts on whatever scene is loaded.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test lays out scenes and runs commands through the console host, as the program does.
public class Tests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so this resets, before every test, the shared
    /// values that the earlier tests changed.
    /// </summary>
    public Tests()
    {
        PlayerPrefs.DeleteAll();
        AudioListener.volume = 1f;
        Time.timeScale = 1f;
        MissionComplete.missionC = false;
    }

    /// <summary>
    /// Load on its own sends only Start, so a frame is run as well, just as Main does, to let
    /// Update apply the stored settings.
    /// </summary>
    static void Open(string scene)
    {
        Program.Load(scene);
        Do("frame");
    }

    /// <summary>
    /// Every command must succeed: Run returns text only when a command was refused.
    /// </summary>
    static void Do(params string[] commands)
    {
        foreach (string command in commands)
            Assert.Null(Program.Run(command));
    }

    /// <summary>
    /// Unlike GameObject.Find, this also sees inactive objects, so On can check that a panel is
    /// hidden. A name that is missing gives null, and On then throws.
    /// </summary>
    static GameObject Get(string name)
    {
        return GameObject.all.Find(g => g.name == name);
    }

    static bool On(string name)
    {
        return Get(name).active;
    }

    [Fact]
    public void MainMenuOpensWithTheStoredSettings()
    {
        PlayerPrefs.SetInt("sound", 0);
        PlayerPrefs.SetInt("Control", 1);
        PlayerPrefs.SetInt("BestCoin", 42);
        Open("truckmain");
        Assert.True(On("Main"));
        Assert.False(On("Select_bike") || On("Help") || On("Quit") || On("Loading"));
        Assert.Equal(0f, AudioListener.volume);
        Assert.True(On("button"));
        Assert.False(On("Steering"));
        Assert.Equal("42", Get("bestcoin").GetComponent<Text>().text);
        // The volume follows the pref on the next frame, so the pref is read in Update and not
        // only in Start.
        PlayerPrefs.SetInt("sound", 1);
        Do("frame");
        Assert.Equal(1f, AudioListener.volume);
    }

    [Fact]
    public void TrucksAreBrowsedAndALockedOneIsRefused()
    {
        Open("truckmain");
        // Moving from truck 0 to truck 1 shows Locked0, because Lock1 is not set yet; so the next
        // startgame stays on the menu.
        Do("click Bikeright");
        Assert.True(On("Bike1") && On("Locked0"));
        Assert.False(On("Bike0"));
        Do("click startgame");
        Assert.Equal("truckmain", Application.loadedLevelName);
        Do("click Bikeright");
        Assert.True(On("Bike2"));
        Assert.False(On("BtnRight"));
        Do("click Bikeleft", "click Bikeleft");
        Assert.True(On("Bike0"));
        Assert.False(On("BtnLeft"));
        // Setting Lock1 lets truck 1 start: its number is stored and asfandmain loads.
        PlayerPrefs.SetInt("Lock1", 1);
        Do("click Bikeright", "click startgame");
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedTruck"));
        Assert.Equal("asfandmain", Application.loadedLevelName);
    }

    [Fact]
    public void MenuPanelsSwitchAndEscapeOpensTheQuitDialog()
    {
        Open("truckmain");
        Do("click OnClickSet_bike");
        Assert.True(On("Select_bike"));
        Assert.False(On("Main"));
        Do("click OnClicksetting");
        Assert.True(On("Help"));
        Assert.False(On("Select_bike"));
        Do("click OnClickBack");
        Assert.True(On("Main"));
        Assert.False(On("Help"));
        Do("key Escape");
        Assert.True(On("Quit"));
        Assert.False(On("Main"));
        // Escape toggles the dialog: a second press goes back to Main.
        Do("key Escape");
        Assert.True(On("Main"));
        Assert.False(On("Quit"));
        Do("click OnClickYes");
        // This flag ends Main's read loop.
        Assert.True(Application.quitting);
    }

    [Fact]
    public void ButtonControlIsStoredAndShownInALevel()
    {
        Open("truckmain");
        Do("click onclickbtnc");
        Assert.Equal(1, PlayerPrefs.GetInt("Control"));
        // OnClickPlay loads World1 within the same Run, so Selectlevel is found on World1's script
        // there.
        Do("click OnClickPlay", "click Selectlevel 1.1");
        Assert.True(On("controlbtns"));
        Assert.False(On("steerrincont"));
    }

    [Fact]
    public void SoundButtonsMuteAndRestore()
    {
        Open("truckmain");
        Do("click audiolistenerMUTe");
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));
        Assert.Equal(0f, AudioListener.volume);
        Assert.True(On("soundOFf"));
        Assert.False(On("soundON"));
        Do("click audiolistenerON");
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Assert.Equal(1f, AudioListener.volume);
        Assert.True(On("soundON"));
        Assert.False(On("soundOFf"));
    }

    [Fact]
    public void LevelSelectUnlocksClearedLevelsAndLoadsTheChosenOne()
    {
        // A cleared level is stored under the key Level followed by world and level, split by a
        // colon. Here only level 3 is cleared, so LockedLevel2 stays shown.
        PlayerPrefs.SetInt("Level1:3", 1);
        Open("World1");
        Assert.False(On("LockedLevel3"));
        Assert.True(On("LockedLevel2"));
        Do("click Selectlevel 1.3");
        Assert.Equal("1.3", PlayerPrefs.GetString("PlayLevel"));
        Assert.Equal("Level1.3", Application.loadedLevelName);
        Open("World1");
        Do("click OnHomeClick");
        Assert.Equal("asifmain", Application.loadedLevelName);
    }

    [Fact]
    public void EscapePausesAndThePauseButtonsResumeOrLeave()
    {
        Open("Level1.2");
        Do("key Escape");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(On("PausePanel"));
        Assert.False(On("GamePlay") || On("controlbtns") || On("steerrincont"));
        Do("click OnClickResume");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(On("GamePlay") && On("steerrincont"));
        Assert.False(On("PausePanel"));
        // Each pause button is tried on a fresh Level1.2; each must load its scene and restore the
        // time scale to 1.
        foreach (string[] button in new[] { new[] { "OnClickRestart", "Level1.2" }, new[] { "OnClickHome", "truckmain" }, new[] { "OnClickLevels", "World1" } })
        {
            Open("Level1.2");
            Do("key Escape", "click " + button[0]);
            Assert.Equal(button[1], Application.loadedLevelName);
            Assert.Equal(1f, Time.timeScale);
        }
    }

    [Fact]
    public void CompletingALevelUnlocksTheNextAndNextLoadsIt()
    {
        Open("Level1.3");
        Do("click UnlockLevels");
        Assert.Equal(1, PlayerPrefs.GetInt("Level1:4"));
        PlayerPrefs.SetString("PlayLevel", "1.2");
        Do("click OnNextClick");
        Assert.Equal("1.3", PlayerPrefs.GetString("PlayLevel"));
        Assert.Equal("Level1.3", Application.loadedLevelName);
        // German uses a comma as its decimal separator. This checks that the next level is still
        // written 1.4 with a dot. The finally block restores the culture so that later tests see
        // the old one.
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            Do("click OnNextClick");
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
        Assert.Equal("1.4", PlayerPrefs.GetString("PlayLevel"));
        Assert.Equal("Level1.4", Application.loadedLevelName);
    }

    [Fact]
    public void GameOverShowsItsPanelAndStopsTime()
    {
        Open("Level1.1");
        // The flag is set directly, and the next frame's Update shows the panel.
        GameMenu.Gameover = true;
        Do("frame");
        Assert.True(On("OverPanel"));
        Assert.Equal(0f, Time.timeScale);
        Assert.False(On("controlbtns") || On("steerrincont"));
    }

    [Fact]
    public void DeliveryCountsTheMissionAndUnloadsTheWood()
    {
        Open("Level1.1");
        // One delivery stores MC as 1 and missions as 15, hides the wood and hides every marker.
        Do("enter missionComplete");
        Assert.Equal(1, PlayerPrefs.GetInt("MC"));
        Assert.Equal(15, PlayerPrefs.GetInt("missions"));
        Assert.False(On("Wood1") || On("Wood2") || On("Wood3"));
        Assert.True(On("AliveMission") && On("CompletePanel"));
        Assert.Equal("Mission 1 Complete", Get("MissionCom").GetComponent<Text>().text);
        for (int i = 0; i < 16; i++)
            Assert.False(On("Marker" + i));
    }

    [Fact]
    public void FactoryReloadsTheWoodAndShowsTheNextMarker()
    {
        Open("Level1.1");
        // After one delivery the factory shows Marker1, the next marker. Steering stays hidden
        // until nextm, and the steering wheel rather than the buttons returns because Control is
        // unset.
        Do("enter missionComplete", "enter factory");
        Assert.True(On("Wood1") && On("Wood2") && On("Wood3"));
        Assert.False(On("AliveMission"));
        Assert.True(On("StartMI") && On("Marker1"));
        Assert.False(On("controlbtns") || On("steerrincont"));
        Do("click nextm");
        Assert.False(On("StartMI"));
        Assert.True(On("steerrincont"));
    }

    [Fact]
    public void TheShownMarkerTurnsOneDegreeAFrame()
    {
        Open("Level1.1");
        // Only Marker0 is shown, so it alone gets Update and turns by 1 on Y; Marker1 is inactive
        // and keeps 0.
        float angle = Get("Marker0").GetComponent<Transform>().angleY;
        Do("frame");
        Assert.Equal(angle + 1, Get("Marker0").GetComponent<Transform>().angleY);
        Assert.Equal(0f, Get("Marker1").GetComponent<Transform>().angleY);
    }

    [Fact]
    public void DeliveriesUnlockTrucksAndTheMarkersWrapAfterSixteen()
    {
        Open("Level1.1");
        // In sixteen delivery and factory rounds, Lock1 is set from the sixth delivery and Lock2
        // from the eleventh. After the sixteenth, the markers wrap back to Marker0.
        for (int delivery = 1; delivery <= 16; delivery++)
        {
            Do("enter missionComplete");
            Assert.Equal(delivery >= 6 ? 1 : 0, PlayerPrefs.GetInt("Lock1"));
            Assert.Equal(delivery >= 11 ? 1 : 0, PlayerPrefs.GetInt("Lock2"));
            Do("enter factory");
        }
        Assert.Equal(16, PlayerPrefs.GetInt("missions"));
        Assert.True(On("Marker0"));
    }

    [Fact]
    public void TheLastLevelUnlocksNothing()
    {
        // Level1.6 is the last of LockLevel.levels, so completing it stores no Level key at all.
        Open("Level1.6");
        Do("click UnlockLevels");
        Assert.DoesNotContain(PlayerPrefs.stored.Keys, key => key.StartsWith("Level"));
    }

    [Fact]
    public void DrivingButtonsSetAndClearTheirFlags()
    {
        Open("Level1.1");
        Do("click OnPressRace");
        Assert.True(GameMenu.pressrace);
        Do("click OnReleaseRace");
        Assert.False(GameMenu.pressrace);
        Do("click OnRightPress");
        Assert.True(GameMenu.rightpress);
        Assert.False(GameMenu.leftpress || GameMenu.steerstop);
        Do("click OnLeftPress");
        Assert.True(GameMenu.leftpress);
        Assert.False(GameMenu.rightpress || GameMenu.steerstop);
        // Releasing a button sets steerstop but leaves leftpress as it was.
        Do("click Onbtnrelease");
        Assert.True(GameMenu.steerstop && GameMenu.leftpress);
    }

    [Fact]
    public void AStoredSoundOtherThanZeroOrOneLeavesTheVolume()
    {
        // A stored 2 is neither mute nor on, so the volume set before the load stays, both in the
        // menu and in a level.
        PlayerPrefs.SetInt("sound", 2);
        AudioListener.volume = 0.5f;
        Open("truckmain");
        Assert.Equal(0.5f, AudioListener.volume);
        Open("Level1.1");
        Assert.Equal(0.5f, AudioListener.volume);
    }
}
