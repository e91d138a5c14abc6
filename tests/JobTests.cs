/*
 * Checks each job of the lock program end to end by giving the host command lines and then reading
 * the scene, the log and the static fields of the lock's scripts. Screen coordinates in drag
 * commands map to world ones through the stub camera, at ten pixels a unit with the origin at
 * (400, 300).
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each job of the program, played through the host's commands.</summary>
public class JobTests : LockTest
{
    [Fact]
    public void Start_makes_a_lock_of_two_to_four_pins_and_hides_the_rest()
    {
        int n = lockBody.pinsInLock;
        Assert.InRange(n, 2, 4);
        Assert.Contains("pins: " + n, Log);
        Assert.Contains("Random binding is: ", Log);
        Assert.Equal(Enumerable.Range(1, n).Select(i => "driverPin" + i), shearLine.pins.OrderBy(p => p));
        // The bool cast is the stub Object's null test, so this checks that keyPin i is found
        // exactly when i is within the lock's pin count.
        for (int i = 1; i <= 6; i++) Assert.Equal(i <= n, (bool)Find("keyPin" + i));
        Assert.Equal(lockBody.pinLengths[n - 1], Find("keyPin" + n).transform.localScale.z);
        Assert.InRange(shearLine.lowerTension, 10, 35);
        Assert.InRange(shearLine.upperTension, 50, 69);
    }

    [Fact]
    public void Difficulty_outlives_the_reload_and_shapes_the_next_new_lock()
    {
        // The value is set before the reload, and afterwards the scene's Dropdown is a new object.
        // Seeing 2 on it checks that the choice outlives the load.
        Do("dropdown difficulty 2", "click resetButton");
        Assert.Equal(2, Find("difficulty").GetComponent<Dropdown>().value);
        OpenLock();
        Do("click newButton");
        Assert.InRange(lockBody.pinsInLock, 4, 5);
        Assert.DoesNotContain("spoolPin", lockBody.driverPins);
    }

    [Fact]
    public void Tension_tool_dragged_in_makes_the_slider_usable_and_keeps_within_its_limits()
    {
        // Before the tool is in, the slider is not interactable, so Host refuses the command and
        // the tension stays 0.
        Do("slider tensionSlider 40");
        Assert.Contains("tensionSlider is not interactable", Log);
        Assert.Equal(0, tensionSlider.currentTension);
        InsertTool();
        Assert.Equal(7, At("tensiontool").x);
        Assert.True(Find("tensionSlider").GetComponent<Slider>().interactable);
        // Screen x 500 and 520 map to world x 10 and 12. The tool is expected at 10, so it stops
        // there, and screen x 450 brings it back to 5.
        Do("drag 500 450", "drag 520 450");
        Assert.Equal(10, At("tensiontool").x);
        Do("drag 450 450");
        Assert.Equal(5, At("tensiontool").x);
    }

    [Fact]
    public void Slider_applies_heavy_eases_and_releases_tension()
    {
        InsertTool();
        Do("slider tensionSlider 40");
        Assert.Equal("40", Find("tensionInput").GetComponent<InputField>().text);
        Assert.Contains("Adding Tension. Rotated: 200", Log);
        Assert.NotEqual(12, At("cutawayCore").y);
        // trigger sends OnTriggerEnter to shearLine and to the first pin of the binding order,
        // each with the other's collider.
        Do("press hookpick", "trigger shearLine " + shearLine.pins[0], "slider tensionSlider 80");
        Assert.Contains("Adding Heavy Tension after normal. Rotated: 475", Log);
        Assert.True(Find("keyPin1").GetComponent<Rigidbody>().isKinematic);
        Do("slider tensionSlider 40");
        Assert.Equal(275, cutawayCore.rotationAmount);
        Assert.False(Find("keyPin1").GetComponent<Rigidbody>().isKinematic);
        Do("slider tensionSlider 5");
        Assert.Contains("Removed all Tension. Rotated: -275", Log);
        Assert.Contains("RandomBinding = false", Log);
        Assert.False(tensionSlider.wasTension);
        Assert.Equal(0, tensionSlider.currentTension);
        Assert.Equal(0, cutawayCore.rotationAmount);
    }

    [Fact]
    public void Pulling_the_tool_out_under_tension_resets_the_same_lock()
    {
        InsertTool();
        Do("slider tensionSlider 40");
        var binding = shearLine.pins.ToList();
        // Screen x 400 is world x 0, which pulls the tool out while the tension is on.
        Do("drag 400 450");
        Assert.Contains("RandomBinding = false", Log);
        Assert.Equal(binding, shearLine.pins);
        Assert.False(tensionSlider.wasTension);
        Assert.Equal(0, cutawayCore.rotationAmount);
        Assert.Equal(0, At("tensiontool").x);
    }

    [Fact]
    public void Pick_follows_the_drag_within_its_limits_and_jumps_back()
    {
        // hookpick starts at (-10, 5, 0), so press puts the mouse at (300, 350). A drag to (310,
        // 360) is world (-9, 6).
        Do("press hookpick", "drag 310 360");
        Assert.Equal(1, pickMovement.pickMoved);
        Assert.Equal((-9f, 6f, 0f), (At("hookpick").x, At("hookpick").y, At("hookpick").z));
        Assert.Equal(-4, Find("hookpick").GetComponent<Rigidbody>().centerOfMass.x);
        // Screen y 500 and 520 are world y 20 and 22, and the pick is expected at 20, its upper
        // limit.
        Do("drag 300 500", "drag 300 520");
        Assert.Equal(20, At("hookpick").y);
        Do("release");
        Assert.Equal((-10f, 5f), (At("hookpick").x, At("hookpick").y));
    }

    [Fact]
    public void Ghost_pick_follows_the_drag_along_x_only_and_jumps_back()
    {
        // Screen (350, 400) is world (-5, 10). Only x is expected to follow, so y and z stay 5 and
        // 2.
        Do("press ghostPick", "drag 350 400");
        Assert.Equal((-5f, 5f, 2f), (At("ghostPick").x, At("ghostPick").y, At("ghostPick").z));
        Do("release");
        Assert.Equal(-10, At("ghostPick").x);
    }

    [Fact]
    public void Next_binding_pin_at_the_shear_line_stays_set_and_turns_the_core()
    {
        InsertTool();
        Do("slider tensionSlider 40", "press hookpick");
        string next = shearLine.pins[0], after = shearLine.pins[1];
        // The second pin of the binding order reaching the shear line first is expected to set
        // nothing.
        Do("trigger shearLine " + after);
        Assert.DoesNotContain("A pin was set", Log);
        Do("trigger shearLine " + next);
        Assert.Contains("A pin was set", Log);
        Assert.DoesNotContain(next, shearLine.pins);
        Assert.True(Find(next).GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(275, cutawayCore.rotationAmount);
    }

    [Fact]
    public void Setting_the_last_pin_opens_the_lock()
    {
        OpenLock();
        Assert.Contains("There are 0 pins left", Log);
        Assert.True(Find("newButton").GetComponent<Button>().interactable);
        Assert.True(Find("keyPin1").GetComponent<Rigidbody>().isKinematic);
        Assert.NotEqual(0, At("keyPin1").z);
        Do("slider tensionSlider 45");
        Assert.DoesNotContain("Exception", Log);
    }

    [Fact]
    public void New_lock_after_opening_makes_a_new_lock_and_binding()
    {
        OpenLock();
        var lengths = lockBody.pinLengths;
        Do("click newButton");
        Assert.NotSame(lengths, lockBody.pinLengths);
        Assert.Equal(2, Count(Log, "Random binding is: "));
        Assert.Equal(lockBody.pinsInLock, shearLine.pins.Count);
        Assert.False(Find("newButton").GetComponent<Button>().interactable);
    }

    [Fact]
    public void Restart_keeps_the_lock_and_binding_and_clears_tension()
    {
        InsertTool();
        Do("slider tensionSlider 40", "press hookpick");
        var lengths = lockBody.pinLengths;
        Do("click restartButton", "trigger overset keyPin1");
        Assert.Equal(0, overset.hasOverset);
        Assert.Contains("RandomBinding = false", Log);
        Assert.Same(lengths, lockBody.pinLengths);
        Assert.Equal(shearLine.originalPins, shearLine.pins);
        Assert.Equal(0, cutawayCore.rotationAmount);
        Assert.False(cutawayCore.tensionApplied);
        Assert.False(tensionSlider.wasTension);
    }

    [Fact]
    public void Reset_button_reloads_the_scene()
    {
        var body = Find("lockBody");
        Do("click resetButton");
        Assert.NotSame(body, Find("lockBody"));
        Assert.Equal(2, Count(Log, "pincount: "));
    }

    [Fact]
    public void Quit_button_ends_the_run()
    {
        // Run tests Quit before reading each line, so once the quit click ends the run, the show
        // line is never read.
        host.Run(new StringReader("click quitButton\nshow keyPin1\n"));
        Assert.True(host.Quit);
        Assert.DoesNotContain("keyPin1:", Log);
    }

    [Fact]
    public void Overset_key_pin_turns_red_and_blocks_setting_until_it_leaves()
    {
        Do("trigger overset keyPin1");
        Assert.Equal(0, overset.hasOverset);
        InsertTool();
        Do("slider tensionSlider 40", "press hookpick", "trigger overset keyPin1");
        Assert.Equal(Color.red, Find("keyPin1").GetComponent<Renderer>().material.color);
        Do("trigger shearLine " + shearLine.pins[0]);
        Assert.DoesNotContain("A pin was set", Log);
        Do("untrigger overset keyPin1");
        Assert.Equal(Color.white, Find("keyPin1").GetComponent<Renderer>().material.color);
        Do("trigger shearLine " + shearLine.pins[0]);
        Assert.Contains("A pin was set", Log);
    }

    [Fact]
    public void Serrated_pin_is_caught_counted_down_and_let_fall()
    {
        Lock("serratedPin1", "driverPin2");
        Do("move serratedPin1 2 16.5 0", "collide keyPin1 serratedPin1");
        Assert.Equal(2, cutawayCore.serrations);
        InsertTool();
        Do("slider tensionSlider 40", "slider tensionSlider 45");
        // After 40 then 45 the rotation is expected at 75. The catch trigger below takes one
        // serration and raises the rotation to 150.
        Assert.Equal((2, 75), (cutawayCore.serrations, cutawayCore.rotationAmount));
        Do("trigger serratedPinCatch serratedPin1");
        Assert.Equal(1, cutawayCore.serrations);
        Assert.Equal(150, cutawayCore.rotationAmount);
        Assert.False(Find("serratedPin1").GetComponent<Rigidbody>().useGravity);
        Do("collide serratedPin1 keyPin1");
        Assert.True(Find("serratedPin1").GetComponent<Rigidbody>().useGravity);
    }

    [Fact]
    public void Pins_are_kept_in_bounds_and_a_pin_past_the_cap_resets_the_lock()
    {
        // Key pin 1 is moved to y 1, below its start at 3, and after the pick touches it, it is
        // expected back at 3.
        Do("move keyPin1 2 1 0", "collide keyPin1 hookpick");
        Assert.Equal(3, At("keyPin1").y);
        // move runs a frame and frame runs one more. Driver pin 1, put at y 10 from its start at
        // 6, is expected at 6.5 after them, with no reset.
        Do("move driverPin1 2 10 0", "frame");
        Assert.Equal(6.5f, At("driverPin1").y);
        Assert.DoesNotContain("RandomBinding = false", Log);
        // y 31 is above the bible cap at y 30. In the frame after the move, the lock is expected
        // to reset and the pin to be back at y 6.
        Do("move driverPin1 2 31 0");
        Assert.Contains("RandomBinding = false", Log);
        Assert.Equal(6, At("driverPin1").y);
    }

    [Fact]
    public void Bible_cap_collider_switched_off_comes_back_on_a_body_bottom_collision()
    {
        var cap = Find("bibleCap").GetComponent<Collider>();
        // Called directly rather than by a command, so no frame runs between it and the check.
        bibleCap.DisableCollision();
        Assert.False(cap.enabled);
        // collide sends OnCollisionEnter to both bodyBottom and keyPin1, each with the other
        // object in its Collision.
        Do("collide bodyBottom keyPin1");
        Assert.True(cap.enabled);
    }
}
