/*
 * Drives the example scene frame by frame and checks the game's rules from outside. Each test
 * rebuilds the scene, holds chosen keys for set times, moves the player or sets fields directly,
 * and asserts on positions, component fields, animator states and logged sound names. Run rounds
 * its seconds to 0.02 s frames, so Run(1) is 50 frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static UnityEngine.FrameLoop;
using static UnityEngine.KeyCode;

// One test a job, through the example's scene; one class, so they run one at a time (the scripts share statics).
public class JobTests
{
    /// <summary>
    /// Return has to come after about four seconds on the title. One frame of it counts as a fresh
    /// key press because the frame before held nothing.
    /// </summary>
    static Scene Started()
    {
        Start(Scene.Build);
        Run(4.1f);
        Run(0.02f, Return);
        return Scene.current;
    }

    static void Place(Scene s, float x, float y, float z) => s.player.transform.position = new Vector3(x, y, z);

    static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 0.01f, $"{expected} != {actual}");

    [Fact]
    public void EnterStartsTheGameOnlyAfterFourSeconds()
    {
        Start(Scene.Build);
        var s = Scene.current;
        // Return held from the first frame is pressed only at t = 0.02, which is too early. The
        // 3.5 idle seconds then bring the clock to 4.5 s.
        Run(1, Return);
        Run(3.5f);
        Assert.True(Game.pause && s.title.activeSelf);
        Run(0.02f, Return);
        Assert.False(Game.pause || s.title.activeSelf);
        Assert.Equal("fixedStart", s.fixe.state);
        Assert.Equal("Credits", s.credits.state);
    }

    [Fact]
    public void ThrusterPushesTheBodyWithSoundAndParticles()
    {
        var s = Started();
        var thruster = s.thrusters[0];
        // Thruster 0 is key I, aimed at +z with force 5, so a second of it carries the player from
        // z = -2 past -1.5. The clip is logged once even though the key stays held.
        Run(1, thruster.input);
        Assert.True(s.player.transform.position.z > -1.5f);
        Assert.Equal(new[] { "thrust" }, thruster.source.played);
        Assert.True(thruster.particle[0].isEmitting);
        Run(0.02f);
        Assert.False(thruster.particle[0].isEmitting);
    }

    [Fact]
    public void ThrustersAreOffWhilePausedOrDead()
    {
        Start(Scene.Build);
        Run(1, I);
        Assert.Equal(-2, Scene.current.player.transform.position.z);
        var s = Started();
        s.oxygen.oxygen = 0;
        Run(0.02f);
        Run(1, I);
        Assert.Equal(-2, s.player.transform.position.z);
        Assert.Empty(s.thrusters[0].source.played);
        Assert.Equal(0, s.body.drag + s.body.angularDrag);
    }

    [Fact]
    public void OxygenDrainsOutsideAndDeathReloadsOnEnter()
    {
        var s = Started();
        Run(1);
        Assert.Equal(60, s.oxygen.oxygen);
        Place(s, 0, 0, 20);
        Run(1);
        // At z = 20, outside the airlock, the tank loses one unit per second, leaving 59 of 60;
        // the bar and colour checks follow from that ratio.
        Assert.Equal(59, s.oxygen.oxygen, 2);
        Assert.Equal(59f / 60, s.oxygen.lightBar.localScale.x, 3);
        Assert.Equal(1f / 60, s.oxygen.bar.material.color.r, 3);
        Assert.Equal(59f / 60, s.oxygen.bar.material.colors["_EmissionColor"].g, 3);
        Assert.Equal(5 + 59f / 60, s.oxygen.anim.floats["Velocity"], 3);

        s.oxygen.oxygen = 0.01f;
        Run(0.1f);
        Assert.True(Oxygen.dead);
        Near(Vector3.zero, s.oxygen.lightBar.localScale);
        Near(Vector3.zero, s.oxygen.anim.transform.localScale);
        Assert.Equal(0, s.oxygen.light1.intensity + s.oxygen.light2.intensity);
        Assert.Equal("DeadActive", s.oxygen.deadPanel.state);
        // Return on the first frame reloads the scene when that frame ends; the second frame runs
        // the rebuilt scene's behaviours before the checks.
        Run(0.04f, Return);
        Assert.NotSame(s, Scene.current);
        Assert.False(Oxygen.dead);
        Assert.Equal(60, Scene.current.oxygen.oxygen);
        Assert.True(Game.pause && Scene.current.title.activeSelf);
    }

    [Fact]
    public void AirlockSwitchesWallAndCamera()
    {
        var s = Started();
        Assert.True(Inside.inside && s.wall.activeSelf);
        // z = 10 puts the player 10 units from the airlock's centre, beyond the 4.5 at which the
        // trigger overlap ends.
        Place(s, 0, 0, 10);
        Run(0.1f);
        Assert.False(Inside.inside || s.wall.activeSelf);
        Assert.True(s.track.external);
        Assert.NotEqual(s.track.fixedCamera.position, s.camera.transform.position);
        Place(s, 0, 0, 0);
        Run(0.02f);
        Assert.True(Inside.inside && s.wall.activeSelf);
        Assert.False(s.track.external);
        Assert.Equal(s.track.fixedCamera.position, s.camera.transform.position);
    }

    [Fact]
    public void GateOpensNearAndClosesAwayWithOneSoundEach()
    {
        var s = Started();
        var sounds = s.gateAnim.gameObject.GetComponent<AudioSource>().played;
        Assert.Equal("Close", s.gateAnim.state);
        // Measured from the gate at z = 6, the player is 6 units away here and 8 after moving back
        // to z = -2.
        Place(s, 0, 0, 0);
        Run(0.5f);
        Assert.Equal("Open", s.gateAnim.state);
        Assert.Equal(new[] { "gate" }, sounds);
        Place(s, 0, 0, -2);
        Run(0.5f);
        Assert.Equal("Close", s.gateAnim.state);
        Assert.Equal(new[] { "gate", "gate" }, sounds);
    }

    [Fact]
    public void HoldingEByASpotRepairsItOnce()
    {
        var s = Started();
        var spot = s.spots[0];
        // z = 13 is one unit from spot 0, while spot 1 at (5, 0, 16) is about 5.8 away, so only
        // spot 0's prompt shows.
        Place(s, 0, 0, 13);
        Run(1, E);
        Assert.True(spot.image.activeSelf);
        Assert.False(s.spots[1].image.activeSelf);
        var toCamera = s.camera.transform.position - spot.image.transform.position;
        Near(toCamera / toCamera.magnitude, spot.image.transform.forward);
        // One second of the three-second timeMax gives a third.
        Assert.Equal(1f / 3, spot.bar.fillAmount, 2);
        Run(0.02f);
        Assert.Equal(0, spot.bar.fillAmount);
        Run(4, E);
        Assert.False(spot.spark.activeSelf || spot.image.activeSelf);
        Assert.Equal(1, Game.fixeds);
        Assert.Equal(new[] { "fix" }, spot.source.played);
    }

    [Fact]
    public void FourRepairsAndBackInsideEndTheGame()
    {
        var s = Started();
        foreach (var spot in s.spots)
        {
            s.player.transform.position = spot.transform.position;
            Run(3.2f, E);
        }
        Assert.Equal(4, Game.fixeds);
        Assert.Null(s.endAnim.state);
        Place(s, 0, 0, 0);
        Run(0.1f);
        Assert.Equal("Close", s.gateAnim.state);
        Assert.Equal("GameOver", s.endAnim.state);
    }

    [Fact]
    public void HandrailGrabWalkAndLetGo()
    {
        var s = Started();
        Place(s, 7, 0, 3);
        Run(0.02f);
        var start = s.rail.position;
        Assert.True(s.rail.grab && s.body.isKinematic);
        Assert.False(s.walk.bools["free"]);
        // The rail position is the distance from rail A (10, 0, 0) to the player, sqrt(18) = 4.24,
        // over the rail length of 6, so about 0.71. The player is snapped to that fraction along
        // the rail, (10, 0, 4.24).
        Assert.Equal(Vector3.Distance(new Vector3(10, 0, 0), new Vector3(7, 0, 3)) / 6, start, 3);
        Near(new Vector3(10, 0, 6 * start), s.player.transform.position);
        Near(Vector3.right, s.player.transform.forward);
        Run(1, A);
        // A second of A adds 0.1 to the rail position, with Direction -3; a second of D takes it
        // back, with Direction 3.
        Assert.Equal(start + 0.1f, s.rail.position, 3);
        Near(new Vector3(10, 0, 6 * s.rail.position), s.player.transform.position);
        Assert.Equal(-3, s.walk.floats["Direction"]);
        Assert.Equal("Walk", s.walk.state);
        Run(1, D);
        Assert.Equal(start, s.rail.position, 3);
        Assert.Equal(3, s.walk.floats["Direction"]);
        Run(0.02f);
        Assert.Equal(0, s.walk.floats["Direction"]);
        s.rail.position = 0.99f;
        Run(1, A);
        Assert.Equal(1, s.rail.position);
        s.rail.position = 0.01f;
        Run(1, D);
        Assert.Equal(0, s.rail.position);
        Run(0.02f, Return);
        Assert.False(s.rail.grab || s.body.isKinematic);
        Assert.True(s.walk.bools["free"]);
        Assert.Equal(1, s.walk.floats["Direction"]);
    }

    [Fact]
    public void CameraTracksOutsideAndKeepsItsDistance()
    {
        var s = Started();
        Place(s, 5, 0, 15);
        Run(1);
        Assert.Equal(new[] { "outside" }, s.track.listener.played);
        Assert.Equal(0.7f, s.track.listener.volume);
        Near(new Vector3(5, 0, 30), s.track.trackAround.position);
        Assert.True(Vector3.Distance(new Vector3(5, 0, 0), s.camera.transform.position) < 0.1f);
        Near(Vector3.forward, s.camera.transform.forward);
        Place(s, 0, 0, 29);
        Run(2);
        // With the player at z = 29, the camera ends 3 units behind it after two seconds.
        Near(new Vector3(0, 0, 26), s.camera.transform.position);
    }

    [Fact]
    public void FlyingLeavesWayPointsOverFourUnitsApart()
    {
        var s = Started();
        var way = s.player.GetComponent<Player>().way;
        Assert.Single(way);
        Run(3, I);
        Assert.True(way.Count >= 3);
        // Skip(1).Zip(way) pairs each way point with the one before it.
        Assert.All(way.Skip(1).Zip(way), p => Assert.True(Vector3.Distance(p.First, p.Second) > 4));
    }

    [Fact]
    public void TetherJoinsTenLinksAndFollowsThePlayer()
    {
        var s = Started();
        var links = s.line.objects;
        Assert.Equal(11, links.Count);
        Assert.Same(s.player, links[10]);
        Assert.Same(s.station, links[0].GetComponent<ConfigurableJoint>().connectedBody);
        for (int a = 1; a < 11; a++)
        {
            Assert.Same(links[a - 1].GetComponent<Rigidbody>(), links[a].GetComponent<ConfigurableJoint>().connectedBody);
        }
        Run(1, I);
        Assert.Equal(links.Select(l => l.transform.position), s.line.line.positions);
    }
}
