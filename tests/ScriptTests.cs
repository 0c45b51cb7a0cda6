/*
 * Drives the scripts under test through the stub engine. Each test builds objects, runs frames
 * with Hold, sends collisions by hand with Collide, then checks positions and velocities. Every
 * frame lasts 0.25 s, so a speed of 2 moves 0.5 per frame. A script's Start runs in the first
 * frame after it is added, so the Jumper and CameraAfterAFrame helpers run a frame before they act
 * or return.
 */
using UnityEngine;
using Xunit;

// The stand-in's scene and keys are static: every test is in this one class, so they run one after another.
public class ScriptTests
{
    static void Hold(int frames, params string[] keys)
    {
        for (int i = 0; i < frames; i++) Engine.Frame(0.25f, keys);
    }

    // As the physics engine does, both objects hear of the collision.
    static void Collide(string message, GameObject a, GameObject b)
    {
        a.SendMessage(message, new Collision2D(b));
        b.SendMessage(message, new Collision2D(a));
    }

    /// <summary>
    /// Axis 0 reads x; any other value reads y.
    /// </summary>
    static float Along(GameObject o, int axis) => axis == 0 ? o.transform.position.x : o.transform.position.y;

    static T Platform<T>() where T : Component, new()
    {
        var platform = new GameObject(typeof(T).Name);
        // The renderer lets a test hide a platform through isVisible.
        platform.AddComponent<SpriteRenderer>();
        return platform.AddComponent<T>();
    }

    // Horizontal, vertical and velocity platforms at the origin, speed 2, within [-1, 1].
    static GameObject[] Platforms()
    {
        var horizontal = Platform<HorizontalPlatform>();
        (horizontal.speed, horizontal.xMin, horizontal.xMax) = (2, -1, 1);
        var vertical = Platform<VerticalPlatform>();
        (vertical.speed, vertical.yMin, vertical.yMax) = (2, -1, 1);
        var velocity = Platform<VelocityPlatform>();
        velocity.rb2d = velocity.gameObject.AddComponent<Rigidbody2D>();
        (velocity.speed, velocity.xMin, velocity.xMax) = (2, -1, 1);
        return new[] { horizontal.gameObject, vertical.gameObject, velocity.gameObject };
    }

    static Rigidbody2D Jumper(GameObject ground)
    {
        var movement = new GameObject("Player").AddComponent<LeapLordMovement>();
        movement.Rb2d = movement.gameObject.AddComponent<Rigidbody2D>();
        // LeapLordMovement's Start runs in this frame, before the ground collision is sent.
        Hold(1);
        Collide("OnCollisionEnter2D", movement.gameObject, ground);
        return movement.Rb2d;
    }

    static Transform CameraAfterAFrame(float playerX, float playerY)
    {
        var camera = new GameObject("Main Camera").AddComponent<CameraMove>();
        (camera.camera, camera.player) = (camera.gameObject, new GameObject("Player"));
        camera.player.transform.position = new Vector3(playerX, playerY, 0);
        Hold(1);
        return camera.transform;
    }

    [Fact]
    public void ReleasingSpaceOnAPlatformJumpsWithSevenTimesTheTimeHeld()
    {
        var body = Jumper(new GameObject("Ground"));
        Hold(4, "space");
        Hold(1);
        // Four frames of space give 1 s held, and the release frame sets 7 × 1 = 7. The stub has
        // no gravity, so the value stays readable.
        Assert.Equal(7f, body.velocity.y);
    }

    [Fact]
    public void JumpNeedsACollisionSinceTheLastJumpAndChargesAtMostOneAndAHalfSeconds()
    {
        var ground = new GameObject("Ground");
        var body = Jumper(ground);
        Hold(2, "space");
        Hold(1);
        Hold(4, "space");
        Hold(1);
        // The first charge is 2 × 0.25 = 0.5 s, giving 3.5. The second charge of 1 s comes with no
        // new collision, so the velocity is still 3.5.
        Assert.Equal(3.5f, body.velocity.y);
        Collide("OnCollisionEnter2D", body.gameObject, ground);
        Hold(10, "space");
        Hold(1);
        // 10 frames are 2.5 s, but the cap of 1.5 s gives 7 × 1.5 = 10.5.
        Assert.Equal(10.5f, body.velocity.y);
    }

    [Fact]
    public void CameraStepsAScreenWhenThePlayerLeavesItRightAndUpOrLeftAndDown()
    {
        // A player at (13, 8) moves the camera to (25, 14); at (-13, -8) it moves the camera to
        // (-25, -14).
        Assert.Equal(new Vector3(25, 14, 0), CameraAfterAFrame(13, 8).position);
        Assert.Equal(new Vector3(-25, -14, 0), CameraAfterAFrame(-13, -8).position);
    }

    [Theory]
    [InlineData(0, "d", "a")]
    [InlineData(1, "w", "s")]
    public void PlatformMovesWithinItsBoundsAndCarriesThePlayer(int axis, string forward, string back)
    {
        var platform = Platforms()[axis];
        var player = new GameObject("Player") { tag = "Player" };
        Hold(1, forward);
        Assert.Equal(0.5f, Along(platform, axis));
        Collide("OnCollisionEnter2D", player, platform);
        Hold(2, forward);
        // Two more frames would reach 1.5, but the bound stops the platform at 1. The player moves
        // only the 0.5 the platform actually moved.
        Assert.Equal((1f, 0.5f), (Along(platform, axis), Along(player, axis)));
        Hold(5, back);
        // The platform moves 2, from 1 to the bound -1, and carries the player the same 2, from
        // 0.5 to -1.5.
        Assert.Equal((-1f, -1.5f), (Along(platform, axis), Along(player, axis)));
        Collide("OnCollisionExit2D", player, platform);
        Hold(1, forward);
        // After the exit the platform moves on to -0.5 while the player stays put.
        Assert.Equal((-0.5f, -1.5f), (Along(platform, axis), Along(player, axis)));
    }

    [Fact]
    public void VelocityPlatformSetsItsVelocityWithinItsBoundsAndCarriesThePlayer()
    {
        var platform = Platforms()[2];
        var body = platform.GetComponent<Rigidbody2D>();
        var player = new GameObject("Player") { tag = "Player" };
        Collide("OnCollisionEnter2D", player, platform);
        Hold(1, "d");
        // Bodies move before Update, so the velocity set in this frame moves the platform only
        // from the next frame on.
        Assert.Equal(new Vector2(2, 0), body.velocity);
        Hold(4, "d");
        // Four frames at 0.5 would reach 2, but the test expects platform and player held at the
        // bound 1.
        Assert.Equal((1f, 1f), (Along(platform, 0), Along(player, 0)));
        Hold(1);
        Assert.Equal(0f, body.velocity.x);
        Hold(6, "a");
        Assert.Equal((-2f, -1f, -1f), (body.velocity.x, Along(platform, 0), Along(player, 0)));
        Collide("OnCollisionExit2D", player, platform);
        Hold(2, "d");
        Assert.Equal(-1f, Along(player, 0));
        platform.GetComponent<SpriteRenderer>().isVisible = false;
        Hold(3, "d");
        Assert.Equal((0f, 0f), (body.velocity.x, Along(platform, 0)));
    }

    [Fact]
    public void InvisiblePlatformsDoNotMoveAndPlatformsDoNotCarryWhatIsNotThePlayer()
    {
        var hidden = Platforms();
        foreach (var platform in hidden) platform.GetComponent<SpriteRenderer>().isVisible = false;
        var box = new GameObject("Box");
        foreach (var platform in Platforms()) Collide("OnCollisionEnter2D", box, platform);
        Hold(2, "d");
        Hold(2, "w");
        // Hidden platforms stay at the origin, and the untagged box is carried by none of the
        // visible ones.
        foreach (var o in new[] { box, hidden[0], hidden[1], hidden[2] }) Assert.Equal(Vector3.zero, o.transform.position);
    }
}
