/*
 * Plays the ui scene through taps, presses, swipes and drags and checks MenuCamUI's menu states,
 * the row of targets, the ad view, the pause menu with its confirmations, and shooting in normal
 * and slow time. Play.UiGame starts most game tests with an empty game id, so Select goes straight
 * to the game. The ad tests either keep the scene's own id or call Advertisement.Initialize with a
 * non-empty id, which makes IsReady true until Show uses the ad up.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>The "ui" scene: MenuCamUI, ButtonDes, Beda, SelTrig, TCamUI and the bullets.</summary>
public class UiTests
{
    [Fact]
    public void PlayOptionsAndBackTurnTheMenu()
    {
        Play.Load("ui");
        // Do returns the text printed by the tap, which must name the start state.
        Assert.Contains("menu: start", Play.Do("tap Play"));
        Play.Do("wait 90");
        Assert.Equal(90f, Camera.main.transform.eulerAngles.y, 0);
        Play.Do("tap Back", "wait 90", "tap Options", "wait 90");
        Assert.Equal(MenuCamUI.Menu.options, MenuCamUI.value);
        Assert.True(Play.Find("ToggleFPS").activeSelf);
        Assert.True(Play.Find("Back").activeSelf);
        // Pressing Back must return to main and hide the options toggle at once, with no wait.
        Play.Do("press Back");
        Assert.Equal(MenuCamUI.Menu.main, MenuCamUI.value);
        Assert.False(Play.Find("ToggleFPS").activeSelf);
    }

    [Fact]
    public void SwipesPickAlongTheRowWithinItsEnds()
    {
        Play.Load("ui");
        // A right swipe at the first slot is held at number 1; each left swipe moves one slot of
        // eight units: 2 at z 8, 3 at z 16.
        Play.Do("tap Play", "wait 90", "swipe 20", "wait 80");
        Assert.Equal(1, MenuCamUI.number);
        Play.Do("swipe -20", "wait 80");
        Assert.Equal(2, MenuCamUI.number);
        Assert.Equal("Evo", MenuCamUI.SelObj.name);
        Assert.Equal(ButtonDes.BStat.form, Play.Find("Select").GetComponent<ButtonDes>().status);
        // The third left swipe is held at 3, the last slot, where Select turns to deform and its
        // collider goes off, so taps cannot reach it.
        Play.Do("swipe -20", "wait 80", "swipe -20", "wait 80");
        Assert.Equal(3, MenuCamUI.number);
        Assert.Equal(16f, Play.Find("LineOfObj").transform.position.z, 2);
        Assert.Equal(ButtonDes.BStat.deform, Play.Find("Select").GetComponent<ButtonDes>().status);
        Assert.False(Play.Takes("Select"));
        Play.Do("swipe 20", "wait 80");
        Assert.Equal("Evo", MenuCamUI.SelObj.name);
        Assert.True(Play.Takes("Select"));
    }

    [Fact]
    public void SlowDragSnapsToTheNextSlotOrEasesBack()
    {
        Play.Load("ui");
        // A 2-frame drag is too short to change slot and eases back to z 0; the same drag spread
        // over 50 frames snaps on to slot 2.
        Play.Do("tap Play", "wait 90", "drag -5 0 2", "wait 90");
        Assert.Equal(1, MenuCamUI.number);
        Assert.Equal(0f, Play.Find("LineOfObj").transform.position.z, 2);
        Play.Do("drag -5 0 50", "wait 90");
        Assert.Equal(2, MenuCamUI.number);
        Assert.Equal(8f, Play.Find("LineOfObj").transform.position.z, 2);
    }

    [Fact]
    public void SelectSpawnsThePickAndHandsTheCameraToTheGame()
    {
        Play.UiGame();
        Assert.NotNull(Play.Find("Box(Clone)"));
        Assert.True(Play.Find("GameCamera").GetComponent<TouchCam>().enabled);
        Assert.True(Play.Cam<TCamUI>().enabled);
        Assert.False(Play.Cam<MenuCamUI>().enabled);
        Assert.False(Play.Find("MainM").activeSelf);
        // Same instance: after Select the main camera must be a child of GameCamera.
        Assert.Same(Play.Find("GameCamera").transform, Camera.main.transform.parent);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void AnAdReadyOpensTheAdViewAndItsButtonGoesOnToTheGame()
    {
        Play.Load("ui");
        // With the scene's own game id, Select opens the ad view within 10 frames and spawns
        // nothing yet.
        Play.Do("tap Play", "wait 90", "tap Select", "wait 10");
        Assert.Equal(MenuCamUI.Menu.AdsMenu, MenuCamUI.value);
        Assert.True(Play.Find("AdButton").activeSelf);
        Assert.Null(Play.Find("Box(Clone)"));
        // Pressing AdButton is expected to hide it, set AdWatched and then spawn the pick.
        Play.Do("press AdButton", "wait 240");
        Assert.False(Play.Find("AdButton").activeSelf);
        Assert.True(Play.Cam<MenuCamUI>().AdWatched);
        Assert.NotNull(Play.Find("Box(Clone)"));
        Assert.True(Play.Cam<TCamUI>().enabled);
    }

    [Theory]
    [InlineData("Restart", "YesR")]
    [InlineData("Mmenu", "YesM")]
    public void AnAdLoadedInTheGameHoldsBackTheConfirmedAction(string ask, string yes)
    {
        Play.UiGame();
        Play.Do("press Escape", "wait 90", "tap " + ask, "wait 40");
        // A non-empty id makes Advertisement.IsReady true, so the confirmation that follows must
        // open the ad view first while the pause menu stays.
        Advertisement.Initialize("ui");
        Play.Do("tap " + yes, "wait 10");
        Assert.Equal(MenuCamUI.Menu.AdsMenu, MenuCamUI.value);
        Assert.NotNull(Play.Find("PMenu(Clone)"));
        // Show with an ad loaded reports Finished and unloads it; the held action then runs, YesR
        // to ingame and YesM to toMainm.
        Play.Do("press AdButton", "wait 5");
        Assert.Null(Play.Find("PMenu(Clone)"));
        Assert.Equal(yes == "YesR" ? MenuCamUI.Menu.ingame : MenuCamUI.Menu.toMainm, MenuCamUI.value);
    }

    [Fact]
    public void ExitAsksAndNoRestoresTheMenuAndYesMutesAndQuits()
    {
        Play.Load("ui");
        Assert.False(Play.Shown("Yes"));
        Play.Do("tap Exit", "wait 40");
        // Takes reads only the collider: the question's buttons must take taps and the menu's
        // buttons must not.
        Assert.True(Play.Takes("Yes") && Play.Takes("No"));
        Assert.False(Play.Takes("Play") || Play.Takes("Options") || Play.Takes("Exit"));
        // While the question is up, Play must not sit 2.2 to the left of Options.
        Assert.NotEqual(Play.Find("Play").transform.position, Play.Find("Options").transform.position - new Vector3(2.2f, 0, 0));
        Play.Do("tap No", "wait 60");
        Assert.False(Play.Shown("Yes") || Play.Takes("No"));
        Assert.True(Play.Takes("Play") && Play.Takes("Options") && Play.Takes("Exit"));
        Play.Do("tap Exit", "wait 40");
        Assert.Contains("quit", Play.Do("tap Yes"));
        float volume;
        // GetFloat returns true only after SetFloat was called with GlobalVol, so quitting must
        // have set the mixer to -80.
        Assert.True(Play.Cam<MenuCamUI>().AudioMixer.GetFloat("GlobalVol", out volume));
        Assert.Equal(-80f, volume);
    }

    [Fact]
    public void ShotsBreakTheTappedPartOrEndOnTheGround()
    {
        Play.UiGame();
        // Tapping a part fires a bullet at once; 30 frames later only that part is gone.
        Assert.Contains("made Bullet(Clone)", Play.Do("tap Torso"));
        Play.Do("wait 30");
        Assert.Null(Play.Part("Box", "Torso"));
        Assert.NotNull(Play.Part("Box", "Arm"));
        // The tap at (640, 60) sends a shot to the ground, where it must end within 30 frames
        // while Ground stays.
        Play.Do("tapat 640 60", "wait 30");
        Assert.Null(Play.Find("Bullet(Clone)"));
        Assert.NotNull(Play.Find("Ground"));
        // A drag must not fire.
        Play.Do("drag 20 0 5");
        Assert.Null(Play.Find("Bullet(Clone)"));
    }

    [Fact]
    public void AnEvoTargetsBoxPartsBreakToo()
    {
        Play.Load("ui", cam => cam.GetComponent<Beda>().gameId = "");
        // One left swipe picks Evo at slot 2 before Select, and the bullet for it must carry
        // BDES4EVO enabled.
        Play.Do("tap Play", "wait 90", "swipe -20", "wait 80", "tap Select", "wait 240", "tap Arm");
        Assert.True(Play.Find("Bullet(Clone)").GetComponent<BDES4EVO>().enabled);
        Play.Do("wait 30");
        Assert.Null(Play.Part("Evo", "Arm"));
    }

    [Fact]
    public void SlowMotionQueuesUpToTwentyShotsThatFireReleases()
    {
        Play.UiGame();
        Play.Do("press SloMove", "wait 90");
        Assert.True(Time.timeScale < 0.001f);
        Assert.True(Play.Cam<UnityStandardAssets.ImageEffects.Fisheye>().enabled);
        // 22 taps in slow time leave only 20 bullets, and 30 further frames must not release them.
        for (int i = 0; i < 22; i++) Play.Do("tapat 640 60");
        Assert.Equal(20, Play.Count("Bullet(Clone)"));
        Play.Do("wait 30");
        Assert.Equal(20, Play.Count("Bullet(Clone)"));
        // A SloMove press while shots are queued must keep slowTime; only Fire releases them and
        // returns to normTime.
        Play.Do("press SloMove");
        Assert.Equal(TCamUI.ETime.slowTime, TCamUI.ttime);
        Play.Do("press Fire", "wait 700");
        Assert.Equal(0, Play.Count("Bullet(Clone)"));
        Assert.Equal(TCamUI.ETime.normTime, TCamUI.ttime);
        Assert.Equal(1f, Time.timeScale, 3);
        // Two presses in a row enter and leave slow time, ending at normTime.
        Play.Do("press SloMove", "press SloMove");
        Assert.Equal(TCamUI.ETime.normTime, TCamUI.ttime);
    }

    [Fact]
    public void EscapePausesAndGBackReturnsToTheGame()
    {
        Play.UiGame();
        var place = Camera.main.transform.position;
        Play.Do("press Escape", "wait 90");
        Assert.Equal(MenuCamUI.Menu.gamePause, MenuCamUI.value);
        Assert.False(Play.Cam<TCamUI>().enabled);
        // Pausing lifts the camera to y 15; GBack must bring it back within 0.05 of where it was.
        Assert.Equal(15f, Camera.main.transform.position.y, 1);
        Play.Do("tap POptions", "wait 60");
        Assert.True(Play.Find("SenseS").activeSelf);
        Play.Do("press Back", "wait 60", "tap GBack", "wait 120");
        Assert.Null(Play.Find("PMenu(Clone)"));
        Assert.True(Play.Cam<TCamUI>().enabled);
        Assert.False(Play.Cam<MenuCamUI>().enabled);
        Assert.True(Vector3.Distance(place, Camera.main.transform.position) < 0.05f);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void PauseConfirmationsCancelOrGoOn()
    {
        Play.UiGame();
        Play.Do("press Escape", "wait 90", "tap ExitP", "wait 40");
        // While a question is up, its Yes takes taps and the pause buttons such as GBack do not;
        // each No gives the taps back.
        Assert.True(Play.Takes("Yes") && !Play.Takes("GBack"));
        Play.Do("tap No", "wait 60", "tap Restart", "wait 40");
        Assert.True(Play.Takes("YesR") && !Play.Takes("Yes"));
        Play.Do("tap NoR", "wait 60");
        Assert.True(Play.Takes("Restart") && !Play.Takes("NoR"));
        var first = Play.Find("Box(Clone)");
        // A confirmed restart must replace the target with a new object.
        Play.Do("tap Restart", "wait 40", "tap YesR", "wait 240");
        Assert.Null(Play.Find("PMenu(Clone)"));
        Assert.NotSame(first, Play.Find("Box(Clone)"));
        Assert.True(Play.Cam<TCamUI>().enabled);
        Play.Do("press Escape", "wait 90", "tap Mmenu", "wait 40", "tap NoM", "wait 60");
        Assert.True(Play.Takes("Mmenu") && !Play.Takes("YesM"));
        Play.Do("tap Mmenu", "wait 40", "tap YesM", "wait 120");
        Assert.Equal(MenuCamUI.Menu.toMainm, MenuCamUI.value);
        Assert.True(Play.Find("MainM").activeSelf);
        Assert.Null(Play.Find("Box(Clone)"));
        // Rounded to one decimal, the camera is back at (20, 10, 0).
        Assert.Equal(0f, Vector3.Distance(new Vector3(20, 10, 0), Camera.main.transform.position), 1);
        Play.Do("tap Play", "wait 90");
        Assert.Equal(MenuCamUI.Menu.start, MenuCamUI.value);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void MirrorPutsTheButtonsOnTheLeft()
    {
        Play.Load("ui", cam => cam.GetComponent<Beda>().gameId = "");
        // Set after Load, because Load resets SVAL.mirror to false.
        SVAL.mirror = true;
        Play.Do("tap Play", "wait 90", "tap Select", "wait 240");
        var shooter = Play.Cam<TCamUI>();
        // menuB must be the left menu itself, and only that menu is shown.
        Assert.Same(shooter.menuBL, shooter.menuB);
        Assert.True(shooter.menuBL.activeSelf && !shooter.menuBR.activeSelf);
    }
}
