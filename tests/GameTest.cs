// Each test boots the example's scenes on an empty engine with fresh prefs and a fixed seed, and
// drives them with the example's own command helpers.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Example;
using SlideCube;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");

    protected GameTest()
    {
        Host.Start(prefs, 1);
    }

    public void Dispose()
    {
        Engine.Reset(null);
        File.Delete(prefs);
    }

    protected static GameManager Game => GameManager.Instance;
    protected static PlayerController Player => Game.playerController;
    protected static GridUnit Cell(int x, int y) => Game.gridUnitList[x, y].GetComponent<GridUnit>();
    protected static string Text(string name) => Host.Find<UnityEngine.UI.Text>(name).text;
    protected static bool Active(string name) => GameObject.Find(name) != null;

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Step();
    }

    /// <summary>Boxes and static boxes still on the board (not those playing their destroy animation).</summary>
    protected static GameObject[] Boxes() => Engine.Objects().Where(Host.IsBox).ToArray();

    protected static GameObject[] With<T>() => Engine.Objects().Where(o => o.GetComponent<T>() != null).ToArray();

    /// <summary>Presses Play and takes every box off the board, leaving the player alone on its centre cell.</summary>
    protected static void PlayOnEmptyBoard()
    {
        Host.Command("click Play");
        foreach (var box in Boxes()) UnityEngine.Object.DestroyImmediate(box);
        foreach (var unit in Game.gridUnitList) if (unit.GetComponent<GridUnit>().objectOnThisGridUnit != Player.gameObject) unit.GetComponent<GridUnit>().objectOnThisGridUnit = null;
    }

    /// <summary>Spawns a prefab over a cell as GameManager does; a static box is recorded on its cell
    /// at once, a box claims it in its Start.</summary>
    protected static GameObject Place(int x, int y, GameObject prefab)
    {
        var placed = UnityEngine.Object.Instantiate(prefab, Cell(x, y).transform.position + new Vector3(0, Game.spacing, 0), Quaternion.identity);
        if (placed.GetComponent<StaticBox>() != null) Cell(x, y).objectOnThisGridUnit = placed;
        return placed;
    }

    protected static void PlaceBoxes(params (int x, int y)[] cells)
    {
        foreach (var (x, y) in cells) Place(x, y, Game.boxPrefab);
        Frames(1);
    }

    protected static void PutPlayer(int x, int y)
    {
        Cell((int)Player.playerIndex.x, (int)Player.playerIndex.y).objectOnThisGridUnit = null;
        var at = Cell(x, y).transform.position;
        Player.transform.position = new Vector3(at.x, Player.transform.position.y, at.z);
        Player.SetOnGrid();
    }

    /// <summary>A 5 x 5 board on which the player's next move left, to the top-left corner, leaves no
    /// valid cell for a new box: the box dropped beside the player then shuts every direction.</summary>
    protected static void SetUpTrap()
    {
        PlayOnEmptyBoard();
        PutPlayer(1, 4);
        PlaceBoxes((2, 4), (3, 4), (4, 4), (0, 3), (1, 3), (2, 3), (3, 3), (0, 2), (1, 2), (2, 2), (4, 2),
            (0, 1), (1, 1), (3, 1), (4, 1), (0, 0), (2, 0), (3, 0), (4, 0));
    }

    protected static T Call<T>(object target, string method, params object[] args) =>
        (T)target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
}
