/*
 * Checks the pure helpers and the level's rules for a player placed after InControl has run the
 * intro, reading results from fields, UI text and the captured sound lines.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on.</summary>
public class RuleTests : SceneTest
{
    [Fact]
    public void ClampAngleWrapsOnceThenClamps()
    {
        // -400 is wrapped once by +360 to -40, which is in range. 50 exceeds the maximum of 40 and
        // is clamped.
        Assert.Equal(-40, PlayerMotor.ClampAngle(-400, -360, 360));
        Assert.Equal(40, PlayerMotor.ClampAngle(400, -360, 360));
        Assert.Equal(40, PlayerMotor.ClampAngle(50, -60, 40));
        Assert.Equal(-60, PlayerMotor.ClampAngle(-70, -60, 40));
    }

    [Fact]
    public void RemapIsLinearAndUnclamped()
    {
        // 15 is halfway through 0..30, so it maps halfway from 8000 to 1100, giving 4550. 45 is
        // 1.5 of the way, giving 8000 − 1.5 × 6900 = −2350, past the target end.
        Assert.Equal(4550, 15f.Remap(0, 30, 8000, 1100), 1);
        Assert.Equal(-2350, 45f.Remap(0, 30, 8000, 1100), 1);
    }

    [Fact]
    public void LockedDoorWithNoKeySaysSoInTheLanguageAndWithTheWrongKeyStaysShut()
    {
        PlayerPrefs.SetString("Language", "es");
        PlayerController player = InControl();
        Place(player, new Vector3(3, 0, 0));
        Program.Press(KeyCode.E);
        Assert.Equal("Necesito una llave para abrir esta puerta.", UIManager.instance.messageText.text);
        Assert.Contains("Sound: DoorLocked at 0.6", Output);
        Engine.Run(3);
        Assert.False(UIManager.instance.messageText.gameObject.activeSelf);
        // Key 1 does not open the exit door: the door stays locked and shut, the key is kept and
        // no message shows.
        player.ThisNumKey1 = 1;
        Program.Press(KeyCode.E);
        DoorController exit = GameObject.Find("ExitDoor").GetComponent<DoorController>();
        Assert.True(exit.isLocked);
        Assert.False(exit.isOpen);
        Assert.Equal(1, player.ThisNumKey1);
        Assert.False(UIManager.instance.messageText.gameObject.activeSelf);
    }

    [Fact]
    public void HideTriggerWithTheLightOnOnlyCrouches()
    {
        PlayerController player = InControl();
        // The light is on after InControl, so the trigger only makes the player crouch.
        Place(player, new Vector3(-7, 0, 0));
        Assert.False(player.isHidden);
        Assert.True(player.isCrouching);
    }

    [Fact]
    public void FootstepVolumeFollowsCrouchRunAndSurface()
    {
        PlayerController player = InControl();
        Place(player, new Vector3(0, 0, 15));
        player.OnCroutch(true);
        Input.SetAxis("Vertical", 1);
        Engine.Frame();
        // The dot is a regex wildcard, so it matches any one-character step variant. After 1.5
        // seconds of running, the volume must reach 0.313.
        Assert.Matches("Sound: StepCarpet. at 0.015", Output);
        player.OnCroutch(false);
        player.OnRun();
        Engine.Run(1.5f);
        Assert.Matches("Sound: StepCarpet. at 0.313", Output);
    }
}
