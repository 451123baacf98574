// The jobs of the game, played on the Test scene as the start builds it, through the stand-in's frames.
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    public GameTests() => Program.Start();

    static Transform Find(string name) => GameObject.Find(name).transform;

    static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 0.05f, $"{expected} != {actual}");

    [Fact]
    public void LookTurnsTiltsStopsStraightUpAndPausesOnEscape()
    {
        Program.Play("45 Mouse_X=1");
        Near(new(1, 0, 0), Find("Player").forward);
        Program.Play("100 Mouse_Y=1");
        Near(Vector3.up, Camera.main.transform.forward);
        Program.Play("1 Escape");
        Assert.Equal((CursorLockMode.None, true), (Cursor.lockState, Cursor.visible));
        Program.Play("20 Mouse_X=1 Mouse_Y=-1");
        Near(Vector3.up, Camera.main.transform.forward);
        Program.Play("1 Escape");
        Program.Play("45 Mouse_Y=-1");
        Assert.Equal((CursorLockMode.Locked, false), (Cursor.lockState, Cursor.visible));
        Near(new(1, 0, 0), Camera.main.transform.forward);
    }

    [Fact]
    public void EnemyWalksItsWayPointsAndLoopsBackToTheFirst()
    {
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
        string Scene() => Program.Status()[Program.Status().IndexOf(' ')..];
        Program.Play("1");
        var asBuilt = Scene();
        Program.Play("60 Vertical=1 Mouse_X=1 Fire1");
        Assert.NotEqual(asBuilt, Scene());
        Program.Play("1 restart");
        Assert.Equal(asBuilt, Scene());

        var output = new StringWriter();
        Console.SetIn(new StringReader("1\n1 quit\n1\n"));
        Console.SetOut(output);
        Program.Main();
        Assert.Equal(2, output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Length);
    }
}
