/*
 * Plays both levels end to end through the Play base class. Each test enters a level by name,
 * sends input, waits and method calls to Run as text commands, and then checks the player, the
 * gauge, the camera, the eagle, the timers, the save files or the menus. Time advances frame by
 * frame, so most checks allow a range of about a frame around values worked out from speeds,
 * durations and gravity. RollToBalance and Finish are shared steps: the first brings the gauge
 * into the QTE window and the second plays a level to its win screen. Record reads a level's save
 * file.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests : Play
{
    static float Speed => Player.currentSpeed;

    [Fact]
    public void LevelSelectorLoadsBothLevelsByName()
    {
        Enter("Level1");
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        Assert.NotNull(Active<WinLIne>());
        Run("call PauseMenu.Leave");
        Enter("Level2");
        // The test enters "Level2", but the loaded scene reports its own name, "Level 2" with a
        // space, so the scene's name is what this checks.
        Assert.Equal("Level 2", SceneManager.GetActiveScene().name);
        Assert.NotNull(Active<WinLInelvl2>());
    }

    [Fact]
    public void WalkForwardThenTurn()
    {
        Enter("Level1");
        Run("Move 0 1", "wait 0.5");
        // Walking speed is exactly 4.
        Assert.Equal(4f, Speed);
        // 31 frames at 4 per second.
        Assert.InRange(Player.transform.position.z, 2f, 2.2f);
        Assert.True(Player.characterAnimator.GetBool("Walk"));
        Run("Move 1 1", "wait 0.5");
        // After half a second of diagonal input, the forward axis has swung more than 0.3 toward
        // +x, so the player turns gradually.
        Assert.True(Player.transform.forward.x > 0.3f);
    }

    [Fact]
    public void BallModeAcceleratesFasterDownhillIsCappedLowerUphillAndKeepsAFifthOnLeaving()
    {
        Enter("Level1");
        // Sprinting while moving switches to ball mode, which starts at exactly 5 and shows the
        // ball model.
        Run("Move 0 1", "Sprint 1");
        Assert.True(Player.isBall);
        Assert.True(Player.ballModel.activeSelf);
        Assert.Equal(5f, Speed);
        Run("wait 1");
        // One second of rolling takes the speed from 5 to about 13.
        Assert.InRange(Speed, 12.8f, 13.2f);
        float before = Speed;
        Run("Sprint 0");
        Assert.False(Player.isBall);
        // Leaving ball mode keeps a fifth of the speed. For example, 13 before leaves between 2.47
        // and 2.6.
        Assert.InRange(Speed, 0.19f * before, 0.2f * before);
        // Waits until the player has dropped below y -1, onto the downhill part the test name
        // refers to.
        WaitUntil(() => Player.transform.position.y < -1f);
        Run("Sprint 1", "wait 0.5");
        Assert.InRange(Speed, 10.5f, 11.5f);
        Run("wait 1");
        // Downhill, the speed is held at a cap of exactly 20.
        Assert.Equal(20f, Speed);
        Run("Move 0 0", "wait 0.5");
        // Releasing the stick drops the speed below 15 within half a second.
        Assert.True(Speed < 15f);
        Run("Move 0 1");
        WaitUntil(() => Player.transform.position.z > 200f);
        // Past z 200, the speed settles between 16.5 and 17.2. This is below the cap of 20 and
        // matches the lower uphill cap in the test name.
        Assert.InRange(Speed, 16.5f, 17.2f);
    }

    [Fact]
    public void GaugeDrainsWhileRollingRechargesOnFootAndEmptyEndsBallMode()
    {
        Enter("Level1");
        Run("Move 0 1", "Sprint 1", "wait 2");
        // Two seconds of rolling takes the balance from 100 to 80, a drain of 10 a second.
        Assert.InRange(Gauge.currentBalance, 79.5f, 80.5f);
        Run("Sprint 0", "wait 1");
        // One second on foot brings 80 back to about 95, a recharge of 15 a second.
        Assert.InRange(Gauge.currentBalance, 94.5f, 95.5f);
        Assert.Equal(Gauge.currentBalance, Gauge.balanceSlider.value);
        Run("Sprint 1");
        // At 10 a second, a balance of 1 runs out in 0.1 s, so the 0.2 s wait is enough to empty
        // it. The balance stops at 0, not below.
        Gauge.currentBalance = 1f;
        Run("wait 0.2");
        Assert.Equal(0f, Gauge.currentBalance);
        Assert.False(Player.isBall);
        // Sprint is still held: an empty gauge neither refills nor lets the ball start again.
        Run("wait 0.5");
        Assert.False(Player.isBall);
        Assert.Equal(0f, Gauge.currentBalance);
    }

    // Rolls until the balance is just under the given value, inside the QTE window.
    static void RollToBalance(float balance)
    {
        Run("Move 0 1", "Sprint 1");
        WaitUntil(() => Gauge.currentBalance < balance);
        // The prompt must already be up when the balance first drops below the value. This is why
        // 28, 32 and 33 are chosen inside the window.
        Assert.True(Shown("QTEPrompt"));
    }

    [Fact]
    public void PerfectQtePressRaisesTheGaugeBoostsWidensTheViewAndItsSpriteLastsUntilTheAnimationEvent()
    {
        Enter("Level1");
        // Just under 28 is inside the perfect band. The next test presses just under 32, inside
        // the window but outside that band.
        RollToBalance(28f);
        Run("QTE 1", "QTE 0");
        Assert.Equal(120f, Gauge.maxBalance);
        // From just under 28, the press adds roughly 40. The off-band press at 488 adds about the
        // same from just under 32.
        Assert.InRange(Gauge.currentBalance, 66f, 69f);
        Assert.True(Player.GetComponent<Boost>().speedBoostActive);
        Assert.False(Shown("QTEPrompt"));
        Assert.True(Shown("QTEPerfect"));
        Run("wait 0.3");
        // The camera's field of view rises from 60 to over 70 within 0.3 s of the boost.
        Assert.True(Active<Camera>().fieldOfView > 70f);
        // The perfect sprite stays up until the animation event method is called. The test calls
        // it directly.
        Run("call AnimEvents.DesactivateEvent");
        Assert.False(Shown("QTEPerfect"));
    }

    [Fact]
    public void QtePressOutsideThePerfectBandStillBoostsAndNoPressEndsWhenTimeRunsOut()
    {
        Enter("Level1");
        RollToBalance(32f);
        // Sprint is released first, so the press is made on foot.
        Run("Sprint 0", "QTE 1", "QTE 0");
        Assert.Equal(100f, Gauge.maxBalance);
        Assert.InRange(Gauge.currentBalance, 70f, 73f);
        Assert.True(Player.GetComponent<Boost>().speedBoostActive);
        Assert.False(Shown("QTEPrompt"));
        // On foot the speed lines would be at 20; the QTE routine drives them up.
        Run("wait 0.3");
        Assert.True(Active<DynamicCamera>().speedLineParticle.emissionRate > 50f);

        Run("call PauseMenu.Leave");
        Enter("Level1");
        // The prompt lasts qteDuration from its start, though the balance stays in the window 1.1 s.
        RollToBalance(33f);
        // Still shown 4.8 s after the prompt appears and gone by 5.1 s, so qteDuration lies
        // between those two times.
        Run("wait 4.8");
        Assert.True(Shown("QTEPrompt"));
        Run("wait 0.3");
        Assert.False(Shown("QTEPrompt"));
        // With no press, the gauge's maximum stays at 100.
        Assert.Equal(100f, Gauge.maxBalance);
    }

    [Fact]
    public void BoostRaisesTheSpeedCapByHalfForTwoSeconds()
    {
        Enter("Level1");
        Run("Move 0 1", "Sprint 1", "wait 2.5");
        // After 2.5 s of rolling, the speed is at the cap of 20.
        Assert.Equal(20f, Speed);
        Run("call Boost.StartBoost", "wait 1");
        // The boost lifts the cap by half, to 30, so one second later the speed lies between 22
        // and that cap.
        Assert.InRange(Speed, 22f, 30f);
        Run("wait 1");
        Assert.False(Player.GetComponent<Boost>().speedBoostActive);
        // Once the two seconds are over, the speed is back at exactly 20, not easing down.
        Assert.Equal(20f, Speed);
    }

    [Fact]
    public void JumpPadThrowsThePlayerUpAndItLandsAgain()
    {
        Enter("Level1");
        Run("Move 0 1", "Sprint 1");
        WaitUntil(() => Player.transform.position.z > 108f);
        float highest = -20f;
        int airborne = 0;
        // 90 steps of 1/60 s cover about 1.5 s, long enough to take off and land, recording the
        // peak and the frames spent off the ground.
        for (int frame = 0; frame < 90; frame++)
        {
            Run("wait 0.0167");
            highest = Math.Max(highest, Player.transform.position.y);
            airborne += Player.controller.isGrounded ? 0 : 1;
        }
        // A force of 10 against a gravity of 20: 2.5 up, about a second in the air.
        Assert.InRange(highest, -17.7f, -17.3f);
        Assert.InRange(airborne, 54, 61);
        Assert.Equal(-20f, Player.transform.position.y, 2);
        Assert.True(Player.controller.isGrounded);
    }

    [Fact]
    public void SecondJumpWithinAFifthOfASecondIsIgnored()
    {
        Enter("Level1");
        // Jump sets verticalVelocity directly.
        Player.Jump(10f);
        Run("wait 0.05");
        // At 0.05 s, this second jump is inside the fifth of a second and is ignored. Gravity of
        // 20 has already taken the first jump's 10 down to about 9.
        Player.Jump(30f);
        Assert.True(Player.verticalVelocity < 10f);
        Run("wait 0.2");
        Player.Jump(30f);
        // After 0.25 s a jump is accepted again. The check comes right after the call, so the
        // velocity is exactly 30.
        Assert.Equal(30f, Player.verticalVelocity);
    }

    [Fact]
    public void CameraPullsBackTiltsAndWidensWithSpeedAndDustFollows()
    {
        Enter("Level1");
        DynamicCamera view = Active<DynamicCamera>();
        float Distance() => (view.transform.position - Player.transform.position).magnitude;
        float still = Distance();
        // With the player standing, no speed lines are emitted.
        Assert.Equal(0f, view.speedLineParticle.emissionRate);
        Run("Move 0 1", "Sprint 1", "wait 3");
        // At full rolling speed, the camera sits more than 6 units further from the player than at
        // rest.
        Assert.True(Distance() > still + 6f);
        Assert.True(view.speedLineParticle.emissionRate > 50f);
        Assert.Equal(1f, Active<DustRun>().dustParticle.emissionRate);
        Run("Move 1 1", "wait 0.3");
        // localEulerAngles reads in 0 to 360, so 353.5 is a roll of about -6.5 degrees while
        // turning at speed.
        Assert.InRange(view.transform.localEulerAngles.z, 352.5f, 354.5f);
    }

    [Fact]
    public void EagleFollowsAFastPlayerAboveAndTheZoneRaisesItsMinimumSpeed()
    {
        Enter("Level1");
        EagleHeighBase eagle = Active<EagleHeighBase>();
        Run("Move 0 1", "Sprint 1");
        WaitUntil(() => Player.transform.position.z > 140f);
        // Past z 140, the eagle holds a height between 13.5 and 14 and has moved forward from its
        // start.
        Assert.InRange(eagle.transform.position.y, 13.5f, 14f);
        Assert.True(eagle.transform.position.z > -29f);
        Assert.Equal(3f, eagle.VitesseMin);
        WaitUntil(() => Player.transform.position.z > 160f);
        // Entering the zone past z 160 raises VitesseMin from 3 to 5.
        Assert.Equal(5f, eagle.VitesseMin);
    }

    [Fact]
    public void EagleCatchesAStandingPlayerThenRetryReloadsAndLeaveGoesToTheTitle()
    {
        Enter("Level1");
        GameObject defeat = Active<EagleHeighBase>().DefeatCanva;
        // A player who never moves is caught by the eagle. The catch shows as timeScale 0, which
        // must come within the limit of 10 passed here.
        WaitUntil(() => Time.timeScale == 0f, 10f);
        Assert.True(defeat.activeSelf);
        Assert.Same(defeat.GetComponent<Defeat>().FirstSelectedDefeat, EventSystem.current.currentSelectedGameObject);
        Run("call Defeat.Retry");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Shown("DefeatCanva"));
        // Retry reloads the level: time runs again, the defeat canvas is hidden and the player is
        // back at z 0.
        Assert.Equal(0f, Player.transform.position.z);
        WaitUntil(() => Time.timeScale == 0f, 10f);
        Run("call Defeat.Leave");
        Assert.Equal("TitleScreen", SceneManager.GetActiveScene().name);
        // Leaving from the defeat screen goes to the title and restores timeScale to 1.
        Assert.Equal(1f, Time.timeScale);
    }

    /// <summary>
    /// Parses a save file with JsonUtility as SaveData and returns its bestTime.
    /// </summary>
    static float Record(string file) => JsonUtility.FromJson<SaveData>(File.ReadAllText(file)).bestTime;

    static void Finish()
    {
        // Two perfect QTE presses are made on the way to the finish before waiting for the win
        // canvas.
        for (int qte = 0; qte < 2; qte++)
        {
            RollToBalance(28f);
            Run("QTE 1", "QTE 0");
        }
        WaitUntil(() => Shown("WinCanva"));
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void TimerRunsFromTheStartAndTheFinishSavesAFirstTimeThenTheHudRestartsIt()
    {
        Enter("Level1");
        Run("wait 1");
        Assert.InRange(Active<ScoreBoardSaveLvl1>().currentTime, 0.9f, 1.1f);
        Run("call MySceneManager.RestartScene");
        // Restarting the scene puts the level timer back near zero.
        Assert.True(Active<ScoreBoardSaveLvl1>().currentTime < 0.05f);
        Finish();
        ScoreBoardSaveLvl1 score = Active<ScoreBoardSaveLvl1>();
        Assert.False(score.isTimerRunning);
        // With no earlier record, the first finish saves its own time.
        Assert.Equal(score.currentTime, Record(Path.Combine(folder, "time_save_lvl1.json")));
        // WinLIne's field is named FirstSelectedDefeat, and the win screen selects that button.
        Assert.Same(Active<WinLIne>().FirstSelectedDefeat, EventSystem.current.currentSelectedGameObject);
        Run("call Defeat.Leave", "call TitleScreen.EnterScoreboard");
        // The scoreboard shows the same time text as the HUD, without the "Temps : " prefix.
        Assert.Equal("LEVEL 1 : " + score.currentTimeText.text.Substring("Temps : ".Length), Active<ScoreBoardDisplay>().lvl1BestTimeText.text);
    }

    [Fact]
    public void SlowerFinishKeepsTheRecordAndFasterOneReplacesItInItsOwnLevelFile()
    {
        string level1 = Path.Combine(folder, "time_save_lvl1.json"), level2 = Path.Combine(folder, "time_save_lvl2.json");
        // A level 1 record of 5 s is faster than any run, and a level 2 record of 100 s is slower
        // than any run.
        File.WriteAllText(level1, "{\"bestTime\": 5}");
        File.WriteAllText(level2, "{\"bestTime\": 100}");
        Enter("Level2");
        Finish();
        Assert.Equal(Active<ScoreBoardSaveLvl2>().currentTime, Record(level2));
        // Finishing level 2 writes only its own file, so level 1's record stays 5.
        Assert.Equal(5f, Record(level1));
        Run("call Defeat.Leave");
        Enter("Level1");
        Finish();
        Assert.Equal(5f, Record(level1));
        // 5 seconds is shown as minutes, seconds and hundredths: "00:05.00".
        Assert.Equal("Record : 00:05.00", Active<ScoreBoardSaveLvl1>().bestTimeText.text);
    }

    [Fact]
    public void PauseFreezesTimeOpensSettingsContinuesAndLeaves()
    {
        Enter("Level1");
        Run("Move 0 1", "Pause 1");
        GeneralPauseMenu menu = GeneralPauseMenu.instance;
        PauseMenu pause = Active<PauseMenu>();
        Assert.True(menu.guiPauseMenu.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        // Opening the pause menu selects its first card.
        Assert.Same(pause.firstCardToSelectPause, EventSystem.current.currentSelectedGameObject);
        float timer = Active<ScoreBoardSaveLvl1>().currentTime, z = Player.transform.position.z;
        Run("wait 1");
        Assert.Equal(timer, Active<ScoreBoardSaveLvl1>().currentTime);
        // With timeScale at 0, a second of waiting moves neither the timer nor the player.
        Assert.Equal(z, Player.transform.position.z);
        Run("call PauseMenu.EnterSettings");
        Assert.True(menu.guiSettings.activeSelf);
        Assert.Same(pause.firstCardToSelectSettings, EventSystem.current.currentSelectedGameObject);
        Run("call PauseMenu.LeaveSettings");
        Assert.True(menu.guiPauseMenu.activeSelf);
        Assert.False(menu.guiSettings.activeSelf);
        Run("call PauseMenu.Continue", "wait 0.5");
        Assert.False(menu.guiPauseMenu.activeSelf);
        // After Continue, half a second of walking at 4 a second moves the player about 2, more
        // than the 1 checked.
        Assert.True(Player.transform.position.z > z + 1f);
        Run("Pause 1", "call PauseMenu.Leave");
        Assert.Equal("TitleScreen", SceneManager.GetActiveScene().name);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void LevelGeneratorPlacesPropsOnTheGroundInItsAreaReplacesThemAndClears()
    {
        Enter("Level1");
        LevelGenerator generator = Active<LevelGenerator>();
        string log = Path.Combine(folder, "Player.log");
        Run("call LevelGenerator.GenerateMap");
        int placed = generator.transform.childCount;
        // At least one point misses the ground, so fewer than objectCount props are placed.
        Assert.InRange(placed, 1, generator.objectCount - 1);
        Transform first = generator.transform.GetChild(0);
        for (int i = 0; i < placed; i++)
        {
            Vector3 prop = generator.transform.GetChild(i).position;
            // Each prop sits on the ground at y -20.
            Assert.Equal(-20f, prop.y, 3);
            Assert.InRange(prop.x, -20f, 20f);
            Assert.InRange(prop.z, 115f, 165f);
        }
        // Each point off the track's side has no ground under it and is skipped with a warning.
        Assert.Equal(generator.objectCount - placed, File.ReadAllText(log).Split("Aucun sol").Length - 1);
        Run("call LevelGenerator.GenerateMap");
        Assert.InRange(generator.transform.childCount, 1, generator.objectCount);
        // Once destroyed, the earlier first prop compares equal to null. This shows regenerating
        // removed the old props before placing new ones.
        Assert.True(first == null);
        Run("call LevelGenerator.ClearMap");
        Assert.Equal(0, generator.transform.childCount);
        generator.prefabsToSpawn = new GameObject[0];
        // With no prefabs, nothing is placed and a warning is logged instead.
        Run("call LevelGenerator.GenerateMap");
        Assert.Equal(0, generator.transform.childCount);
        Assert.Contains("Warning: Veuillez assigner", File.ReadAllText(log));
    }
}
