/*
 * Drives the tutorial scenes and des1: dragging turns the camera except into a nearby wall or side
 * trigger, and three fingers push a target's parts out from centr until they settle.
 */
using UnityEngine;
using Xunit;

/// <summary>The "tutor-rot", "tutor-trigger" and "des1" scenes.</summary>
public class TutorTests
{
    [Fact]
    public void TCamRotTurnsUnlessAWallIsWithinDist()
    {
        Play.Load("tutor-rot");
        // Dragging right is held at yaw 0 here, while dragging left reaches 345 and drag 0 20
        // tilts to pitch 345.
        Play.Do("drag 20 0 10");
        Assert.Equal(0f, Camera.main.transform.eulerAngles.y, 2);
        Play.Do("drag -20 0 10");
        Assert.Equal(345f, Camera.main.transform.eulerAngles.y, 1);
        Play.Do("drag 0 20 10");
        Assert.Equal(345f, Camera.main.transform.eulerAngles.x, 1);
    }

    [Theory]
    [InlineData(20, 0, 50, 0)]
    [InlineData(-20, 0, 310, 0)]
    [InlineData(0, 20, 0, 310)]
    [InlineData(0, -20, 0, 50)]
    public void EachSideTriggerStopsTurningIntoItsWallNotAway(int dx, int dy, float yaw, float pitch)
    {
        Play.Load("tutor-trigger");
        Play.Do("drag " + dx + " " + dy + " 8");
        Assert.Equal(yaw, Camera.main.transform.eulerAngles.y, 1);
        Assert.Equal(pitch, Camera.main.transform.eulerAngles.x, 1);
        Play.Do("drag " + -dx + " " + -dy + " 2");
        // Yaw moves with dx and pitch against dy: row 1 stops at 50, and the reverse drag must
        // reach (50 - 20 + 360) % 360 = 30, so turning away from the wall is not held back.
        Assert.Equal((yaw - dx + 360) % 360, Camera.main.transform.eulerAngles.y, 1);
        Assert.Equal((pitch + dy + 360) % 360, Camera.main.transform.eulerAngles.x, 1);
    }

    [Fact]
    public void ThreeFingersPushThePartsApartUntilThreeFromCentr()
    {
        // centr away from the origin, Part4 between them.
        Play.Load("des1", cam => Play.Find("Crate").transform.position = new Vector3(0, 0, -10));
        // Two fingers must leave Part1 at x 0.5.
        Play.Do("fingers 2 60");
        Assert.Equal(0.5f, Play.Find("Part1").transform.position.x, 3);
        Play.Do("fingers 3 60");
        Assert.True(Play.Find("Part1").transform.position.x > 1.2f);
        Play.Do("fingers 3 200");
        var centr = Play.Find("centr").transform.position;
        foreach (var name in new[] { "Part1", "Part2", "Part3", "Part4" })
        {
            // After 200 more frames of three fingers, every part sits between 3 and 3.2 from
            // centr.
            Assert.InRange(Vector3.Distance(Play.Find(name).transform.position, centr), 3f, 3.2f);
        }
        var settled = Play.Find("Part3").transform.position;
        Play.Do("fingers 3 30");
        // Exact equality: 30 more frames must not move a part that has settled.
        Assert.Equal(settled, Play.Find("Part3").transform.position);
    }
}
