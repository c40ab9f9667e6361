/*
 * Drives the game's scenes through a scripted command runner and checks what they show, save and
 * set, one xUnit fact per behaviour. Each fact calls Load to reset PlayerPrefs and the statics on
 * MenuUserInterface, GameDesign, Obstacles and Engine, then loads a scene index and runs one frame
 * so start-up code has run before any assert. Run passes command strings such as tap, wait, key,
 * trigger, collide and touch to Commands.Run while capturing console output, which is how ad and
 * URL calls are observed. Find, Active and Text look objects up by name, so renaming a scene
 * object breaks every fact that names it.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game keeps its state in statics and PlayerPrefs: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Runs once, before the first fact, so every Load can find the scenes it asks for.
    /// </summary>
    static GameTests() { Scenes.Register(); }

    /// <summary>Sets the prefs and statics that the tests rely on, loads the scene and runs its first frame.</summary>
    static void Load(int scene, int levels = 0, int lives = 2, int music = 0, int level = 1, int car = 1, int currentLives = 2)
    {
        // Prefs outlive each fact, so every key a scene reads is written here rather than left
        // over from the previous fact.
        PlayerPrefs.SetInt("levels", levels);
        PlayerPrefs.SetInt("lives", lives);
        PlayerPrefs.SetInt("music", music);
        MenuUserInterface.Level = level;
        MenuUserInterface.CarSelected = car;
        MenuUserInterface.Currentlives = currentLives;
        // These statics survive scene loads; a checkpoint flag left set would move the car's
        // spawn, and a cleared ad flag would hide the fail ad that
        // CrashShowsTheFailPanelWithOneAdAndKnocksTheObstacleLoose counts.
        GameDesign.isCheckPointCollected = false;
        Obstacles.showFailAd = true;
        Engine.quit = false;
        Engine.Hold();
        Engine.Load(scene);
        Run("wait 0");
    }

    /// <summary>Runs the example's commands and returns what they printed.</summary>
    static string Run(params string[] lines)
    {
        // Console.Out is restored in finally, so a command that throws does not leave later facts
        // writing into this buffer.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        // Commands run in the given order and the first one that throws stops the rest.
        try { Array.ForEach(lines, Commands.Run); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    static GameObject Find(string name) { return Commands.Find(name); }
    /// <summary>
    /// activeSelf reads the object's own flag, so an object under an inactive parent still counts
    /// as active here.
    /// </summary>
    static bool Active(string name) { return Find(name).activeSelf; }
    static string Text(string name) { return Find(name).GetComponent<Text>().text; }

    [Fact]
    public void SplashLoadsTheMenuAfterEightSeconds()
    {
        Load(0);
        // 7.9 s still shows scene 0 and 8.1 s shows scene 1, bracketing the eight-second switch.
        Run("wait 7.9");
        Assert.Equal(0, Application.loadedLevel);
        Run("wait 0.2");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void BackButtonShowsTheAdFirstAndThenQuits()
    {
        Load(0);
        // The first Escape only prints the ad line and leaves quit false; the second sets it.
        Assert.Contains("back-button ad shown for BackButtonAd", Run("key Escape"));
        Assert.False(Engine.quit);
        Run("key Escape");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void MenuStartShowsLivesUnlocksLevelsAndFollowsMusic()
    {
        // A current-lives value of 0 at menu start is reset to 2, and levels 3 makes buttons 1 to
        // 4 interactable, one past the saved count.
        Load(1, levels: 3, lives: 4, music: 1, currentLives: 0);
        Assert.Equal(2, MenuUserInterface.Currentlives);
        Assert.Equal("4 Lives", Text("LivesText"));
        for (int i = 1; i <= 20; i++)
            Assert.Equal(i <= 4, Find("LevelButton" + i).GetComponent<Button>().interactable);
        // music 1 means off: MusicOff is shown and the audio listener is paused.
        Assert.True(Active("MusicOff") && !Active("MusicOn") && AudioListener.pause);
        // SetLives reads the pref again, so a changed value shows without reloading the scene.
        PlayerPrefs.SetInt("lives", 7);
        Run("tap Menu SetLives");
        Assert.Equal("7 Lives", Text("LivesText"));
    }

    [Fact]
    public void MusicToggleFlipsSavesAndPausesAudio()
    {
        Load(1, music: 0);
        // Starting from music 0, each tap flips the state and saves it: 0 to 1 pauses audio, 1 to
        // 0 resumes it.
        Run("tap Menu MenuUI music");
        Assert.True(Active("MusicOff") && !Active("MusicOn") && AudioListener.pause);
        Assert.Equal(1, PlayerPrefs.GetInt("music"));
        Run("tap Menu MenuUI music");
        Assert.True(Active("MusicOn") && !Active("MusicOff") && !AudioListener.pause);
        Assert.Equal(0, PlayerPrefs.GetInt("music"));
    }

    static float Distance(string a, string b)
    {
        Vector3 d = Find(a).transform.position - Find(b).transform.position;
        // Euclidean length of the difference vector, worked out from its three components.
        return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
    }

    [Fact]
    public void ShowroomWrapsTheCarsAndMovesTheCameraToTheChosenOne()
    {
        Load(1, levels: 2);
        // The showroom panel appears between 0.9 s and 1.1 s after play is tapped.
        Run("tap Menu MenuUI play", "wait 0.9");
        Assert.False(Active("ShowroomPanel"));
        Run("wait 0.2");
        Assert.True(Active("ShowroomPanel") && !Active("MenuPanel"));
        // prev from car 1 wraps to 6; then next goes 6 to 1 to 2, and car 2 stays locked because
        // it needs level 3 while levels is 2.
        Run("tap Menu MenuUI prev");
        Assert.Equal(6, MenuUserInterface.CarSelected);
        Run("tap Menu MenuUI next", "tap Menu MenuUI next");
        Assert.Equal(2, MenuUserInterface.CarSelected);
        Assert.True(Active("Lock") && !Active("Play"));
        Assert.Equal("Complete Level 3", Text("LevelNeededTounlock"));
        float before = Distance("MenuCamera", "car2");
        // Half a second later the camera must have covered more than half its distance to car2.
        Run("wait 0.5");
        Assert.True(Distance("MenuCamera", "car2") < before / 2);
    }

    [Fact]
    public void ChosenLevelLoadsWithTheChosenCar()
    {
        Load(1, levels: 5);
        Run("tap Menu MenuUI levels");
        Assert.True(Active("LevelsPanel"));
        MenuUserInterface.CarSelected = 3;
        // SendMessage calls LevelToSelect with 4, as a level button would; Loading shows at once
        // and the scene loads on the next frame.
        Find("Menu").SendMessage("LevelToSelect", 4);
        Assert.True(Active("Loading"));
        Run("wait 0");
        Assert.Equal(2, Application.loadedLevel);
        Assert.True(Active("Level4") && !Active("Level3"));
        Assert.True(Active("Car3") && !Active("Car1"));
    }

    [Fact]
    public void BackAndEscapeStepBackThroughTheMenu()
    {
        Load(1);
        // Waiting 1.1 s lets the showroom open before levels is tapped, so back has a step to
        // return to.
        Run("tap Menu MenuUI play", "wait 1.1", "tap Menu MenuUI levels", "tap Menu MenuUI back");
        Assert.True(Active("ShowRoom") && !Active("LevelsPanel"));
        Run("tap Menu MenuUI back");
        Assert.True(Active("MenuPanel") && !Active("ShowRoom"));
        Run("tap Menu MenuUI back");
        Assert.True(Active("ExitPanel") && !Active("MenuPanel"));
        Run("tap Menu MenuUI back");
        Assert.True(Active("MenuPanel") && !Active("ExitPanel"));
        // Escape walks the same chain as back: levels to showroom to menu to exit panel and back
        // to menu.
        Run("tap Menu MenuUI levels", "key Escape");
        Assert.True(Active("ShowRoom") && !Active("LevelsPanel"));
        Run("key Escape");
        Assert.True(Active("MenuPanel") && !Active("ShowRoom"));
        Run("key Escape");
        Assert.True(Active("ExitPanel"));
        Run("key Escape");
        Assert.True(Active("MenuPanel") && !Active("ExitPanel"));
        // no closes the exit panel and shows MainAd, cross only closes it, and yes quits.
        Run("tap Menu MenuUI exit", "tap Menu MenuUI no");
        Assert.True(Active("MainAd") && !Active("ExitPanel"));
        Run("tap Menu MenuUI exit", "tap Menu MenuUI cross");
        Assert.False(Active("ExitPanel"));
        Run("tap Menu MenuUI yes");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void StoreLinksOpenTheirAddresses()
    {
        Load(1);
        string output = Run("tap Menu Link1", "tap Menu Link2", "tap Menu MenuUI Ad1", "tap Menu MenuUI QuiteAd", "tap Menu MenuUI rate");
        // Contains ignores order, so the five taps only have to print the five numbered store
        // lines somewhere in the output.
        for (int game = 1; game <= 5; game++)
            Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.game" + game, output);
    }

    [Fact]
    public void GameplayStartFollowsTheLevelAndTheLives()
    {
        // Level 1 shows the tutorial in the city; level 16 swaps to the desert with its lights and
        // no tutorial.
        Load(2, level: 1);
        Assert.True(Active("Tutorial") && Active("City") && !Active("Desert"));
        Load(2, level: 16);
        Assert.True(!Active("Tutorial") && !Active("City") && Active("Desert") && Active("DesertLights"));
        // Current lives pick the button: 3 gives continue with "x 3", 0 gives the reward video
        // with "x 1", and -1 gives no-lives with the count shown as "0".
        foreach ((int lives, string button, string count, string label) in new[] {
            (3, "ContinueButton", "3", "x 3"), (0, "RewardVideoButton", "0", "x 1"), (-1, "NoLivesButton", "0", "x 1") })
        {
            Load(2, currentLives: lives);
            // Exactly one of the three buttons may be active in each case.
            Assert.Equal(1, Array.FindAll(new[] { "ContinueButton", "RewardVideoButton", "NoLivesButton" }, Active).Length);
            Assert.True(Active(button));
            Assert.Equal((count, label), (Text("LivesCount"), Text("LivesLabel")));
        }
    }

    [Fact]
    public void PauseResumeGearAndTutorialButtons()
    {
        Load(2, level: 1);
        // pause stops time with a time scale of 0, and resume sets it back to 1.
        Run("tap Game GuiControl pause");
        Assert.True(!Active("HUD") && Active("PausePanel"));
        Assert.Equal(0f, Time.timeScale);
        Run("tap Game GuiControl resume");
        Assert.True(Active("HUD") && !Active("PausePanel"));
        Assert.Equal(1f, Time.timeScale);
        // The gear button toggles between reverse and drive, swapping both indicator pairs.
        Run("tap Game GuiControl gear");
        Assert.True(Active("RGear") && Active("Reverse") && !Active("DGear") && !Active("Race"));
        Run("tap Game GuiControl gear");
        Assert.True(!Active("RGear") && !Active("Reverse") && Active("DGear") && Active("Race"));
        Run("tap Game GuiControl camera");
        Assert.False(Active("Tutorial"));
    }

    [Fact]
    public void FinishShowsTheCompletePanelAndSavesTheProgress()
    {
        Load(2, levels: 2, level: 4);
        // At 0.9 s the marker already shows reached but the complete panel waits until 1.1 s.
        Run("trigger Car1 Finish4", "wait 0.9");
        Assert.True(!Active("CompletePanel") && Active("MarkerReached") && !Active("MarkerAhead"));
        Run("wait 0.2");
        Assert.True(Active("CompletePanel") && !Active("HUD"));
        // Finishing takes control from the car and saves level 4, higher than the stored 2.
        Assert.False(Find("Car1").GetComponent<RCCCarControllerV2>().canControl);
        Assert.Equal(4, PlayerPrefs.GetInt("levels"));
    }

    [Fact]
    public void CrashShowsTheFailPanelWithOneAdAndKnocksTheObstacleLoose()
    {
        Load(2);
        GameObject obstacle = Find("Obstacle1");
        // A hit makes the obstacle a 10-mass body with its animator off; its material flashes at
        // 0.3 s and returns at 0.6 s.
        string output = Run("collide Car1 Obstacle1");
        Assert.Equal(10f, obstacle.GetComponent<Rigidbody>().mass);
        Assert.False(obstacle.GetComponent<Animator>().enabled);
        Run("wait 0.3");
        Assert.Equal("Flash", obstacle.GetComponent<Renderer>().material.name);
        Run("wait 0.3");
        Assert.Equal("Barrier", obstacle.GetComponent<Renderer>().material.name);
        Assert.False(Active("FailPanel"));
        // The second hit lands at 1.0 s, before the fail panel opens, so the fail ad is still
        // shown only once.
        output += Run("wait 0.4", "collide Car1 Obstacle1", "wait 1.1");
        Assert.True(Active("FailPanel") && !Active("HUD"));
        Assert.Equal(2, output.Split("(Heyzap, AdMob, StartApp)").Length); // one ad for two hits
    }

    [Fact]
    public void AfterALevelNextRetryContinueCloseAndHome()
    {
        Load(2, level: 3, currentLives: 1);
        // next loads level 4 and updates the static level number too.
        Run("tap Game GuiControl next");
        Assert.True(Active("Level4") && MenuUserInterface.Level == 4);
        MenuUserInterface.Currentlives = 0;
        // retry with no lives left refills them to 2.
        Run("tap Game GuiControl retry");
        Assert.True(Active("Level4") && MenuUserInterface.Currentlives == 2);
        GameObject before = Find("Game");
        Run("tap Game GuiControl continue");
        // Unity's equality reports a destroyed object as null, so this proves continue reloaded
        // the scene and took one life, 2 to 1.
        Assert.True(before == null && Active("Level4") && MenuUserInterface.Currentlives == 1);
        // close on the fail panel swaps the offer for the plain message.
        Run("collide Car1 Obstacle4", "wait 1.1", "tap Game GuiControl close");
        Assert.True(Active("FailMessage") && !Active("FailOffer"));
        Run("tap Game GuiControl home");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void RewardedVideoRewardsTheLevelReloadedBefore()
    {
        Load(2, currentLives: 0);
        Assert.NotNull(GameDesign.Instance);
        // The restart and one frame come before the video tap, so the reward must reach the
        // reloaded scene, not the destroyed one.
        Run("tap GameGUI GUIButton restart", "wait 0", "tap Game GuiControl watchvideo");
        Assert.Equal(1, MenuUserInterface.Currentlives);
        Assert.True(Active("ContinueButton") && !Active("RewardVideoButton"));
    }

    [Fact]
    public void InAppRewardSavesFiveLivesAndReloads()
    {
        Load(2, lives: 1, currentLives: 0);
        GameObject before = Find("Game");
        GameDesign.Instance.InappReward(); // as the store's purchase-complete event calls it
        // The pref and the label change at once, before any reload.
        Assert.Equal(5, PlayerPrefs.GetInt("lives"));
        Assert.Equal("5", Text("LivesCount"));
        // Two frames later the scene has reloaded, showing continue and still five lives.
        Run("wait 0", "wait 0");
        Assert.True(before == null && Active("ContinueButton"));
        Assert.Equal("5", Text("LivesCount"));
    }

    [Fact]
    public void HurdleEventsSwitchItsCollider()
    {
        Load(2);
        // The two hurdle events turn its box collider off and on.
        Run("tap Hurdle EventHurdleoff");
        Assert.False(Find("Hurdle").GetComponent<BoxCollider>().enabled);
        Run("tap Hurdle EventHurdleon");
        Assert.True(Find("Hurdle").GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void GamePlayGuiRestartsOrLoadsByIndex()
    {
        Load(2);
        GameObject before = Find("Game");
        // The GUIButton restart reloads scene 2, home loads scene 1, and next loads scene 0.
        Run("tap GameGUI GUIButton restart");
        Assert.True(before == null && Application.loadedLevel == 2);
        Run("tap GameGUI GUIButton home");
        Assert.Equal(1, Application.loadedLevel);
        Load(2);
        Run("tap GameGUI GUIButton next");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void TouchCameraPansZoomsAndDoesNotJumpOnALiftedFinger()
    {
        Load(2);
        Transform cam = Find("GameCamera").transform;
        Run("touch 100 100", "touch 200 100");
        // A one-finger drag of 100 px to the right moves the camera by -100 * 10 / 720 * 2, about
        // -2.778 on x.
        Assert.Equal(-100f * 10f / 720f * 2f, cam.position.x, 3);
        // A pinch from 200 px to 400 px apart sets the orthographic size to 5.
        Run("touch 540 360 740 360", "touch 440 360 840 360");
        Assert.Equal(5f, cam.GetComponent<Camera>().orthographicSize, 3);
        float x = cam.position.x;
        // When one finger lifts, the remaining finger must not pan from the other finger's last
        // point.
        Run("touch 440 360");
        Assert.Equal(x, cam.position.x, 3);
    }

    [Fact]
    public void CheckpointSetsTheRespawnOfTheNextLoad()
    {
        Load(2, level: 3);
        // A collected checkpoint makes the next continue spawn the car at (2, 0.5, 150).
        Run("trigger CheckPoint3 Car1", "tap Game GuiControl continue", "wait 0");
        Vector3 p = Find("Car1").transform.position;
        Assert.Equal((2f, 0.5f, 150f), (p.x, p.y, p.z));
        // retry clears it, so the car starts back at z 0.
        Run("tap Game GuiControl retry", "wait 0");
        Assert.Equal(0f, Find("Car1").transform.position.z);
    }

    [Fact]
    public void LevelStartOnlyLowersTheSavedLives()
    {
        // The saved lives only go down: 5 with current 2 becomes 2, 1 with current 2 stays 1, and
        // a current of -1 leaves 1.
        foreach ((int saved, int current, int expected) in new[] { (5, 2, 2), (1, 2, 1), (1, -1, 1) })
        {
            Load(2, lives: saved, currentLives: current);
            Assert.Equal(expected, PlayerPrefs.GetInt("lives"));
        }
    }

    [Fact]
    public void ReplayingAnEarlierLevelKeepsTheProgress()
    {
        // Finishing level 2 with 5 levels saved leaves 5, not 2.
        Load(2, levels: 5, level: 2);
        Run("trigger Car1 Finish2", "wait 1.1");
        Assert.True(Active("CompletePanel"));
        Assert.Equal(5, PlayerPrefs.GetInt("levels"));
    }

    [Fact]
    public void OnlyTheFirstOfFinishAndCrashCounts()
    {
        Load(2);
        // The first event of the level decides it: crash then finish shows failure and saves
        // nothing, and finish then crash shows completion.
        Run("collide Car1 Obstacle1", "trigger Car1 Finish1", "wait 1.1");
        Assert.True(Active("FailPanel") && !Active("CompletePanel"));
        Assert.Equal(0, PlayerPrefs.GetInt("levels"));
        Load(2);
        Run("trigger Car1 Finish1", "collide Car1 Obstacle1", "wait 1.1");
        Assert.True(Active("CompletePanel") && !Active("FailPanel"));
    }

    [Fact]
    public void CarsUnlockAtThreeSixNineTwelveAndFifteenLevels()
    {
        for (int car = 2; car <= 6; car++)
        {
            // Car 2 needs 3 levels and car 6 needs 15, three more for each car.
            int needed = 3 * (car - 1);
            Load(1, levels: needed - 1, car: car);
            Assert.True(Active("Lock") && !Active("Play"));
            Assert.Equal("Complete Level " + needed, Text("LevelNeededTounlock"));
            // Raising the pref and running one frame unlocks the car without reloading the scene.
            PlayerPrefs.SetInt("levels", needed);
            Run("wait 0");
            Assert.True(Active("Play") && !Active("Lock"));
        }
    }
}
