/*
 * Runs the Components example scene and checks each component from the player's log. Look commands
 * print an object's transform and then its components' fields, and tap and drag commands act on
 * named objects. The Swipe test works at a lower level: it sets Input flags, steps World.Frame by
 * hand and reads private fields by reflection.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

// The scene components, in the example scene stubs/Scenes/Components.txt.
public class ComponentTests
{
    [Fact]
    public void ShakeScreenLoopsBetweenRestAndShakeThenStops()
    {
        // Each look prints three lines here, so ^6 to ^4 are the first look and ^3 to ^1 the
        // second. At 0.1 s the y is 403.75, off the rest value of 410 and in a looping tween.
        // After 1.5 s more it is back at 410, and the component on the second line is disabled.
        var output = Play.Run("Components", "call ShakeScreen.ShakeStart 1 0.25", "wait 0.1", "look Shaker", "wait 1.5", "look Shaker");
        Assert.Equal("Shaker: position (100, 403.75, 0) rotation (0, 0, 0) scale (1, 1, 1)", output[^6]);
        Assert.Contains("style=Loop", output[^5]);
        Assert.Equal("Shaker: position (100, 410, 0) rotation (0, 0, 0) scale (1, 1, 1)", output[^3]);
        Assert.EndsWith("enabled=False", output[^2]);
    }

    [Fact]
    public void SpriteDrugScrollsTheTextureWhenDraggedDownAndWraps()
    {
        // 100 pixels down gives offset 0.07. At that rate the 1600-pixel total would reach 1.12,
        // and the read-back is 0.12, so the offset wraps around 1.
        var output = Play.Run("Components", "drag Scroller 0 -100", "look Scroller", "drag Scroller 0 -1500", "look Scroller");
        Assert.Contains("sharedMaterial=_MainTex offset (0, 0.07)", output.After("Scroller:")[2]);
        Assert.Contains("sharedMaterial=_MainTex offset (0, 0.12)", output[^2]);
    }

    [Fact]
    public void SwipeKeepsThePressAndLeavePointsOfTheCameraUntilRelease()
    {
        Play.Run("Components");
        var swipe = UnityEngine.Object.FindObjectOfType<Swipe>();
        // start_pos and end_pos are private, so they are read by reflection.
        Vector3 Point(string name) => (Vector3)typeof(Swipe).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic)!.GetValue(swipe)!;
        // The z of 10 is dropped: the stored points come back with z 0.
        Input.mousePosition = new Vector3(300, 400, 10);
        // The first frame sees both the press and the hold.
        Input.down = Input.held = true;
        World.Frame();
        Assert.Equal(new Vector3(300, 400, 0), Point("start_pos"));
        Input.mousePosition = new Vector3(340, 400, 10);
        World.Frame();
        Assert.Equal(new Vector3(340, 400, 0), Point("end_pos"));
        Input.held = false;
        // The release frame resets both stored points to zero.
        Input.up = true;
        World.Frame();
        Assert.Equal(new[] { Vector3.zero, Vector3.zero }, new[] { Point("start_pos"), Point("end_pos") });
    }

    [Fact]
    public void ToggleRotationStepsThroughItsAnglesAndBack()
    {
        // The first tap turns the object to 90 degrees on y, and the third brings it back to 0.
        var output = Play.Run("Components", "tap Toggle", "look Toggle", "tap Toggle", "tap Toggle", "look Toggle");
        Assert.Contains("rotation (0, 90, 0)", output.After("Toggle:")[0]);
        Assert.Contains("rotation (0, 0, 0)", output.Last(l => l.StartsWith("Toggle:")));
    }

    [Fact]
    public void ToggleRotationAnimeTweensWithItsColliderOffAndGoesBackFromTheLiveAngle()
    {
        // A second tap right away prints "tap: nothing" because the collider is off during the
        // tween. The look at 0.25 s shows z 56.25 with the collider disabled.
        var output = Play.Run("Components", "tap Turner", "tap Turner", "wait 0.25", "look Turner", "wait 0.3", "tap Turner", "wait 0.6", "tap Turner", "wait 0.25", "look Turner", "wait 0.3", "look Turner");
        Assert.Equal("tap: nothing", output.After("tap: Turner")[3]);
        var turning = output.After("Turner:");
        Assert.Equal(new[] { "Turner: position (200, 500, 0) rotation (0, 0, 56.25) scale (1, 1, 1)", "  Collider: size=(10, 10, 0), enabled=False" }, turning.Take(2));
        // The last tap starts its return tween from the live angle of 180.
        Assert.Contains("from=(0, 0, 180), to=(0, 0, 0)", output[^3]);
        // The final look shows the rest angle and the collider enabled again.
        Assert.Equal(new[] { "Turner: position (200, 500, 0) rotation (0, 0, 0) scale (1, 1, 1)", "  Collider: size=(10, 10, 0), enabled=True" }, output.TakeLast(5).Take(2));
    }

    [Fact]
    public void TouchEffectMovesToTheTapAndReplaysItsParticles()
    {
        // A tap elsewhere moves the effect to the tap point and clears its particles before
        // playing them again.
        var output = Play.Run("Components", "tap Toggle");
        Assert.Equal(new[] { "particles cleared: Effect", "particles played: Effect at (100, 500, 0)" }, output.TakeLast(2));
    }
}
