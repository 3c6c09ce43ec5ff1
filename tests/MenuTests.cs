/*
 * Tests the main menu scene: opening its windows by clicking world objects, highlighting, the
 * Play, Highscore and Settings windows, reset, the tutorial, and the animated crusher, belt and
 * robots. xUnit creates a new instance for each test, so the constructor resets MainMenuScript's
 * static state before every test, because statics would otherwise carry over. Menu loads scene 0
 * and steps one frame before the menu component is looked up. Checks read MainMenuScript.doWindow,
 * material colours, the list of items drawn this frame and PlayerPrefs keys.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MenuTests : Base
{
    public MenuTests()
    {
        MainMenuScript.doWindow = 0;
        MainMenuScript.slidercover = 1;
        MainMenuScript.doStaticMusic = true;
        StartScreen(false);
        Scenes.Register();
    }

    /// <summary>
    /// doStartScreen is a private static field, so it is set through reflection with a null target.
    /// </summary>
    static void StartScreen(bool on) => typeof(MainMenuScript).GetField("doStartScreen", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, on);

    static MainMenuScript Menu()
    {
        Engine.Load(0);
        Engine.Step();
        return GameObject.Find("Menu").GetComponent<MainMenuScript>();
    }

    // Clicks where the camera shows the object.
    static void Click(string name)
    {
        var p = GameObject.Find(name).transform.position;
        // Projects world x and y to screen pixels at 100 per unit around the centre (512, 384),
        // with y counted downward. For example, an object at (1, 2) is clicked at (612, 184).
        Engine.Click(512 + 100 * p.x, 384 - 100 * p.y);
    }

    /// <summary>
    /// Only the red channel is compared. The tests use 0.9 and 0.2 for a lit object and 0.8 and 0
    /// for an unlit one.
    /// </summary>
    static void Lit(string name, float color, float emission)
    {
        var material = GameObject.Find(name).renderer.material;
        Near(color, material.color.r);
        Near(emission, material.GetColor("_Emission").r);
    }

    /// <summary>
    /// The null-conditional skips drawn items that have no texture.
    /// </summary>
    static int Count(string texture) => Engine.drawn.Count(d => d.texture?.name == texture);

    static void Escape()
    {
        Engine.Key(KeyCode.Escape);
        // The key is only acted on during a frame, so a step follows the press.
        Engine.Step();
    }

    [Fact]
    public void StartScreenShowsUntilAClickOrEscapeForTheRun()
    {
        StartScreen(true);
        var menu = Menu();
        Assert.True(menu.tutObj.active);
        // While the start screen shows, a click on Play only hides the screen and opens no window.
        Click("Play");
        Assert.False(menu.tutObj.active);
        Assert.Equal(0, MainMenuScript.doWindow);
        // A fresh menu load does not bring the start screen back.
        Assert.False(Menu().tutObj.active);
        StartScreen(true);
        menu = Menu();
        Escape();
        Assert.False(menu.tutObj.active);
    }

    [Fact]
    public void MenuObjectsOpenTheirWindowsAndHighlight()
    {
        Menu();
        Click("Play");
        Assert.Equal(1, MainMenuScript.doWindow);
        Lit("Play", 0.9f, 0.2f);
        // While a window is open, clicks beside it pick nothing and leave it open.
        Click("Settings");
        Engine.Click(900, 100);
        Assert.Equal(1, MainMenuScript.doWindow);
        Lit("Play", 0.9f, 0.2f);
        ClickOn("Back");
        Click("Settings");
        Assert.Equal(3, MainMenuScript.doWindow);
        Lit("Play", 0.8f, 0);
        // No in the reset window leaves Settings lit, until a click that hits nothing.
        ClickOn("Reset progress");
        ClickOn("No");
        // After No, a click that hits no object ends the Settings highlight.
        Engine.Click(900, 100);
        Lit("Settings", 0.8f, 0);
        Click("Highscore");
        Assert.Equal(2, MainMenuScript.doWindow);
        Escape();
        Click("HowToPlay");
        Assert.Equal(4, MainMenuScript.doWindow);
        Lit("HowToPlay", 0.9f, 0.2f);
    }

    [Fact]
    public void PlayWindowLocksStarsAndLoadsLevels()
    {
        PlayerPrefs.SetString("RRFLevelName3", "level3");
        Menu();
        Click("Play");
        // Fourteen level buttons are labelled with numbers.
        Assert.Equal(14, Engine.drawn.Count(d => d.kind == "Button" && int.TryParse(d.text, out _)));
        var star = Engine.drawn.Single(d => d.texture?.name == "goldStar").rect;
        // The single gold star shares its x with button 3, matching the RRFLevelName3 key saved
        // above.
        Assert.Equal(Engine.drawn.Single(d => d.text == "3").rect.x, star.x);
        // A click inside the open window but off its buttons keeps it open.
        Engine.Click(200, 300);
        Assert.Equal(1, MainMenuScript.doWindow);
        ClickOn("Back");
        Assert.Equal(0, MainMenuScript.doWindow);
        Click("Play");
        ClickOn("1");
        Assert.Equal(1, Application.loadedLevel);
        // Loading level 1 from the Play window also sets the static music volume to 0.2.
        Assert.Equal(0.2f, MainMenuScript.musicVolume);
    }

    [Theory]
    [InlineData(0, 16)]
    [InlineData(14, 15)]
    [InlineData(15, 0)]
    public void LevelCapGrowsWithProgress(int saved, int locks)
    {
        // The highest saved level index controls the lock count: nothing at index 0 leaves 16
        // locks, index 14 leaves 15, and index 15 leaves none.
        PlayerPrefs.SetString("RRFLevelName" + saved, "level");
        Menu();
        Click("Play");
        Assert.Equal(locks, Count("lock"));
    }

    [Fact]
    public void HighscoreWindowListsSavedLevels()
    {
        PlayerPrefs.SetString("RRFLevelName2", "level2");
        PlayerPrefs.SetFloat("RRFHighscore2", 12.5f);
        PlayerPrefs.SetString("RRFLevelName30", "level30");
        Menu();
        Click("Highscore");
        var name = Engine.drawn.Single(d => d.text == "level2").rect;
        var score = Engine.drawn.Single(d => d.text == "12.5").rect;
        // Level 2's name is drawn at (414, 329), that is 384 + 30 and 209 + 10 + 2 × 30 + 50. Its
        // score is 120 to the right, and level 30 is 28 rows of 30 pixels further down.
        Assert.Equal((384 + 30f, 209 + 10 + 2 * 30 + 50f), (name.x, name.y));
        Assert.Equal((name.x + 120, name.y), (score.x, score.y));
        Assert.Equal(name.y + 28 * 30, Engine.drawn.Single(d => d.text == "level30").rect.y);
        Escape();
        Assert.Equal(0, MainMenuScript.doWindow);
    }

    [Fact]
    public void SettingsSetVolumeMusicAndSliderCover()
    {
        var menu = Menu();
        Click("Settings");
        Assert.True(menu.audio.isPlaying);
        var sliders = Engine.drawn.Where(d => d.kind == "Slider").Select(d => d.rect).ToList();
        // A click at the middle of the first slider is expected to give a volume of 0.25. The
        // middle of the second slider gives 0.75.
        Engine.Click(sliders[0].x + sliders[0].width / 2, sliders[0].y + 5);
        Near(0.25f, menu.audio.volume);
        ClickOn("Sound / Music");
        Assert.False(menu.audio.isPlaying);
        ClickOn("Sound / Music");
        Assert.True(menu.audio.isPlaying);
        Engine.Click(sliders[1].x + sliders[1].width / 2, sliders[1].y + 5);
        Near(0.75f, PlayerPrefs.GetFloat("RRFSliderValue"));
        // slidercover is reset to 1 by hand, so a value of 0.75 after the reload can only come
        // from the saved RRFSliderValue.
        MainMenuScript.slidercover = 1;
        Menu();
        Near(0.75f, MainMenuScript.slidercover);
    }

    [Fact]
    public void ResetProgressAsksTwiceThenClearsAndReloads()
    {
        PlayerPrefs.SetString("RRFLevelName14", "level14");
        Menu();
        Click("Settings");
        ClickOn("Reset progress");
        // Reset asks twice. The first answer of No closes the window completely.
        Assert.True(Drawn("Really?"));
        ClickOn("No");
        Assert.Equal(0, MainMenuScript.doWindow);
        Click("Settings");
        ClickOn("Reset progress");
        ClickOn("Yes");
        // After the second confirmation the saved level is deleted and the scene reloads, so time
        // since level load is near zero and all 16 locks return.
        ClickOn("OK - do it!");
        Assert.False(PlayerPrefs.HasKey("RRFLevelName14"));
        Assert.True(Time.timeSinceLevelLoad < 0.1f);
        Click("Play");
        Assert.Equal(16, Count("lock"));
    }

    [Fact]
    public void HowToPlayShowsTheTutorialSlowedUntilAClick()
    {
        var menu = Menu();
        Click("HowToPlay");
        Assert.True(menu.tutObj.active);
        // The tutorial runs at a time scale of 0.2, and any click closes it and clears the
        // highlight.
        Assert.Equal(0.2f, Time.timeScale);
        Engine.Click(900, 100);
        Assert.False(menu.tutObj.active);
        Assert.Equal(0, MainMenuScript.doWindow);
        Lit("HowToPlay", 0.8f, 0);
    }

    [Fact]
    public void EscapeClosesAnyWindow()
    {
        Menu();
        foreach (var window in new[] { "Play", "Settings" })
        {
            Click(window);
            Escape();
            Assert.Equal(0, MainMenuScript.doWindow);
            Lit(window, 0.8f, 0);
        }
        // Back from a level the Play window is open again, with no menu object lit.
        Click("Play");
        ClickOn("1");
        Engine.Run(6.5f);
        Assert.Equal(1, MainMenuScript.doWindow);
        Escape();
        Assert.Equal(0, MainMenuScript.doWindow);
    }

    /// <summary>
    /// Hosts doMasterWindow inside a GUI.Window each OnGUI call so that its buttons are drawn and
    /// can be clicked in a test.
    /// </summary>
    class MasterHost : MonoBehaviour
    {
        public MainMenuScript menu;

        public void OnGUI() => GUI.Window(0, new Rect(0, 0, 258, 399), menu.doMasterWindow, "");
    }

    [Theory]
    [InlineData("Play", 1)]
    [InlineData("How to play", 4)]
    [InlineData("Highscore", 2)]
    [InlineData("Settings", 3)]
    public void MasterWindowButtonsOpenWindows(string button, int window)
    {
        var menu = Menu();
        new GameObject("Master").AddComponent<MasterHost>().menu = menu;
        Engine.Step();
        ClickOn(button);
        Assert.Equal(window, MainMenuScript.doWindow);
    }

    [Fact]
    public void FullscreenButtonGoesFullscreenAndGoes()
    {
        Menu();
        ClickOn("Fullscreen");
        Assert.True(Screen.fullScreen);
        Assert.False(Drawn("Fullscreen"));
    }

    [Fact]
    public void MenuCrusherDropsOnAClickAndCrushesTheRobot()
    {
        Menu();
        var crusher = GameObject.Find("Crusher").transform;
        var robot = GameObject.FindWithTag("movingRob");
        Engine.Run(2.5f);
        // After 2.5 s the belt has carried the robot to x ≈ 3 under the crusher at rest at y 0.
        Assert.Equal(3, robot.transform.position.x, 1);
        Near(0, crusher.position.y);
        Click("Crusher");
        Engine.Run(0.2f);
        // A click drops the crusher to y -3 within 0.2 s. The robot is destroyed within the next
        // second and sparks appear near y -1.5.
        Near(-3, crusher.position.y);
        Engine.Run(1);
        Assert.True(robot == null);
        Assert.Null(GameObject.Find("Robot"));
        var sparks = GameObject.Find("Sparks");
        Assert.Equal(-1.5, sparks.transform.position.y, 1);
        // A second click is followed within a second by exactly one new moving robot. The crusher
        // is back at 0 after another 1.3 s, and the sparks are gone 0.7 s later.
        Click("Crusher");
        Engine.Run(1);
        Assert.Single(GameObject.FindGameObjectsWithTag("movingRob"));
        Engine.Run(1.3f);
        Near(0, crusher.position.y);
        Engine.Run(0.7f);
        Assert.True(sparks == null);
    }

    [Fact]
    public void BeltCarriesRobotsAndRespawnReplacesThem()
    {
        Menu();
        var robot = GameObject.FindWithTag("movingRob");
        Engine.Run(0.5f);
        // The robot moves 0.3 units in the first 0.5 s. By 5.9 s it has been destroyed, and its
        // replacement is near x 1.5.
        Assert.Equal(1.8, robot.transform.position.x, 1);
        Engine.Run(5.4f);
        Assert.True(robot == null);
        Assert.Equal(1.5, GameObject.FindWithTag("movingRob").transform.position.x, 1);
    }

    [Fact]
    public void RobotsWaveWhenClickedOrAfterAWhile()
    {
        Menu();
        var robot = GameObject.FindWithTag("movingRob");
        Click("movingRob");
        Assert.True(robot.transform.animation.IsPlaying("wave"));
        var still = GameObject.Find("staticRob").transform.animation;
        int frames = 0;
        // Steps of 0.02 s are capped at 1500 frames, that is 30 s. The idle robot must begin
        // waving between 5 and 25 s.
        for (; !still.IsPlaying("wave") && frames < 1500; frames++)
            Engine.Step();
        Assert.InRange(frames * 0.02f, 5, 25);
    }

    [Fact]
    public void MenuShowFlickersThenGoes()
    {
        Menu();
        var show = GameObject.Find("Show");
        // The Show emitter must be seen both on and off over 2.6 s, and the object is removed
        // within 0.1 s after that.
        var (on, off) = Watch(show.transform.Find("Lightning Emitter").gameObject, 2.6f);
        Assert.True(on > 0 && off > 0 && show != null);
        Engine.Run(0.1f);
        Assert.True(show == null);
    }

    [Fact]
    public void FinishingALevelSavesItsStarAndBestTime()
    {
        PlayerPrefs.SetFloat("RRFHighscore1", 100);
        Engine.Load(1);
        // After 6.5 s in level 1 the game is back in the menu. The level name has been saved, and
        // the stored best of 100 has been replaced by the run time of 5.5 to 6.5 s.
        Engine.Run(6.5f);
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal("level1", PlayerPrefs.GetString("RRFLevelName1"));
        var best = PlayerPrefs.GetFloat("RRFHighscore1");
        Assert.InRange(best, 5.5f, 6.5f);
        Click("Play");
        Assert.Equal(1, Count("goldStar"));
        Escape();
        Click("Highscore");
        // The score text is matched against the float's default string form.
        Assert.True(Drawn("level1") && Drawn("" + best));
        // A stored best of 1 is lower than any run time, so it is kept.
        PlayerPrefs.SetFloat("RRFHighscore1", 1);
        Engine.Load(1);
        Engine.Run(6.5f);
        Assert.Equal(1, PlayerPrefs.GetFloat("RRFHighscore1"));
    }
}
