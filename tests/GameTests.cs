// One test a job, through the example's scenes; the engine stand-in is global, so one at a time.
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// One simulated frame, so Run(0.2f) steps Math.Round(0.2 / (1/30)) = 6 frames and Run(1) steps
    /// 30.
    /// </summary>
    const float Frame = 1 / 30f;

    /// <summary>
    /// xUnit builds a new instance for every test, so every test starts from an empty save and the
    /// loading scene seeds it afresh.
    /// </summary>
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// Resets the player, registers the scenes (with the restart flag) and loads scene 0, the
    /// loading screen, without running any frames; the first test relies on that to grab the
    /// progress bar before it fills.
    /// </summary>
    static void Boot(bool _restart)
    {
        Player.Reset();
        Scenes.Register(_restart);
        Player.LoadScene(0);
    }

    /// <summary>
    /// Six frames are enough for the loading scene to finish and switch to level 1, as the first
    /// test asserts.
    /// </summary>
    static void Launch(bool _restart = false)
    {
        Boot(_restart);
        Run(0.2f);
    }

    static void Run(float _seconds)
    {
        for (int i = 0; i < Math.Round(_seconds / Frame); i++)
            Player.Frame(Frame);
    }

    /// <summary>
    /// Assert.Null(Find("rate")) relies on this yielding null when no object has the name.
    /// </summary>
    static GameObject Find(string _name)
    {
        return Player.objects.Find(g => g.name == _name);
    }

    /// <summary>
    /// A missing object counts as hidden, so the assertions can name objects that another egg's
    /// scene never creates.
    /// </summary>
    static bool Shown(string _name)
    {
        GameObject go = Find(_name);
        return go != null && go.activeInHierarchy;
    }

    /// <summary>
    /// Holds the touch for 3 frames, releases it, then runs 30 more frames so that fades and
    /// selection changes settle before the caller asserts.
    /// </summary>
    static void Tap(float _x, float _y)
    {
        Input.SetTouch(new Vector2(_x, _y));
        Run(0.1f);
        Input.SetTouch(null);
        Run(1);
    }

    /// <summary>
    /// Frames run faster than the clock here, so the egg's last update is set to now first.
    /// </summary>
    static void Open(Enums.EggType _egg, int _time)
    {
        // Keys join a prefix with the enum name, so the chicken's keys are "egg_timeLchicken" and
        // "egg_timechicken".
        PlayerPrefs.SetInt("egg_timeL" + _egg, Now);
        PlayerPrefs.SetInt("egg_time" + _egg, _time);
        View.f_LoadScenes3D(_egg);
    }

    /// <summary>
    /// Looks "db" up again on every access, so after the demo's Reload these accessors follow the
    /// new object.
    /// </summary>
    static Control_view View { get { return Find("db").GetComponent<Control_view>(); } }
    static TimeEnd Timer { get { return Find("db").GetComponent<TimeEnd>(); } }
    static string Text { get { return Find("time").GetComponent<TextMesh>().text; } }
    static int Now { get { return db_keys.f_GetDataTimeNow(); } }
    static int Get(string _key) { return PlayerPrefs.GetInt(_key); }

    [Fact]
    public void LoadingScreenSeedsTheSaveFillsTheBarAndLoadsTheGame()
    {
        Boot(false);
        tk2dSprite bar = Find("progressBar").GetComponent<tk2dSprite>();
        Run(0.2f);
        // The bar was captured before any frame ran; after six frames its x scale has reached 1.
        Assert.Equal(1, bar.scale.x);
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal("_pengvin", PlayerPrefs.GetString("egg_namepenguin"));
        Assert.Equal(1036800, Get("egg_timeostrich"));
        // The range allows one clock tick between seeding and reading Now.
        Assert.InRange(Get("egg_timeLchicken"), Now - 1, Now);
        // -1 in an "egg_timeL" key marks a locked egg: the next test shows the turtle with its
        // lock, and hatching the chicken changes this value.
        Assert.Equal(-1, Get("egg_timeLturtle"));
        Assert.Equal(0, Get("egg_tempchicken") + Get("egg_sunturtle") + Get("egg_fastGRdracon"));
        Assert.Equal(1, Get("music"));
        Assert.Equal(1, Get("AdMob"));
        Assert.Equal("ru", PlayerPrefs.GetString("lang"));

        // A later launch keeps the save, but caps the dracon time.
        PlayerPrefs.SetInt("egg_timeturtle", 5);
        PlayerPrefs.SetInt("egg_timedracon", 700000);
        Launch();
        Assert.Equal(5, Get("egg_timeturtle"));
        Assert.Equal(604800, Get("egg_timedracon"));

        // Restart mode overwrites with the short times.
        Launch(true);
        Assert.Equal(60, Get("egg_timeturtle"));
        Assert.Equal(90, Get("egg_timedracon"));
    }

    [Fact]
    public void OpeningAnEggShowsItsTimeItsLockOrItsModel()
    {
        Launch();
        Assert.True(Shown("time") && Shown("butX2") && Shown("egg_chicken"));
        Assert.False(Shown("lock") || Shown("butOpen") || Shown("model_chicken"));
        Assert.Equal("ru_chiken", View._eggName.spriteName);

        // The locked turtle shows its lock and open button in place of the timer and the x2
        // button.
        View.f_LoadScenes3D(Enums.EggType.turtle);
        Assert.True(Shown("lock") && Shown("butOpen") && Shown("egg_turtle"));
        Assert.False(Shown("time") || Shown("butX2") || Shown("egg_chicken"));
        Assert.Equal(44, Find("time").GetComponent<TextMesh>().fontSize);

        // A zero timer goes straight to the model, and the crocodile's lock marker stops being -1.
        Open(Enums.EggType.penguin, 0);
        Assert.True(Shown("model_penguin"));
        Assert.False(Shown("egg_penguin") || Shown("time") || Shown("butX2") || Shown("lock"));
        Assert.NotEqual(-1, Get("egg_timeLcrocodile"));
    }

    [Fact]
    public void TimeAwayComesOffTheTimerAndTheGauges()
    {
        PlayerPrefs.SetInt("egg_timeLchicken", Now - 1230);
        PlayerPrefs.SetInt("egg_tempchicken", 30);
        PlayerPrefs.SetInt("egg_sunchicken", 10);
        Launch();
        // 28800 is the chicken's seeded time, which the language test shows as 8ч 00м 0с; 1230
        // seconds away come off it, and the range allows one clock tick.
        Assert.InRange(Get("egg_timechicken"), 28800 - 1231, 28800 - 1230);
        Assert.Equal(6, Get("egg_tempchicken"));
        Assert.Equal(0, Get("egg_sunchicken"));

        // A long absence counts as 4 h and empties both gauges.
        PlayerPrefs.SetInt("egg_timeLchicken", Now - 100000);
        PlayerPrefs.SetInt("egg_timechicken", 20000);
        PlayerPrefs.SetInt("egg_tempchicken", 49);
        Launch();
        Assert.Equal(20000 - 14400, Get("egg_timechicken"));
        Assert.Equal(0, Get("egg_tempchicken"));
    }

    [Fact]
    public void RunningTimerCountsDownDrainsTheGaugesAndHatches()
    {
        PlayerPrefs.SetInt("egg_tempchicken", 10);
        PlayerPrefs.SetInt("egg_sunchicken", 10);
        Launch();
        // In 7.5 s of frames the timer loses 7 or 8 seconds, and each gauge drops from 10 to 9.
        Run(7.5f);
        Assert.InRange(Get("egg_timechicken"), 28800 - 8, 28800 - 7);
        Assert.Equal(9, Get("egg_tempchicken"));
        Assert.Equal(9, Get("egg_sunchicken"));

        // Fast growth takes two seconds off each second.
        PlayerPrefs.SetInt("egg_fastGRchicken", 1);
        Open(Enums.EggType.chicken, 1000);
        Run(3.5f);
        // Over 3.5 s at double speed about 7 seconds come off; the range from 6 to 9 absorbs frame
        // and clock rounding.
        Assert.InRange(Get("egg_timechicken"), 1000 - 9, 1000 - 6);

        // At zero the model replaces the egg, the shell shows and the turtle unlocks.
        Open(Enums.EggType.chicken, 2);
        Run(3.5f);
        Assert.True(Shown("model_chicken") && Shown("hatch"));
        Assert.False(Shown("egg_chicken") || Shown("time") || Shown("butX2"));
        Assert.NotEqual(-1, Get("egg_timeLturtle"));

        // A locked egg runs no timer, and the one before stops: only the sun drains.
        Open(Enums.EggType.chicken, 100);
        PlayerPrefs.SetInt("egg_tempcrocodile", 10);
        PlayerPrefs.SetInt("egg_suncrocodile", 10);
        // The crocodile is still locked in this test, so switching to it leaves the chicken's
        // stored time frozen.
        View.f_LoadScenes3D(Enums.EggType.crocodile);
        Assert.False(Shown("hatch"));
        int chicken = Get("egg_timechicken");
        Run(8);
        Assert.Equal(chicken, Get("egg_timechicken"));
        // The crocodile keeps its seeded time, and its warmth stays at 10, while its sun drains
        // from 10 to 9 over 8 s.
        Assert.Equal(432000, Get("egg_timecrocodile"));
        Assert.Equal(10, Get("egg_tempcrocodile"));
        Assert.Equal(9, Get("egg_suncrocodile"));

        // The ostrich, last in line, unlocks none.
        Open(Enums.EggType.ostrich, 1);
        Run(2.5f);
        Assert.True(Shown("model_ostrich"));
        Assert.Equal(-1, Get("egg_timeLpenguin"));
        Assert.Equal(-1, Get("egg_timeLcrocodile"));
    }

    [Fact]
    public void WarmthAndSunSetTheBarsTheLightAndTheSky()
    {
        Launch();
        Timer.f_changeTemperatureT(25);
        Timer.f_changeTemperatureS(50);
        // A warmth of 25 fills half the T bar, while a sun value of 50 fills the S bar fully.
        Assert.Equal(0.5f, Timer._countTempereture_T.scale.y, 4);
        Assert.Equal(1f, Timer._countTempereture_S.scale.y, 4);
        Assert.Equal(0.6f, Timer._light.intensity, 4);
        Assert.Equal(1f, Timer._skybox.color.g, 4);
        // This call brings the sun down by 25, which lowers the light from 0.6 to 0.4 and changes
        // the sky's red channel to 0.67.
        Timer.f_changeTemperatureS(-25);
        Assert.Equal(0.4f, Timer._light.intensity, 4);
        Assert.Equal(0.67f, Timer._skybox.color.r, 4);
    }

    [Fact]
    public void LanguageSetsTheLockAndTheTimeText()
    {
        Launch();
        // The seeded 28800 seconds shown in Russian.
        Assert.Equal("8ч 00м 0с", Text);
        Assert.Equal("lock_ru", Timer._LockText.spriteName);

        PlayerPrefs.SetString("lang", "en");
        // 90061 = 86400 + 3600 + 60 + 1, so the text reads 1d 1h 1m 1s, or 0s if a clock second
        // passes during the six launch frames.
        PlayerPrefs.SetInt("egg_timechicken", 90061);
        Launch();
        Assert.Matches("^1d 1h 1m (1|0)s$", Text);
        Assert.Equal("lock_en", Timer._LockText.spriteName);
        Assert.Equal("en_chiken", View._eggName.spriteName);

        // 86410 seconds show zero hours and minutes as "00" after the day.
        Open(Enums.EggType.chicken, 86410);
        Assert.Matches("^1d 00h 00m (10|9)s$", Text);
        // Under a minute, only the seconds appear.
        Open(Enums.EggType.chicken, 59);
        Assert.Matches("^5(9|8)s$", Text);
    }

    [Fact]
    public void EggStripOpensTheTappedEggAndSlidesBackAfterADrag()
    {
        Launch();
        // The icon at x 180 on the strip is the turtle.
        Tap(180, 60);
        Assert.Equal(Enums.EggType.turtle, View.m_selEggType);
        Assert.Equal("ru_turtle", View._eggName.spriteName);

        // The selected egg again starts no fade; a gap between icons opens nothing.
        Input.SetTouch(new Vector2(180, 60));
        Run(0.1f);
        Input.SetTouch(null);
        Run(0.1f);
        Assert.Equal(0, Find("fader").GetComponent<tk2dSprite>().color.a);
        // x 120 falls in a gap between icons, so the turtle stays selected.
        Tap(120, 60);
        Assert.Equal(Enums.EggType.turtle, View.m_selEggType);

        Transform strip = Find("iconStrip").transform;
        // Dragging 100 px to the right moves the strip to x -0.35 while the touch is still held.
        Input.SetTouch(new Vector2(300, 60));
        Run(0.1f);
        Input.SetTouch(new Vector2(400, 60));
        Run(0.1f);
        Assert.Equal(-0.35f, strip.position.x, 3);
        // After release the strip slides back into the range from -0.8 to -0.579 within 30 frames,
        // without changing the selection.
        Input.SetTouch(null);
        Run(1);
        Assert.InRange(strip.position.x, -0.8f, -0.579f);
        Assert.Equal(Enums.EggType.turtle, View.m_selEggType);
    }

    [Fact]
    public void BackKeyShowsOneInterstitialThenQuitsAfterRelease()
    {
        Launch();
        // Escape is held for 2 s; 1.2 s after release only the interstitial has been asked for,
        // and 0.2 s later the session ends, the ad is destroyed and the game quits.
        Input.SetKey(KeyCode.Escape, true);
        Run(2);
        Input.SetKey(KeyCode.Escape, false);
        Run(1.2f);
        Assert.Equal(new[] { "interstitial shown" }, Player.asked);
        Run(0.2f);
        Assert.Equal(new[] { "interstitial shown", "session end", "interstitial destroyed", "quit" }, Player.asked);

        // With "AdMob" at 0 the list has no "interstitial destroyed" step, and it starts afresh
        // after Boot, so Player.Reset must empty "asked".
        PlayerPrefs.SetInt("AdMob", 0);
        Launch();
        Input.SetKey(KeyCode.Escape, true);
        Run(0.1f);
        Input.SetKey(KeyCode.Escape, false);
        Run(1.5f);
        Assert.Equal(new[] { "interstitial shown", "session end", "quit" }, Player.asked);
    }

    [Fact]
    public void RatePopupShowsFromTheSecondLaunchUntilRated()
    {
        // On the first launch no rate popup exists.
        Launch();
        Assert.Null(Find("rate"));
        Assert.Equal(0, Get("isRate"));

        Launch();
        Run(1.2f);
        Assert.Equal(1, Find("rate").transform.localScale.x);
        Assert.True(Find("rateRotate").transform.eulerAngles.z < -89);
        // The press at (340, 400) shrinks the close button to 0.98 while held; after release the
        // popup is gone and "isRate" stays 0.
        Input.SetTouch(new Vector2(340, 400));
        Run(0.1f);
        Assert.Equal(0.98f, Find("rateClose").transform.localScale.x);
        Input.SetTouch(null);
        Run(1.5f);
        Assert.Null(Find("rate"));
        Assert.Equal(0, Get("isRate"));

        Launch();
        Run(1.2f);
        // The press at (140, 400) opens the store page and sets "isRate" to -1.
        Input.SetTouch(new Vector2(140, 400));
        Run(0.2f);
        Assert.Equal(1, Find("rateOpen").transform.localScale.x);
        Assert.Equal(-1, Get("isRate"));
        Assert.Equal(new[] { "open market://details?id=com.example.eggs" }, Player.asked);
        Input.SetTouch(null);

        // Once rated, the popup still exists but stays at scale 0.
        Launch();
        Run(1);
        Assert.Equal(0, Find("rate").transform.localScale.x);
    }

    [Fact]
    public void DemoScriptsSpinAndReloadByMessage()
    {
        Launch();
        GameObject demo = Find("demo");
        // One second of SpinLeft turns the object to 4°; half a second of SpinRight brings it back
        // to 2°, so both spin at the same rate.
        demo.SendMessage("SpinLeft");
        Run(1);
        Assert.Equal(4, demo.transform.eulerAngles.y, 2);
        demo.SendMessage("SpinRight");
        Run(0.5f);
        demo.SendMessage("StopSpinning");
        Run(1);
        Assert.Equal(2, demo.transform.eulerAngles.y, 2);

        GameObject db = Find("db");
        // Reload builds a new "db", and the selection returns to the chicken.
        demo.SendMessage("Reload");
        Run(0.1f);
        Assert.NotSame(db, Find("db"));
        Assert.Equal(Enums.EggType.chicken, View.m_selEggType);
    }

    [Fact]
    public void SaveDataReadsMissingKeysAsErrorsAndCountsSeconds()
    {
        Launch();
        db_fun data = View.m_dbFun;
        // A missing key reads as -1 or "error_101", and adding to it returns -1 without creating
        // the key.
        Assert.Equal(-1, data.f_GetData("missing"));
        Assert.Equal("error_101", data.f_GetDataName("missing"));
        Assert.Equal(-1, data.f_AddData("missing", 5));
        Assert.False(PlayerPrefs.HasKey("missing"));
        // The seeded warmth is 0, so the call returns the new total, 35.
        Assert.Equal(35, data.f_AddData("egg_tempchicken", 35));
        Assert.Equal("egg_fastGRdracon", db_keys.f_GetDataFullKey(Enums.EggType.dracon, data.m_dbKeys.k_egg_PriceFastGrowth));
        // The elapsed seconds since Now - 600 are 600, or 601 if the clock ticks in between.
        Assert.InRange(db_keys.f_GetRaznicaTicks(Now - 600), 600, 601);
    }
}
