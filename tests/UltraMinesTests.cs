/*
 * Drives the UltraMines component through the stub engine at 1/60 s a frame. Each test checks the
 * landmine clones it leaves in the scene and the text kept by the stub HUD. Every test first calls
 * Load, which clears the static scene shared by all tests, so objects from one test don't leak
 * into another. The helpers then feed frames of held keys and read the results back from the scene
 * and the HUD singleton.
 */
using UnityEngine;
using UnityEngine.AddressableAssets;
using Xunit;

public class UltraMinesTests
{
    /// <summary>
    /// Where a mine lands when the player is at the origin, facing +z, with the distance at its
    /// starting 1.4.
    /// </summary>
    static readonly Vector3 behind = new(0, 0, -1.4f);

    static string Hud => HudMessageReceiver.Instance.Message;
    static int Mines => Engine.Scene.Count(o => o.name == "Landmine(Clone)");
    /// <summary>
    /// Last gives the newest mine because each new clone is appended to Engine.Scene.
    /// </summary>
    static Vector3 Newest => Engine.Scene.Last(o => o.name == "Landmine(Clone)").transform.position;

    static void Load(bool playerFirst = true)
    {
        Engine.Clear();
        if (playerFirst)
            new GameObject("Player");
        Addressables.Assets["Assets/Prefabs/Attacks and Projectiles/Landmine.prefab"] = new GameObject("Landmine");
        new GameObject("UltraMines").AddComponent<UltraMine.UltraMines>();
    }

    static void Frames(int count, params KeyCode[] keys)
    {
        for (var i = 0; i < count; i++)
            Engine.Frame(1 / 60f, keys);
    }

    // Each key held for a frame, then let go for a frame.
    static void Press(string keys)
    {
        foreach (var key in keys)
        {
            // Any character other than / and = maps to Minus.
            Frames(1, key switch { '/' => KeyCode.Slash, '=' => KeyCode.Equals, _ => KeyCode.Minus });
            // The empty frame releases the key, so the next press of it is seen by GetKeyDown
            // again.
            Frames(1);
        }
    }

    [Fact]
    public void HoldingPDropsAMineEachFrameBehindThePlayer()
    {
        Load();
        Frames(2, KeyCode.P);
        Assert.Equal(2, Mines);
        Assert.Equal(behind, Newest);
    }

    [Fact]
    public void SlashStepsThroughTheModes()
    {
        Load();
        foreach (var message in new[] { "0\nSpawning enabled!", "1\nChange speed", "2\nChange Spawn", "3\nSpawning disabled!", "0\nSpawning enabled!" })
        {
            Press("/");
            Assert.Contains(message, Hud);
        }
    }

    [Fact]
    public void ModeZeroDropsOneMinePerIntervalAndModeThreeStopsIt()
    {
        Load();
        Press("/");
        Frames(180);
        Assert.Equal(4, Mines);
        Press("///");
        Frames(180);
        Assert.Equal(4, Mines);
    }

    [Fact]
    public void ModeOneMovesTheSecondsBetweenDropsByATenth()
    {
        Load();
        Press("//=");
        // The expected text is built with the same float sum, so its formatting matches however
        // that sum prints.
        Assert.StartsWith($"<color=red>{0.6f + 0.1f} ", Hud);
        Press("-");
        Assert.StartsWith($"<color=red>{0.6f + 0.1f - 0.1f} ", Hud);
    }

    [Fact]
    public void ModeTwoMovesTheDistanceByATenth()
    {
        Load();
        Press("///=");
        Assert.StartsWith("<color=red>1.5 ", Hud);
        Frames(1, KeyCode.P);
        Assert.Equal(new Vector3(0, 0, -1.5f), Newest);
        Press("-");
        Frames(1, KeyCode.P);
        Assert.Equal(behind, Newest);
    }

    [Fact]
    public void EqualsAndMinusOutsideModesOneAndTwoChangeNothing()
    {
        Load();
        Press("=/-");
        Assert.Contains("Spawning enabled!", Hud);
        Frames(1, KeyCode.P);
        Assert.Equal(behind, Newest);
    }

    [Fact]
    public void APluginLoadedBeforeThePlayerFindsItOnceItIsThere()
    {
        Load(playerFirst: false);
        Press("/");
        Frames(120, KeyCode.P);
        new GameObject("Player");
        Frames(60);
        Assert.Equal(behind, Newest);
    }
}
