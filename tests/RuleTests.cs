// The rules and branches that the jobs rest on.
using System.Linq;
using Example;
using SlideCube;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RuleTests : GameTest
{
    [Fact]
    public void AMoveCountsEmptyCells_PassingBoxes_UpToAStaticBoxOrTheEdge()
    {
        PlayOnEmptyBoard();
        Place(4, 2, Resources.Load<GameObject>("StaticBox/StaticBox1"));
        PlaceBoxes((1, 2), (2, 0));

        // From (2, 2): left passes the box at (1, 2) and counts only (0, 2); right counts (3, 2)
        // before the static box at (4, 2); back counts (2, 1) but not the box at (2, 0); forward
        // counts (2, 3) and (2, 4).
        Assert.Equal(1, Player.CheckGridToMove(PlayerController.PlayerMoveDir.Left));
        Assert.Equal(1, Player.CheckGridToMove(PlayerController.PlayerMoveDir.Right));
        Assert.Equal(1, Player.CheckGridToMove(PlayerController.PlayerMoveDir.Back));
        Assert.Equal(2, Player.CheckGridToMove(PlayerController.PlayerMoveDir.Forward));
    }

    [Fact]
    public void BoxesMoveOnlyWhenAnUnbrokenChainReachesThePlayer()
    {
        PlayOnEmptyBoard();
        PutPlayer(0, 2);
        PlaceBoxes((1, 2), (3, 2));
        // Row 2 reads player, box, gap, box, gap: two empty cells, so the player goes 2 to (2, 2)
        // and pushes the touching box to (3, 2), while the apart box stays still at first and ends
        // on (4, 2).
        var (touching, apart) = (Cell(1, 2).objectOnThisGridUnit.transform, Cell(3, 2).objectOnThisGridUnit.transform);

        Host.Swipe("right");
        Frames(3);
        Assert.True(touching.position.x > Cell(1, 2).transform.position.x + 0.1f);
        Assert.Equal(Cell(3, 2).transform.position.x, apart.position.x, 3);
        Host.Run(1.5f);
        Assert.Equal(new Vector2(2, 2), Player.playerIndex);
        Assert.Same(touching.gameObject, Cell(3, 2).objectOnThisGridUnit);
        Assert.Same(apart.gameObject, Cell(4, 2).objectOnThisGridUnit);
    }

    [Fact]
    public void TapsAndDragsUnderTheThresholdDoNotMove()
    {
        PlayOnEmptyBoard();
        Host.Swipe(0, 0);
        // A 20-pixel drag is still under the swipe threshold, and with no move made no new box
        // appears either.
        Host.Swipe(20, 0);
        Host.Run(1);
        Assert.Equal(new Vector2(2, 2), Player.playerIndex);
        Assert.Empty(Boxes());
    }

    [Fact]
    public void ADragOffTheBoardAndBack_KeepsTheDeltaBetweenPointsOnIt()
    {
        PlayOnEmptyBoard();
        var centre = new Vector3(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f, 0);
        Vector3 a = centre + new Vector3(100, 0, 0), off = centre + new Vector3(-50000, 0, 0), b = centre + new Vector3(200, 0, 0);
        Assert.False(Physics.Raycast(Camera.main.ScreenPointToRay(off), out _));

        // The mouse stays held through four frames; the off-board point hits nothing, and the
        // expected delta is the one between the hits at a and b, as if that frame were skipped.
        foreach (var at in new[] { centre, a, off, b })
        {
            Input.SetMouse(at, true);
            Engine.Step();
        }

        Physics.Raycast(Camera.main.ScreenPointToRay(a), out var hitA);
        Physics.Raycast(Camera.main.ScreenPointToRay(b), out var hitB);
        Assert.Equal(hitB.point - hitA.point, Game.deltaMousePosition);
    }

    [Fact]
    public void ACellIsInvalidForANewBoxWhenItsRowOrColumnIsOneShort()
    {
        PlayOnEmptyBoard();
        PlaceBoxes((0, 0), (1, 0), (2, 0), (4, 0), (0, 2), (1, 2), (3, 2));

        // (3, 0) is row 0's only gap and (4, 2) is row 2's, the player filling (2, 2); row 1 and
        // column 1 are far from full at (1, 1).
        Assert.False(Call<bool>(Game, "CheckValidBoxIndex", Cell(3, 0)));
        Assert.False(Call<bool>(Game, "CheckValidBoxIndex", Cell(4, 2)));
        Assert.True(Call<bool>(Game, "CheckValidBoxIndex", Cell(1, 1)));
    }

    [Fact]
    public void FullRowsAndColumnsScoreTheirLength_AClearedStaticBoxLeavesAMegaPointCube()
    {
        PlayOnEmptyBoard();
        PlaceBoxes((0, 0), (1, 0), (2, 0), (3, 0));
        Place(4, 0, Resources.Load<GameObject>("StaticBox/StaticBox1"));
        // False only counts: row 0 is full with four boxes and a static box, giving 5, and nothing
        // is cleared, since the next call counts the row again.
        Assert.Equal(5, Call<int>(Game, "CheckGetScore", false));

        PlaceBoxes((4, 1), (4, 2), (4, 3), (4, 4));
        // Row 0 and column 4 are now both full, 5 + 5 = 10, with the static box at (4, 0) counted
        // in each; true also clears them.
        Assert.Equal(10, Call<int>(Game, "CheckGetScore", true));
        Frames(2);
        // Nine cells clear: the 8 boxes leave point cubes and the static box leaves the one mega
        // point cube at (4, 0).
        Assert.Equal(8, With<PointCube>().Length);
        Assert.Equal(Cell(4, 0).transform.position.x, With<MegaPointCube>().Single().transform.position.x, 3);
        Assert.Empty(Boxes());
    }

    [Fact]
    public void BoxPrefabsFollowTheSavedSkin_WithTheirFallbacks()
    {
        Assert.Equal(("G1", "StaticBox1"), (Game.boxPrefab.name, Game.staticboxPrefab.name));
        // The prefabs are looked up on each read, following the skin saved at that moment; the
        // static box takes the skin's number, and an unknown name falls back to G1.
        GamePlayerPrefs.SaveString(ConstName.Grid, "G5");
        Assert.Equal(("G5", "StaticBox5"), (Game.boxPrefab.name, Game.staticboxPrefab.name));
        GamePlayerPrefs.SaveString(ConstName.Grid, "X");
        Assert.Equal(("G1", "StaticBox1"), (Game.boxPrefab.name, Game.staticboxPrefab.name));
    }

    [Fact]
    public void UnknownSavedHeroFallsBackToH1_AnUnmatchedOneHidesAll()
    {
        // Both names are absent from HeroArr, yet only Z9 falls back to H1; H9 leaves every hero
        // hidden.
        GamePlayerPrefs.SaveString(ConstName.Hero, "Z9");
        Player.InitUserHero();
        Assert.Equal(new[] { "H1" }, Player.HeroArr.Where(h => h.activeSelf).Select(h => h.name));
        GamePlayerPrefs.SaveString(ConstName.Hero, "H9");
        Player.InitUserHero();
        Assert.DoesNotContain(Player.HeroArr, h => h.activeSelf);
    }

    [Fact]
    public void AddUserGoldNeedsTheTokenAndClampsTo1Through500()
    {
        // A wrong token adds nothing; amounts are clamped to 1..500, so 0 adds 1 and 800 adds 500,
        // taking the balance to 1 and then 501, and the tip is the given text followed by the
        // amount added.
        GameGridManager.instance.AddUserGold("wrong", 100);
        Assert.Equal(0, GameGridManager.instance.GetGold());
        GameGridManager.instance.AddUserGold(ConstName.Token, 0);
        Assert.Equal(1, GameGridManager.instance.GetGold());
        GameGridManager.instance.AddUserGold(ConstName.Token, 800, "tip");
        Assert.Equal(501, GameGridManager.instance.GetGold());
        Assert.Equal(501, PlayerPrefs.GetInt(ConstName.Gold));
        Assert.Equal("tip500", Text("TipText"));
    }

    [Fact]
    public void OfflineTheVideoButtonGivesOneGoldWithTheNetworkTip()
    {
        Application.internetReachability = NetworkReachability.NotReachable;
        Host.Command("click VideoGold");
        Assert.Equal("请检查网络是否正常1", Text("TipText"));
        // Offline a click grants 1 gold straight away, and a second click grants 1 more, giving 2.
        Host.Command("click VideoGold");
        Assert.Equal(2, GameGridManager.instance.GetGold());
    }

    [Fact]
    public void AnExactBalanceBuys_AnOwnedItemIsReselectedFree()
    {
        GameGridManager.instance.AddGold(500);
        // A balance equal to the 500 price is enough to buy G2, leaving 0.
        ShopManager.instance.BuyTarget("G2");
        Assert.Equal(0, GameGridManager.instance.GetGold());

        Host.Command("click G1");
        // Picking the owned G2 again selects it without charging and opens no Connect popup.
        Host.Command("click G2");
        Assert.False(Active("Connect"));
        Assert.Equal(Color.red, Host.Find<Image>("G2").color);
        Assert.Equal("G2", GamePlayerPrefs.GetString(ConstName.Grid));
        Assert.Equal(0, GameGridManager.instance.GetGold());
    }

    [Fact]
    public void TheFirstBackPressExpiresAfterTwoSeconds()
    {
        Host.Command("key Escape");
        Host.Command("wait 0.6");
        Host.Command("key Escape");
        Assert.False(Engine.QuitRequested);
        Host.Command("key Escape");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void OnlyAPaidPlayerGetsTheSavedPageAndAnOpen9x9()
    {
        GamePlayerPrefs.SaveInt(ConstName.ScroolIndex, 2);
        Host.Command("click ReloadMain");
        Assert.Equal("5 x 5", Text("Title"));

        // Unpaid, the saved page 2 was ignored; isPay is set on the GameGridManager instance,
        // which outlives scene loads, so after this reload page 2 opens as 9 x 9 with no lock.
        GameGridManager.instance.isPay = true;
        Host.Command("click ReloadMain");
        Assert.Equal("9 x 9", Text("Title"));
        Assert.False(Active("Lock9"));
        Assert.Equal(9, GameGridManager.instance.Number);
        Host.Command("click Play");
        Assert.Equal(9, Game.gridUnitList.GetLength(0));
    }
}
