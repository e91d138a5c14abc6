/*
 * Checks the lock scripts' rules one test at a time by driving the running scene through the base
 * class's host commands, then reading the scripts' static fields, object positions, collider
 * centres and the captured log. Each test starts from a freshly reset program, so totals such as a
 * rotation of 275 are reached within that test alone. Tests that need a known pin order build one
 * with Lock; the others use whatever lock the scene loaded.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on, grouped by the part that holds them.</summary>
public class RuleTests : LockTest
{
    [Theory]
    [InlineData(0, 2, 4)]
    [InlineData(1, 4, 5)]
    [InlineData(2, 4, 5)]
    public void GenPinCount_gives_each_difficulty_its_range(int difficulty, int fewest, int most)
    {
        var body = Find("lockBody").GetComponent<lockBody>();
        body.m_Dropdown.value = difficulty;
        // Draws 200 pin counts, so the sorted distinct set must equal the whole range: for
        // difficulty 0 exactly 2, 3 and 4 must appear, and no count outside that range.
        var counts = Enumerable.Range(0, 200).Select(_ => body.GenPinCount()).Distinct().OrderBy(n => n);
        Assert.Equal(Enumerable.Range(fewest, most - fewest + 1), counts);
    }

    [Theory]
    [InlineData(1, "spoolPin", "serratedPin")]
    [InlineData(2, "serratedPin", "spoolPin")]
    public void Difficulty_holds_only_its_own_special_pin_and_never_last(int difficulty, string own, string other)
    {
        Do("dropdown difficulty " + difficulty);
        bool seen = false;
        // Builds up to 40 new locks. None may hold the other difficulty's special pin or end with
        // its own, and the loop stops at the first lock that holds its own, which the final
        // assertion requires.
        for (int i = 0; i < 40 && !seen; i++)
        {
            Find("lockBody").GetComponent<lockBody>().NewLock();
            Do("frame");
            Assert.DoesNotContain(other, lockBody.driverPins);
            Assert.NotEqual(own, lockBody.driverPins.Last());
            seen = lockBody.driverPins.Contains(own);
        }
        Assert.True(seen);
    }

    [Fact]
    public void Tension_below_the_window_does_nothing_until_tension_was_applied_and_heavy_from_rest_eases_to_normal()
    {
        InsertTool();
        // Tension of 5 after the tool is in must log neither line. Then 80 from rest logs a
        // rotation of 400, and easing to 40 logs -200, leaving rotationAmount at 200.
        Do("slider tensionSlider 5");
        Assert.DoesNotContain("Removed all Tension", Log);
        Assert.DoesNotContain("RandomBinding = false", Log);
        Do("slider tensionSlider 80");
        Assert.Contains("Adding Heavy Tension before any other tension. Rotated: 400", Log);
        Do("slider tensionSlider 40");
        Assert.Contains("Removing Heavy Tension. Rotated: -200", Log);
        Assert.Equal(200, cutawayCore.rotationAmount);
    }

    [Fact]
    public void Pin_at_the_shear_line_sets_nothing_before_the_pick_moved_or_above_the_window()
    {
        InsertTool();
        // The first trigger comes before the hook pick is pressed and the second at tension 80, so
        // neither logs a set pin and no pin leaves the list.
        Do("slider tensionSlider 40", "trigger shearLine " + shearLine.pins[0]);
        Do("slider tensionSlider 80", "press hookpick", "trigger shearLine " + shearLine.pins[0]);
        Assert.DoesNotContain("A pin was set", Log);
        Assert.Equal(lockBody.pinsInLock, shearLine.pins.Count);
    }

    [Fact]
    public void Spool_next_false_sets_once_and_is_left_backing_off_100()
    {
        Lock("spoolPin1", "driverPin2");
        InsertTool();
        // Raising tension from 40 to 45 must log the spool's false set at 300 exactly once.
        // Overcoming it logs 200, and the rotation ends at 275.
        Do("slider tensionSlider 40", "slider tensionSlider 45");
        Assert.Contains("Next binding pin is the spool.", Log);
        Assert.Equal(1, Count(Log, "False Set on spoolPin1. Rotated: 300"));
        Assert.True(cutawayCore.falseSet);
        Do("press hookpick", "trigger shearLine spoolPin1");
        Assert.Contains("Overcome False Set. Rotated: 200", Log);
        Assert.False(cutawayCore.falseSet);
        Assert.Equal(275, cutawayCore.rotationAmount);
    }

    [Fact]
    public void Spool_readied_by_a_set_pin_is_left_backing_off_300()
    {
        Lock("driverPin1", "spoolPin2");
        InsertTool();
        // Setting driverPin1 makes the spool the next pin, which logs its false set at 575.
        // Overcoming it logs 275, and the rotation ends at 350.
        Do("slider tensionSlider 40", "press hookpick", "trigger shearLine driverPin1");
        Assert.Contains("False Set on spoolPin2. Rotated: 575", Log);
        Do("trigger shearLine spoolPin2");
        Assert.Contains("Overcome False Set. Rotated: 275", Log);
        Assert.Equal(350, cutawayCore.rotationAmount);
    }

    [Theory]
    [InlineData(15f, 3, 15.8f, 24f)]
    [InlineData(17.5f, 1, 18.22f, 12f)]
    [InlineData(19f, 0, 24f, 0f)]
    public void Serrated_pin_height_sets_its_serrations_limit_and_catch(float height, int serrations, float maxY, float centre)
    {
        Lock("serratedPin1", "driverPin2");
        // The pin's height is placed before the key pin touches it. At 15 this gives three
        // serrations, a limit of 15.8 and a collider centre of 24, while at 19 it gives none. The
        // rotation is 75 in every case.
        Do($"move serratedPin1 2 {height} 0", "collide keyPin1 serratedPin1");
        Assert.Equal(serrations, cutawayCore.serrations);
        Assert.Equal(maxY, serratedPin.maxY);
        Assert.Equal(centre, Find("serratedPin1").GetComponent<BoxCollider>().center.y);
        Assert.Equal(75, cutawayCore.rotationAmount);
    }

    [Fact]
    public void Serrated_pin_steps_down_one_serration_a_catch_until_none_are_left()
    {
        Lock("serratedPin1", "driverPin2");
        // Starting from three serrations, each catch removes one and moves the limit and centre.
        // Two more catches after reaching one leave 0, not a negative count.
        Do("move serratedPin1 2 15 0", "collide keyPin1 serratedPin1", "trigger serratedPinCatch serratedPin1");
        Assert.Equal((2, 17f, 18f), (cutawayCore.serrations, serratedPin.maxY, Find("serratedPin1").GetComponent<BoxCollider>().center.y));
        Do("trigger serratedPinCatch serratedPin1");
        Assert.Equal((1, 18.22f, 12f), (cutawayCore.serrations, serratedPin.maxY, Find("serratedPin1").GetComponent<BoxCollider>().center.y));
        Do("trigger serratedPinCatch serratedPin1", "trigger serratedPinCatch serratedPin1");
        Assert.Equal(0, cutawayCore.serrations);
        Assert.Equal(300, cutawayCore.rotationAmount);
    }

    [Fact]
    public void Serrated_pin_touched_before_its_turn_is_readied_once_when_the_pin_before_it_sets()
    {
        Lock("driverPin1", "serratedPin2");
        // A touch before driverPin1 sets leaves hasSet false. After one catch and a restart,
        // setting driverPin1 again gives 1 serration, not 2.
        Do("move serratedPin2 4 16.5 0", "collide keyPin2 serratedPin2");
        Assert.False(serratedPin.hasSet);
        InsertTool();
        Do("slider tensionSlider 40", "press hookpick", "trigger shearLine driverPin1");
        Assert.True(serratedPin.hasSet);
        Assert.Equal(2, cutawayCore.serrations);
        Do("trigger serratedPinCatch serratedPin2", "click restartButton");
        InsertTool();
        Do("slider tensionSlider 40", "press hookpick", "trigger shearLine driverPin1");
        Assert.Equal(1, cutawayCore.serrations);
    }

    [Fact]
    public void Serrated_pin_above_its_limit_is_put_back_and_a_key_pin_above_its_driver_resets()
    {
        Lock("serratedPin1", "driverPin2");
        // A frame puts the pin back from 27 to 23.5. Moving keyPin2 up to 7 returns it to 3, and
        // by then the log holds two lines with "RandomBinding = false".
        Do("move serratedPin1 2 27 0", "frame");
        Assert.Equal(23.5f, At("serratedPin1").y);
        Do("move keyPin2 4 7 0");
        Assert.Equal(2, Count(Log, "RandomBinding = false"));
        Assert.Equal(3, At("keyPin2").y);
    }
}
