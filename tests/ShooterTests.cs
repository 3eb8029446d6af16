/*
 * Plays the 3d and backup scenes through touch lines and checks the menus, the hand-over of the
 * camera to the game, the burst queue in slow time and the pause menu. Each test starts from
 * Play.Load or Play.ShooterGame, which reset the scripts' statics, so no test depends on another
 * having run. Within a test, each action is followed by enough wait frames for its motion to
 * finish before anything is asserted.
 */
using UnityEngine;
using Xunit;

/// <summary>The "3d" and "backup" scenes: MenuCam, MenuCamBackUp, TCamForDes; and TouchCam.</summary>
public class ShooterTests
{
    [Fact]
    public void MenuCamMenuPicksAndHandsTheCameraToTheGame()
    {
        Play.Load("3d");
        Play.Do("tap Options", "wait 90");
        // Precision 0 rounds both values to whole degrees, so the Options view only has to face
        // yaw 270 to within half a degree.
        Assert.Equal(270f, Camera.main.transform.eulerAngles.y, 0);
        Play.Do("tap Back", "wait 90", "tap Exit", "wait 30");
        Assert.Equal(MenuCam.Menu.exit, MenuCam.value);
        Assert.True(Play.Shown("Yes"));
        // Layer 2 is Physics.IgnoreRaycastLayer, so rays pass through Start while the exit
        // question is shown; after No it must be back on layer 0.
        Assert.Equal(2, Play.Find("Start").layer);
        Play.Do("tap No", "wait 60");
        Assert.False(Play.Shown("Yes"));
        Assert.Equal(0, Play.Find("Start").layer);
        // One left swipe is expected to pick Ball; two right swipes then reach number 1, whose row
        // position is z 0.
        Play.Do("tap Start", "wait 90", "swipe -20", "wait 60");
        Assert.Equal("Ball", MenuCam.SelObj.name);
        Play.Do("swipe 20", "wait 60", "swipe 20", "wait 60");
        Assert.Equal(1, MenuCam.number);
        Assert.Equal(0f, Play.Find("LineOfObj").transform.position.z, 2);
        Play.Do("tap SelectStart", "wait 200");
        Assert.NotNull(Play.Find("Box(Clone)"));
        // SelectStart spawns the pick and passes control from MenuCam to TCamForDes.
        Assert.True(Play.Cam<TCamForDes>().enabled);
        Assert.False(Play.Cam<MenuCam>().enabled);
        Assert.True(Play.Shown("Esc"));
        Play.Do("tap Back", "wait 5");
        Assert.Empty(Host.Exceptions);
        // The scene is loaded again so Exit is tapped from the main menu; Do returns only what its
        // last line printed, so the quit must come from tapping Yes.
        Play.Load("3d");
        Play.Do("tap Exit", "wait 30");
        Assert.Contains("quit", Play.Do("tap Yes"));
    }

    [Fact]
    public void TCamForDesShootsQueuesFiveAndThreeFingersLoadDes1()
    {
        Play.ShooterGame();
        // Before slow time the Arm tap breaks that part within 30 frames, while the Torso tap is
        // expected to leave its part standing.
        Play.Do("tap Arm", "wait 30");
        Assert.Null(Play.Part("Box", "Arm"));
        Play.Do("tap Torso", "wait 30");
        Assert.NotNull(Play.Part("Box", "Torso"));
        Play.Do("tap Slomo", "wait 60");
        Assert.True(Time.timeScale < 0.01f);
        Assert.True(Play.Shown("Fire"));
        Play.Do("tap Leg");
        // Six taps at x 500, 540 … 700 on row 60 while time is near stopped; only five may enter
        // the burst, and ListTest on the target is off while they wait.
        for (int i = 0; i < 6; i++) Play.Do("tapat " + (500 + 40 * i) + " 60");
        Assert.Equal(5, Play.Cam<TCamForDes>().burst.Count);
        Assert.False(Play.Find("Box(Clone)").GetComponent<ListTest>().enabled);
        // 700 frames let the queued shots fly and end; then no bullets of either kind remain, Leg
        // is gone, and time and Fire are back to normal.
        Play.Do("tap Fire", "wait 700");
        Assert.Equal(0, Play.Count("GroundBullet(Clone)"));
        Assert.Equal(0, Play.Count("Bullet(Clone)"));
        Assert.Null(Play.Part("Box", "Leg"));
        Assert.True(Play.Find("Box(Clone)").GetComponent<ListTest>().enabled);
        Assert.Equal(1f, Time.timeScale, 3);
        Assert.False(Play.Shown("Fire"));
        // Leaving slow motion by Slomo releases the queue and the destructibles too.
        Play.Do("tap Slomo", "wait 60", "tapat 640 60", "tap Slomo");
        Assert.Empty(Play.Cam<TCamForDes>().burst);
        Assert.True(Play.Find("Box(Clone)").GetComponent<ListTest>().enabled);
        Play.Do("wait 60");
        Assert.Equal(0, Play.Count("GroundBullet(Clone)"));
        // Three fingers for one frame are expected to print the des1 load and switch Game.Scene.
        Assert.Contains("load des1", Play.Do("fingers 3 1"));
        Assert.Equal("des1", Game.Scene);
    }

    [Fact]
    public void MenuCamPauseGoesBackRestartsAndReturnsToTheMenu()
    {
        Play.ShooterGame();
        // Saved so that returning from pause can be checked to put the camera back within 0.05.
        var place = Camera.main.transform.position;
        Play.Do("tap Esc", "wait 90");
        Assert.Equal(MenuCam.Menu.gamePause, MenuCam.value);
        Assert.False(Play.Cam<TCamForDes>().enabled);
        Play.Do("tap POptions", "wait 60");
        Assert.Equal(MenuCam.Menu.poptions, MenuCam.value);
        Play.Do("tap Back", "wait 60", "tap GBack", "wait 90");
        Assert.Null(Play.Find("PMenu(Clone)"));
        Assert.True(Play.Cam<TCamForDes>().enabled);
        Assert.True(Vector3.Distance(place, Camera.main.transform.position) < 0.05f);
        var first = Play.Find("Box(Clone)");
        // A restart must spawn a fresh target, so the old reference must not be the same object.
        Play.Do("tap Esc", "wait 90", "tap Restart", "wait 200");
        Assert.NotSame(first, Play.Find("Box(Clone)"));
        Assert.True(Play.Cam<TCamForDes>().enabled);
        // No on the to-main question keeps the pause menu alive.
        Play.Do("tap Esc", "wait 90", "tap ToMainM", "wait 40", "tap No", "wait 60");
        Assert.False(Play.Shown("Yes"));
        Assert.NotNull(Play.Find("PMenu(Clone)"));
        Play.Do("tap ToMainM", "wait 40", "tap Yes", "wait 60");
        Assert.Equal(MenuCam.Menu.toMainm, MenuCam.value);
        Assert.Null(Play.Find("Box(Clone)"));
        // Rounded to one decimal the distance to (20, 10, 0) must be 0, so the camera is back at
        // the menu spot within 0.05.
        Assert.Equal(0f, Vector3.Distance(new Vector3(20, 10, 0), Camera.main.transform.position), 1);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void MenuCamBackUpHandsOffAndDisablesItself()
    {
        Play.Load("backup");
        Play.Do("tap Options", "wait 90");
        Assert.Equal(270f, Camera.main.transform.eulerAngles.y, 0);
        Play.Do("tap Back", "wait 90", "tap Start", "wait 90", "swipe -20", "wait 60");
        // In backup one left swipe reaches number 2, eight units on from number 1 at z 0, hence z
        // 8.
        Assert.Equal(2, MenuCamBackUp.number);
        Assert.Equal(8f, Play.Find("LineOfObj").transform.position.z, 2);
        // A slow drag of -5 over 30 frames stays short of the next slot, so the row must stay
        // between 7.6 and 8.
        Play.Do("drag -5 0 30", "wait 60");
        Assert.InRange(Play.Find("LineOfObj").transform.position.z, 7.6f, 8f);
        Play.Do("tap SelectStart", "wait 60");
        // SelectStart turns MenuCamBackUp itself off rather than leaving it on beside TCamForDes.
        Assert.False(Play.Cam<MenuCamBackUp>().enabled);
        Assert.True(Play.Cam<TCamForDes>().enabled);
        var pose = Camera.main.transform.localRotation;
        // The drag must turn GameCamera to yaw 286.7 while the camera's own local rotation stays
        // unchanged, so the turn is applied to the parent.
        Play.Do("drag 20 0 10");
        Assert.Equal(286.7f, Play.Find("GameCamera").transform.eulerAngles.y, 1);
        Assert.True(pose == Camera.main.transform.localRotation);
        Assert.Empty(Host.Exceptions);
        Play.Load("backup");
        // In backup a single Exit tap already prints quit, with no Yes step.
        Assert.Contains("quit", Play.Do("tap Exit"));
    }

    [Fact]
    public void TouchCamTurnsWithinThePitchLimitAndZoomsWithinItsRange()
    {
        Play.UiGame(cam => Play.Find("DesModelSpawPos").transform.position = new Vector3(0, 0, 4));
        Assert.Equal(4f, Play.Find("SpPivot").transform.position.z, 2);
        var touch = Play.Find("GameCamera").GetComponent<TouchCam>();
        Play.Do("drag 30 0 10");
        Assert.Equal(295f, touch.rotationX, 0);
        Play.Do("drag 0 100 30");
        Assert.Equal(20f, touch.rotationY, 1);
        Assert.Equal(340f, touch.transform.eulerAngles.x, 1);
        Play.Do("pinch -20 25");
        Assert.Equal(-10f, touch.ZoomDistance);
        Assert.Equal(-10f, Camera.main.transform.localPosition.z);
        Assert.Equal(10f, touch.rotationY, 1);
        Play.Do("pinch 20 50");
        Assert.Equal(-2.5f, touch.ZoomDistance);
        Play.Do("drag 0 -100 60");
        Assert.Equal(-60f, touch.rotationY, 1);
        Play.Cam<TCamUI>().enabled = false;
        Time.timeScale = 0;
        Play.Do("drag 30 0 10");
        Assert.Equal(295f, touch.rotationX, 0);
    }
}
