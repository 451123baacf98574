// The jobs of the game, played on the Test scene as the start builds it, through the stand-in's frames.
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Tests share static scene and input state, which is why parallel runs are turned off.
/// </summary>
public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts from a freshly loaded scene.
    /// </summary>
    public GameTests() => Program.Start();

    static Transform Find(string name) => GameObject.Find(name).transform;

    static int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;

    static string Health(string name) => GameObject.Find(name + "Text").GetComponent<TextMesh>().text;

    static FPSShooter Shooter => Camera.main.GetComponent<FPSShooter>();

    /// <summary>
    /// The copy comes from the charged shot's reference to the wave prefab. The member is internal
    /// so that LifeRuleTests can reuse it.
    /// </summary>
    internal static GameObject Wave(Vector3 position) => UnityEngine.Object.Instantiate(Shooter.projectile.GetComponent<ProjectileBehavior>().shockWave, position, Quaternion.identity);

    static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 0.05f, $"{expected} != {actual}");

    [Fact]
    public void LookTurnsTiltsStopsStraightUpAndPausesOnEscape()
    {
        // 45 frames at Mouse X = 1 are expected to turn the player a quarter turn, from +z to +x.
        Program.Play("45 Mouse_X=1");
        Near(new(1, 0, 0), Find("Player").forward);
        // 100 frames at Mouse Y = 1 would tilt far past vertical, so the camera is expected to
        // stop straight up.
        Program.Play("100 Mouse_Y=1");
        Near(Vector3.up, Camera.main.transform.forward);
        Program.Play("1 Escape");
        Assert.Equal((CursorLockMode.None, true), (Cursor.lockState, Cursor.visible));
        // While the cursor is unlocked, mouse axes are expected to have no effect.
        Program.Play("20 Mouse_X=1 Mouse_Y=-1");
        Near(Vector3.up, Camera.main.transform.forward);
        Program.Play("1 Escape");
        // The second Escape relocks the cursor. 45 frames of Mouse Y = -1 then bring the view from
        // straight up back to level along +x.
        Program.Play("45 Mouse_Y=-1");
        Assert.Equal((CursorLockMode.Locked, false), (Cursor.lockState, Cursor.visible));
        Near(new(1, 0, 0), Camera.main.transform.forward);
    }

    [Fact]
    public void EnemyWalksItsWayPointsAndLoopsBackToTheFirst()
    {
        // Expected positions are x = 7 at 3 s, x = 5 at 5 s and x = 6 at 6 s.
        Program.Play("150");
        Near(new(7, 1, 8.5f), Find("Enemy").position);
        Program.Play("100");
        Near(new(5, 1, 8.5f), Find("Enemy").position);
        Program.Play("50");
        Near(new(6, 1, 8.5f), Find("Enemy").position);
    }

    [Fact]
    public void HealthTextFacesTheCamera()
    {
        Program.Play("20 Mouse_X=1 Mouse_Y=1");
        Near(Camera.main.transform.forward, Find("EnemyText").forward);
        Near(Camera.main.transform.forward, Find("TargetText").forward);
    }

    [Fact]
    public void RestartRebuildsTheSceneAndQuitEndsTheGame()
    {
        // Dropping the leading time field compares only the scene's state.
        string Scene() => Program.Status()[Program.Status().IndexOf(' ')..];
        Program.Play("1");
        var asBuilt = Scene();
        Program.Play("60 Vertical=1 Mouse_X=1 Fire1");
        Assert.NotEqual(asBuilt, Scene());
        Program.Play("1 restart");
        Assert.Equal(asBuilt, Scene());

        var output = new StringWriter();
        // The quit on the second line runs no frames, and its status is still printed.
        Console.SetIn(new StringReader("1\n1 quit\n1\n"));
        Console.SetOut(output);
        Program.Main();
        Assert.Equal(2, output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Length);
    }

    [Fact]
    public void PlayerWalksWhereItFacesOnTheGroundAndFallsUntilGrounded()
    {
        Program.Play("45 Mouse_X=1");
        // After the quarter turn, one second of forward input is expected to carry the player 12
        // units along x while it stays on the ground.
        Program.Play("50 Vertical=1");
        Assert.Equal(12, Find("Player").position.x, 0.05f);
        Assert.Equal(1, Find("Player").position.y, 0.05f);
        // Lifted 4 units, the player is expected to land back at y = 1 within two seconds.
        Find("Player").position = new(12, 5, 0);
        Program.Play("100");
        Assert.InRange(Find("Player").position.y, 1, 1.05f);
    }

    [Fact]
    public void PistolBulletHitsTheTargetOrExpiresAfterTwoSeconds()
    {
        // The bullet is expected to reach the target 10 ahead within 21 frames, taking 10 health
        // and disappearing.
        Program.Play("1 Fire1");
        Program.Play("20");
        Assert.Equal(("90", 0), (Health("Target"), Count("BulletGun")));
        // The upward tilt makes the next bullet miss. It is still there 96 frames after firing and
        // gone by frame 106, which brackets a two-second lifetime.
        Program.Play("20 Mouse_Y=2");
        Program.Play("1 Fire1");
        Program.Play("95");
        Assert.Equal(1, Count("BulletGun"));
        Program.Play("10");
        Assert.Equal(0, Count("BulletGun"));
    }

    [Fact]
    public void HoldingFire2TwoSecondsFiresOneChargedShotAndLettingGoResets()
    {
        var charge = GameObject.Find("ChargeBar").GetComponent<UnityEngine.UI.Image>();
        // One second of Fire2 is expected to fill the bar halfway. Releasing after 1.5 s empties
        // it without firing.
        Program.Play("50 Fire2");
        Assert.Equal(0.5f, charge.fillAmount, 0.01f);
        Program.Play("25 Fire2");
        Program.Play("1");
        Assert.Equal((0f, 0), (charge.fillAmount, Count("Bullet")));
        Program.Play("101 Fire2");
        Assert.Equal(1, Count("Bullet"));
    }

    [Fact]
    public void ShockWaveGrowsRemovesBulletsAndLeavesSmoke()
    {
        // The bullet starts 4 units behind the wave and moves 0.6 per frame, so it meets the wave
        // well within 10 frames. At y = 3 both are clear of the other objects.
        var wave = Wave(new(0, 3, -10));
        UnityEngine.Object.Instantiate(Shooter.projectilePistol, new(0, 3, -14), Quaternion.identity).GetComponent<Rigidbody>().velocity = new(0, 0, 30);
        Program.Play("10");
        Assert.Equal(0, Count("BulletGun"));
        // After 199 frames the wave is at its maximum size of 4 and has not vanished yet. Two
        // frames later it is gone, leaving one smoke.
        Program.Play("189");
        Assert.Equal(4, wave.transform.localScale.x, 0.05f);
        Assert.Equal(0, Count("Smoke"));
        Program.Play("2");
        Assert.Equal((0, 1), (Count("ShockWave"), Count("Smoke")));
    }

    [Fact]
    public void DoorTouchedByAWaveBreaksOnceTheWaveIsGone()
    {
        // The wave's box, z 9.35..9.85, overlaps the door's, z 9.75..10.25, from the first frame.
        Wave(new(6, 1.5f, 9.6f));
        Program.Play("150");
        Assert.NotNull(GameObject.Find("Door"));
        Program.Play("60");
        Assert.Null(GameObject.Find("Door"));
    }
}

public class LifeRuleTests
{
    readonly Life target;

    public LifeRuleTests()
    {
        Program.Start();
        target = GameObject.Find("Target").GetComponent<Life>();
    }

    [Fact]
    public void TwentyASecondInsideAWaveAndTwentyMoreOverFourSecondsAfterLeaving()
    {
        // The wave is placed inside the target. One second there is expected to cost 20 health.
        // Moving the target 20 units away ends the contact, and the loss over the next four
        // seconds is expected to be 20 in total.
        GameTests.Wave(new(0, 1.3f, 10));
        Program.Play("50");
        Assert.Equal(80, target.life, 0.5f);
        target.transform.position = new(-20, 1, 10);
        Program.Play("100");
        Assert.Equal(70, target.life, 0.5f);
        Program.Play("150");
        Assert.Equal(60, target.life, 0.5f);
    }

    [Theory]
    [InlineData(0.2f, 0.2f, 100)]
    [InlineData(0, 0.5f, 80)]
    [InlineData(0, 0.8f, 60)]
    [InlineData(0, 1.2f, 40)]
    [InlineData(0.7f, 1.2f, 20)]
    [InlineData(0, 0, 0)]
    public void WaveVanishingWithTheCreatureInsideBurstsByTheDistanceOnEntry(float x, float y, float burst)
    {
        // With 200 health the target survives the wave's whole life, expected to cost 80. The
        // extra loss is set by the offset (x, y) from the target's centre at which the wave
        // appears.
        target.life = 200;
        GameTests.Wave(new(x, 1 + y, 10));
        Program.Play("210");
        Assert.Equal(200 - 80 - burst, target.life, 1f);
    }

    [Fact]
    public void CreatureBelowOneIsRemovedWithItsText()
    {
        // Health of exactly 1 keeps the creature. At 0.9 it is removed, and its text goes with it.
        target.life = 1;
        Program.Play("2");
        Assert.NotNull(GameObject.Find("Target"));
        target.life = 0.9f;
        Program.Play("1");
        Assert.Equal((null, null), (GameObject.Find("Target"), GameObject.Find("TargetText")));
    }
}
