// Plays the Unity editor's part: builds one scene as the inspector would, then runs frames with keys held
// and sends the collisions that the physics engine would send, printing one line after each step.
using System;
using UnityEngine;

// Each frame lasts 0.1 s, so Step(15) covers 1.5 s, the same value its printed line shows.
const float frame = 0.1f;

var player = new GameObject("Player") { tag = "Player" };
player.transform.position = new Vector3(0, 1, 0);
var movement = player.AddComponent<LeapLordMovement>();
// Fields an inspector would fill are set by hand. The Rigidbody2D also makes Engine.Frame move the
// player by its velocity each frame.
movement.Rb2d = player.AddComponent<Rigidbody2D>();

var cameraMove = new GameObject("Main Camera").AddComponent<CameraMove>();
// The camera script is given its own object as the one to move.
cameraMove.camera = cameraMove.gameObject;
cameraMove.player = player;

var horizontal = Platform<HorizontalPlatform>(0, 0);
(horizontal.speed, horizontal.xMin, horizontal.xMax) = (2, -2, 2);
var vertical = Platform<VerticalPlatform>(6, 0);
(vertical.speed, vertical.yMin, vertical.yMax) = (2, -3, 3);
var velocity = Platform<VelocityPlatform>(-6, 0);
// The velocity platform needs a body of its own so that Engine.Frame moves it by the velocity its
// script sets.
velocity.rb2d = velocity.gameObject.AddComponent<Rigidbody2D>();
(velocity.speed, velocity.xMin, velocity.xMax) = (2, -9, -4);

// Engine.Frame calls Start on scripts that have not started yet, so this frame runs every Start
// before any collision is sent.
Step(1);
Collide("OnCollisionEnter2D", horizontal.gameObject);
Step(15, "d");
Step(30, "a");
Step(20, "w");
Step(30, "s");
Step(20, "space");
// This frame holds no key, so GetKeyUp(Space) sees space held in the frame before and not now.
Step(1);
Collide("OnCollisionExit2D", horizontal.gameObject);
Step(10, "d");

static T Platform<T>(float x, float y) where T : Component, new()
{
    var platform = new GameObject(typeof(T).Name);
    platform.transform.position = new Vector3(x, y, 0);
    // Every platform gets a SpriteRenderer beside its script; the tests expect platforms whose
    // isVisible is false to stay still.
    platform.AddComponent<SpriteRenderer>();
    return platform.AddComponent<T>();
}

void Collide(string message, GameObject platform)
{
    player.SendMessage(message, new Collision2D(platform));
    // Both objects hear of the contact, the player first.
    platform.SendMessage(message, new Collision2D(player));
}

void Step(int frames, params string[] keys)
{
    for (int i = 0; i < frames; i++) Engine.Frame(frame, keys);
    // The key label is left-aligned in six characters. The time is frames times 0.1 s with one
    // decimal, so Step(20, "w") prints "w" and then " 2.0s".
    Console.WriteLine($"{(keys.Length == 0 ? "no key" : string.Join("+", keys)),-6} {frames * frame,3:0.0}s" +
        $" | player {At(player)} camera {At(cameraMove.gameObject)} horizontal {At(horizontal.gameObject)}" +
        $" vertical {At(vertical.gameObject)} velocity {At(velocity.gameObject)}" +
        $" | player velocity ({movement.Rb2d.velocity.x:0.00}, {movement.Rb2d.velocity.y:0.00})");
}

static string At(GameObject o) => $"({o.transform.position.x:0.00}, {o.transform.position.y:0.00})";
