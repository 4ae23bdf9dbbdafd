/*
 * Runs levels through Host with the commands a player would type, and checks active objects, timer
 * text, time scale, PlayerPrefs and the printed output. Each test begins with Start, which points
 * Console at a fresh StringWriter so Output holds only that test's lines. Plays enters a zone and
 * checks that each object first appears in a 0.2 s window around its scripted time. The tests
 * share the engine's static scene, clock and prefs, which is why they run one at a time.
 */
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's stand-in holds one scene at a time, as Unity does.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// What the game does, each through the example's scene and commands.
public class GameTests
{
    /// <summary>
    /// Replaced on every Start.
    /// </summary>
    StringWriter output;

    string Output => output.ToString();
    /// <summary>
    /// Null whenever the active scene has no gameplay, as after back_to_menu.
    /// </summary>
    static gameplay Gp => Object.FindObjectOfType<gameplay>();
    static bool Shown(string name) => GameObject.Find(name) != null;
    static Animation Anim(string name) => GameObject.Find(name).GetComponent<Animation>();

    void Start(int level, int character = 0)
    {
        output = new StringWriter();
        System.Console.SetOut(output);
        Time.timeScale = 1; // as on a fresh launch: a scale of 0 left by an earlier test would hold the first frame
        Host.Start(level, character);
    }

    // The level started and its intro over, so the player has control.
    void PastIntro(int level)
    {
        Start(level);
        // The intro ends between 7.9 and 8.1 s after the start, so 8.5 s is safely past it.
        Wait(8.5f);
    }

    /// <summary>
    /// Invariant culture, so 2.5 is written as "2.5" under any locale.
    /// </summary>
    static void Wait(float seconds) => Host.Do("wait " + seconds.ToString(CultureInfo.InvariantCulture));

    // Walks into the zone, then checks that each object first shows at its time from the trigger.
    static void Plays(string zone, params (float at, string shown)[] steps)
    {
        Host.Do("enter " + zone);
        Assert.False(Shown(zone));
        // Starts at one frame because the enter command already ran one.
        float now = Host.FrameTime;
        foreach ((float at, string shown) in steps)
        {
            // Waits until 0.1 s before the step's time, checks, then waits 0.2 s past it. With now
            // at 1/64 s, a step at 2 s must appear between about 1.9 and 2.1 s. The next step's
            // wait then starts from at plus 0.1.
            Wait(at - 0.1f - now);
            Assert.False(Shown(shown), $"{shown} before {at} s");
            Wait(0.2f);
            Assert.True(Shown(shown), $"{shown} at {at} s");
            now = at + 0.1f;
        }
    }

    [Fact]
    public void LevelStartShowsTheChosenCharacterThenPlay()
    {
        Start(1, 1);
        // Choosing character 1 shows only the objects with index 1.
        Assert.True(Shown("character1") && Shown("joystick1") && Shown("student1") && Shown("intro"));
        Assert.False(Shown("character0") || Shown("joystick0") || Shown("student0"));
        Wait(7.9f);
        Assert.True(Shown("intro") && Shown("new_camera"));
        Wait(0.2f);
        Assert.True(Shown("play") && !Shown("intro") && !Shown("new_camera"));
        Assert.True(GameObject.Find("Main Camera").GetComponent<Camera>().enabled);
        Assert.Same(GameObject.Find("Player").transform, GameObject.Find("WayPoint").transform.parent);
    }

    [Fact]
    public void TimerHoldsDuringACutsceneAndResumesWithControl()
    {
        Start(2);
        // After 10 s the timer reads 04:49. Entering roll holds it for the 7.5 s that follow, and
        // it moves again within the next 1.5 s.
        Wait(10);
        Assert.Equal("04:49", Gp.timeremains.text);
        Host.Do("enter roll");
        Wait(7.5f);
        Assert.Equal("04:49", Gp.timeremains.text);
        Wait(1.5f);
        Assert.Equal("04:48", Gp.timeremains.text);
    }

    [Fact]
    public void TimerRunningOutFailsTheLevelASecondLater()
    {
        Start(4);
        // The timer is set to 61.5 s so it reads 01:01 half a second later. It reaches 00:00 after
        // 61 more seconds, and failed appears between 0.9 and 1.1 s after that.
        Gp.timeremining = 61.5f;
        Wait(0.5f);
        Assert.Equal("01:01", Gp.timeremains.text);
        Wait(61);
        Assert.Equal("00:00", Gp.timeremains.text);
        Wait(0.9f);
        Assert.False(Shown("failed"));
        Wait(0.2f);
        Assert.True(Shown("failed"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void PanelsFreezeTimeAndInvokesUntilPlayResumes()
    {
        Start(1);
        Host.Do("click gameplay TaskOpenClick");
        // Index 2 opens pause at a time scale of 0. The intro's pending Invoke is held, so
        // new_camera is still shown after 10 s.
        Host.Do("click gameplay onclick_level_canvas_button 2");
        Assert.True(Shown("pause") && !Shown("intro") && Shown("taskOpenButton") && !Shown("taskCloseButton"));
        Assert.Equal(0, Time.timeScale);
        string timer = Gp.timeremains.text;
        Wait(10);
        Assert.Equal(timer, Gp.timeremains.text);
        Assert.True(Shown("new_camera"));
        // Index 5, the cutscene, sets the scale back to 1. Index 0 and 8 s more let the intro
        // finish.
        Host.Do("click gameplay onclick_level_canvas_button 5");
        Assert.Equal(1, Time.timeScale);
        Host.Do("click gameplay onclick_level_canvas_button 0");
        Wait(8);
        Assert.True(Shown("play") && !Shown("pause") && !Shown("new_camera"));
    }

    [Fact]
    public void TaskButtonsSwap()
    {
        Start(1);
        Host.Do("click gameplay TaskOpenClick");
        Assert.True(!Shown("taskOpenButton") && Shown("taskCloseButton"));
        Host.Do("click gameplay TaskCloseClick");
        Assert.True(Shown("taskOpenButton") && !Shown("taskCloseButton"));
    }

    [Fact]
    public void ClearSavesTheUnlockOncePerLoad()
    {
        Start(3);
        // A right answer clears level 3 and saves 3 as Lock. A second Clear in the same load
        // leaves the reset value of 1, and after Restart a Clear writes 3 again.
        Host.Do("click Player QuestionFunction1 2");
        Assert.True(Shown("clear"));
        Assert.Equal(3, PlayerPrefs.GetInt("Lock"));
        PlayerPrefs.SetInt("Lock", 1);
        Host.Do("click gameplay Clear");
        Assert.Equal(1, PlayerPrefs.GetInt("Lock"));
        Host.Do("click gameplay Restart");
        Host.Do("click gameplay Clear");
        Assert.Equal(3, PlayerPrefs.GetInt("Lock"));
    }

    [Fact]
    public void RestartNextAndMenuLoadScenes()
    {
        Start(4);
        Wait(20);
        Host.Do("click gameplay Restart");
        Assert.Equal("04:59", Gp.timeremains.text);
        Assert.True(Shown("intro"));
        Host.Do("click gameplay Next");
        Assert.NotNull(Object.FindObjectOfType<Level5>());
        Host.Do("click gameplay back_to_menu");
        Assert.Null(Gp);
        Assert.Contains("scene loaded: 4 Level4", Output);
        Assert.Contains("scene loaded: 5 Level5", Output);
        Assert.Contains("scene loaded: 0 menu", Output);
        // One click sound for each of Restart, Next and back_to_menu.
        Assert.Equal(3, Output.Split("sound: click").Length - 1);
    }

    [Fact]
    public void JoystickWalksAndIdles()
    {
        Start(1);
        AudioSource steps = GameObject.Find("character0").GetComponent<AudioSource>();
        // Footsteps start off and follow Move and Idle.
        Assert.False(steps.enabled);
        Host.Do("click character0 Move");
        Assert.True(Anim("character0").IsPlaying("walking") && steps.enabled);
        Host.Do("click character0 Idle");
        Assert.True(Anim("character0").IsPlaying("idle") && !steps.enabled);
    }

    [Fact]
    public void Level1Story()
    {
        PastIntro(1);
        // Each time is in seconds from entering the zone.
        Plays("roll", (2, "conversations1"), (6, "conversations2"), (12, "conversations3"), (20, "RollNum"), (27, "notice"), (33, "question"));
        Assert.True(Shown("chair") && !Shown("extrachair") && Shown("cutscene") && !Shown("playscreen"));
        Assert.False(Shown("joystick0") || Shown("joystick1"));
        Assert.True(Anim("Player").IsPlaying("sit"));
    }

    [Fact]
    public void Lavel2Story()
    {
        PastIntro(2);
        Plays("roll", (2, "room_no"), (8, "play"));
        Assert.False(Shown("camera_in_room"));
        Plays("roll1", (2.5f, "notice"), (8, "question"));
        Assert.True(Shown("class_camera_room") && !Shown("notice"));
    }

    [Fact]
    public void Level3Story()
    {
        PastIntro(3);
        Plays("roll", (2.5f, "conversation1"), (8, "conversation2"), (14, "coke_in_canteen"), (19, "coke_hand"));
        Assert.True(Shown("play") && !Shown("coke_in_canteen"));
        Plays("roll1", (2.5f, "notice"), (7, "question"));
        Assert.True(Shown("class_camera_room") && Shown("chair") && Shown("coke") && Shown("permission_question") && !Shown("coke_hand"));
        Assert.True(Anim("Player").IsPlaying("sit"));
    }

    [Fact]
    public void Level4Story()
    {
        PastIntro(4);
        Plays("roll", (2.5f, "note"), (6, "play"));
        Assert.False(Shown("note"));
        Plays("roll1", (2.5f, "conversation1"), (7, "notice"), (15, "question"));
    }

    [Fact]
    public void Level5Story()
    {
        PastIntro(5);
        Plays("roll", (4, "conversation1"), (10, "conversation2"), (18, "gift_in_player_hand"), (21, "play"));
        string held = Gp.timeremains.text;
        Wait(2);
        // The timer runs again once play is shown.
        Assert.NotEqual(held, Gp.timeremains.text);
        Plays("roll1", (6, "talk1"), (13, "talk2"), (19, "talk3"), (26, "talk4"), (32, "gift_in_sitting_girl_hand"), (36, "notice"), (42, "question"));
        Assert.True(Anim("Player").IsPlaying("talk") && !Shown("gift_in_player_hand"));
    }

    [Fact]
    public void Level6Story()
    {
        PastIntro(6);
        Plays("roll", (2.5f, "conversation1"), (9, "play"));
        SkinnedMeshRenderer body = GameObject.Find("body_off").GetComponent<SkinnedMeshRenderer>();
        Plays("roll1", (2.5f, "class_camera_room"), (5, "notice"), (10, "question"));
        Assert.False(body.enabled);
    }

    [Fact]
    public void Level10Story()
    {
        PastIntro(10);
        Plays("roll", (2, "conversation1"), (8, "cake_in_canteen"), (16, "cake_in_player_hand"), (20, "play"));
        Plays("roll1", (2, "camera_2"), (4, "talk1"), (10, "cake_on_table_hand"), (15, "talk3"), (20, "noticee"));
        Wait(4.7f);
        // noticee gives way to question between about 24.8 and 25.1 s after entering roll1.
        Assert.True(Shown("noticee") && !Shown("question"));
        Wait(0.3f);
        Assert.True(Shown("question") && !Shown("noticee"));
    }

    // Each level holds its own copy of the answer and permission handlers.
    public static TheoryData<int> Levels => new TheoryData<int> { 1, 2, 3, 4, 5, 6, 10 };
    /// <summary>
    /// Level 10 is left out of the permission theory.
    /// </summary>
    public static TheoryData<int> LevelsWithPermission => new TheoryData<int> { 1, 2, 3, 4, 5, 6 };

    [Theory]
    [MemberData(nameof(Levels))]
    public void AnswersGetOneRetry(int level)
    {
        Start(level);
        // A first wrong answer offers getmorechance, and FalseQuestionFunction1 with 1 returns to
        // the question. A second wrong answer fails, and so does declining the offer with 2.
        Host.Do("click Player QuestionFunction1 1");
        Assert.True(Shown("getmorechance") && !Shown("question") && !Shown("failed"));
        Host.Do("click Player FalseQuestionFunction1 1");
        Assert.True(Shown("question") && !Shown("getmorechance"));
        Host.Do("click Player QuestionFunction1 1");
        Assert.True(Shown("failed"));
        Host.Do("click gameplay Restart");
        Host.Do("click Player QuestionFunction1 1");
        Host.Do("click Player FalseQuestionFunction1 2");
        Assert.True(Shown("failed") && !Shown("getmorechance"));
        Host.Do("click gameplay Restart");
        Host.Do("click Player QuestionFunction1 2");
        Assert.True(Shown("clear"));
    }

    [Theory]
    [MemberData(nameof(LevelsWithPermission))]
    public void PermissionAsksOrClears(int level)
    {
        Start(level);
        Host.Do("click Player permissionQuestionFunction 1");
        Assert.True(Shown("question"));
        // Lock is zeroed first, so the assertion below shows this click wrote the level number.
        PlayerPrefs.SetInt("Lock", 0);
        Host.Do("click Player permissionQuestionFunction 2");
        Assert.True(Shown("clear") && !Shown("question"));
        Assert.Equal(level, PlayerPrefs.GetInt("Lock"));
        Assert.Contains("ad: level_complete\n", Output);
    }

    [Fact]
    public void PauseFailAndClearAskForAds()
    {
        Start(6);
        // Pausing, failing and clearing each print their own ad placement.
        Host.Do("click gameplay onclick_level_canvas_button 2");
        Host.Do("click gameplay failss");
        Host.Do("click gameplay Clear");
        Assert.Contains("ad: pause\n", Output);
        Assert.Contains("ad: level_failed\n", Output);
        Assert.Contains("ad: level_complete\n", Output);
    }
}
