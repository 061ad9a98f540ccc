// One test for each job of the game, run as a player runs it through the example.
using System;
using System.IO;
using System.Linq;
using Example;
using SlideCube;
using SlideWhiteEasy;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each fact starts from the GameTest constructor's Host.Start on a new prefs file with seed 1;
/// Dispose resets the engine and deletes that file.
/// </summary>
public class JobTests : GameTest
{
    [Fact]
    public void Boot_LoadsGameMainKeepingItsManagersAndTheSavedGold()
    {
        GameGridManager.instance.AddGold(42);
        GamePlayerPrefs.SaveInt("Help", 1);
        // Booting again on the same prefs file brings back the 42 gold and the Help value of 1
        // written above, into GameGridManager, VUHandler.HelpState and the Gold label.
        Host.Start(prefs, 1);

        Assert.Equal("GameMain", SceneManager.GetActiveScene().name);
        Assert.True(VUHandler.instance && GameGridManager.instance && RMBManager.instance);
        Assert.Equal(1, VUHandler.instance.HelpState);
        Assert.Equal(42, GameGridManager.instance.GetGold());
        Assert.Equal("42", Text("Gold"));
    }

    /// <summary>
    /// Checks the page indicator: the Title text, and among Mark0 to Mark2 the current mark is
    /// yellow and 24 wide, the others white and 20 wide.
    /// </summary>
    static void AssertPage(string title, int current)
    {
        Assert.Equal(title, Text("Title"));
        for (int i = 0; i < 3; i++)
        {
            var mark = Host.Find<Image>("Mark" + i);
            Assert.Equal(i == current ? Color.yellow : Color.white, mark.color);
            Assert.Equal(i == current ? 24 : 20, ((RectTransform)mark.transform).sizeDelta.x);
        }
    }

    [Fact]
    public void BoardSize_ArrowsSwitchBetween5And7_AndADragReachesTheLocked9x9()
    {
        AssertPage("5 x 5", 0);
        Assert.Equal(5, GameGridManager.instance.Number);

        // The arrows flip between the first two pages only: Right on 7 x 7 wraps to 5 x 5, and
        // Left on 5 x 5 goes to 7 x 7, with Number and CurrentTypeIndex following.
        Host.Command("click Right");
        AssertPage("7 x 7", 1);
        Assert.Equal((7, 1), (GameGridManager.instance.Number, GameGridManager.instance.CurrentTypeIndex));
        Host.Command("click Right");
        AssertPage("5 x 5", 0);
        Assert.Equal((5, 0), (GameGridManager.instance.Number, GameGridManager.instance.CurrentTypeIndex));
        Host.Command("click Left");
        AssertPage("7 x 7", 1);

        // Only a drag reaches the third page; there Lock9 shows, clicking Play makes Host.Command
        // throw InvalidOperationException, and the game stays in Prepare.
        Host.Command("drag PageView left");
        AssertPage("9 x 9", 2);
        Assert.True(Active("Lock9"));
        Assert.Throws<InvalidOperationException>(() => Host.Command("click Play"));
        Assert.Equal(SlideCube.GameState.Prepare, Game.GameState);
    }

    [Fact]
    public void Play_OpensHelpOnce_StartsMusic_AndBuildsTheChosenGrid()
    {
        Host.Command("click Right");
        Host.Command("click Play");

        // The help panel opens on this first play and Help is stored as 1; the Boot fact reads
        // that value back as HelpState.
        Assert.True(Active("HelpPanel"));
        Assert.Equal(1, GamePlayerPrefs.GetInt("Help"));
        Assert.True(SoundManager.Instance.musicSource.isPlaying);
        Assert.Equal(SlideCube.GameState.Playing, Game.GameState);
        // The 7 x 7 choice shows in the grid size, in the player standing on centre cell (3, 3),
        // in six starting boxes and in page 1 saved under ConstName.ScroolIndex.
        Assert.Equal(new[] { 7, 7 }, new[] { Game.gridUnitList.GetLength(0), Game.gridUnitList.GetLength(1) });
        Assert.Same(Player.gameObject, Cell(3, 3).objectOnThisGridUnit);
        Assert.Equal(6, Boxes().Length);
        Assert.Equal(1, GamePlayerPrefs.GetInt(ConstName.ScroolIndex));
        Assert.Equal(GameGridManager.instance.GetOrthographic(), Camera.main.orthographicSize);
        Assert.False(Active("Menu"));
    }

    [Fact]
    public void Swipe_SlidesTheHeroToTheEdge_TurningAndAnimatingIt_ThenOneBoxAppears()
    {
        PlayOnEmptyBoard();
        var hero = Player.HeroArr[0];

        // The player starts at (2, 2) on the emptied 5 x 5 board, so nothing stops a right swipe
        // before column 4.
        Host.Swipe("right");
        Frames(3);
        Assert.True(hero.GetComponent<Animator>().GetBool("isMove"));
        Host.Run(1.5f);

        Assert.False(hero.GetComponent<Animator>().GetBool("isMove"));
        Assert.Equal(new Vector2(4, 2), Player.playerIndex);
        Assert.Equal(Cell(4, 2).transform.position.x, Player.transform.position.x, 3);
        Assert.Equal(95, hero.transform.eulerAngles.y, 3);
        // The single box is the one added after the move, since the board was emptied before it.
        Assert.Single(Boxes());
    }

    [Fact]
    public void ClearLines_AFullRowTurnsIntoPointCubes_WithoutScoreOrANewBox()
    {
        PlayOnEmptyBoard();
        // Row 0 lacks only (2, 0), and the box at (2, 1) sits just below the player at (2, 2), so
        // the down swipe pushes it into the gap and fills the row of 5.
        PlaceBoxes((0, 0), (1, 0), (3, 0), (4, 0), (2, 1));

        Host.Swipe("down");
        Host.Run(0.5f);
        // Boxes() leaves out boxes playing their destroy animation, so the 5 cleared ones are
        // counted by the Destroy trigger on their Animators instead.
        Assert.Equal(5, Engine.Objects().Count(o => o.GetComponent<Animator>()?.triggers.Contains("Destroy") == true));
        Host.Run(1f);

        // Afterwards no new box has been added for this move, the 5 point cubes lie on row 0, and
        // the clear itself scores nothing.
        Assert.Empty(Boxes());
        var cubes = With<PointCube>();
        Assert.Equal(5, cubes.Length);
        Assert.All(cubes, c => Assert.Equal(Cell(0, 0).transform.position.z, c.transform.position.z, 3));
        Assert.Equal(0, ScoreManager.Instance.Score);
        Assert.Equal("0", Text("Score"));
    }

    [Fact]
    public void Pickups_PointAndMegaPointCubesScore_ABoxPushedOntoOneRemovesIt()
    {
        PlayOnEmptyBoard();
        // Point cubes are not static boxes, so Place records none of them on a cell; the one at
        // (0, 2) is where the box at (1, 2) will be pushed.
        var underBox = Place(0, 2, Game.pointCubePrefab);
        var point = Place(3, 2, Game.pointCubePrefab);
        Place(4, 3, Game.megaPointCube);
        PlaceBoxes((1, 2), (0, 3), (1, 3));

        // The player at (2, 2) pushes the adjacent box at (1, 2) onto that cube, removing it
        // without scoring.
        Host.Command("swipe left");
        Assert.False(underBox);
        Assert.Equal(0, ScoreManager.Instance.Score);

        // Moving right from (1, 2) the player passes (3, 2), collecting that cube for defaultScore
        // and starting a particle system.
        Host.Command("swipe right");
        Assert.False(point);
        Assert.Equal(Game.defaultScore, ScoreManager.Instance.Score);
        Assert.Contains(With<ParticleSystem>(), p => p.GetComponent<ParticleSystem>().isPlaying);

        // The up swipe collects the mega point cube for extraScore within 0.4 s; the boxes at (0,
        // 3) and (1, 3) are expected to have cleared, leaving two point cubes on row 3.
        Host.Swipe("up");
        Host.Run(0.4f);
        Assert.Equal(Game.defaultScore + Game.extraScore, ScoreManager.Instance.Score);
        Assert.True(Cell(0, 3).objectOnThisGridUnit == null && Cell(1, 3).objectOnThisGridUnit == null);
        Assert.Equal(2, With<PointCube>().Count(c => Math.Abs(c.transform.position.z - Cell(0, 3).transform.position.z) < 0.01f));
        Assert.Equal((Game.defaultScore + Game.extraScore).ToString(), Text("Score"));
    }

    [Fact]
    public void GameOver_ComesASecondAfterThePlayerIsShutIn()
    {
        SetUpTrap();
        int games = GameManager.GameCount;

        // In SetUpTrap's layout this move leaves no cell for the next box and the box dropped
        // shuts the player in; the state is still Playing at 1.2 s and GameOver by 1.7 s.
        Host.Swipe("left");
        Host.Run(1.2f);
        Assert.Equal(SlideCube.GameState.Playing, Game.GameState);
        Host.Run(0.5f);

        Assert.Equal(SlideCube.GameState.GameOver, Game.GameState);
        Assert.Equal(games + 1, GameManager.GameCount);
        Assert.False(SoundManager.Instance.musicSource.isPlaying);
        Assert.True(Active("GameOverPanel"));
    }

    [Fact]
    public void Restart_FromTheHelpPanelOrTheGameOverScreen_PlaysAFreshGrid()
    {
        Host.Command("click Play");
        var oldGame = Game;
        Host.Command("click CloseHelp");
        // A destroyed object compares false, as in Unity, so this shows that closing the help
        // panel replaced the GameManager with one playing a fresh board of 4 boxes.
        Assert.False(oldGame);
        Assert.False(Active("HelpPanel"));
        Assert.Equal(SlideCube.GameState.Playing, Game.GameState);
        Assert.Equal(4, Boxes().Length);

        Host.Start(prefs, 1);
        SetUpTrap();
        Host.Command("swipe left");
        Host.Command("wait 0.5");
        oldGame = Game;
        // Restart likewise replaces the GameManager, starts a board of 4 boxes and leaves the menu
        // hidden.
        Host.Command("click Restart");
        Assert.False(oldGame);
        Assert.Equal(SlideCube.GameState.Playing, Game.GameState);
        Assert.Equal(4, Boxes().Length);
        Assert.False(Active("Menu"));
    }

    [Fact]
    public void Camera_FollowsThePlayerWhilePlaying()
    {
        PlayOnEmptyBoard();
        Host.Command("swipe right");
        Assert.Equal(Player.transform.position.x, Camera.main.transform.position.x, 1);
    }

    [Fact]
    public void Shop_TabsSwapColours_BuyingChargesOnceAndSelects()
    {
        Host.Command("click GridTab");
        Assert.Equal(Color.red, Host.Find<Image>("GridTab").color);
        Assert.Equal(new Color(0, 0.50196078f, 1), Host.Find<Image>("HeroTab").color);

        // 600 gold covers H2's price of 500 shown in Price, leaving 100; H2's button text changes,
        // it turns red while H1 goes white, and H2 is saved as the hero.
        GameGridManager.instance.AddGold(600);
        Host.Command("click H2");
        Assert.Equal("将花费500金币", Text("Price"));
        Host.Command("click Buy");

        Assert.Equal(100, GameGridManager.instance.GetGold());
        Assert.Equal("100", Text("Gold"));
        Assert.True(Active("BuySuccess"));
        Assert.Equal("已拥有", Host.Find<Transform>("H2").Find("Text").GetComponent<Text>().text);
        Assert.Equal(Color.red, Host.Find<Image>("H2").color);
        Assert.Equal(Color.white, Host.Find<Image>("H1").color);
        Assert.Equal("H2", GamePlayerPrefs.GetString(ConstName.Hero));

        // G1 is selected by one click with no purchase; G3 then costs more than the 100 left, so
        // Buy shows NotEnoughGold and keeps both the gold and the saved grid skin.
        Host.Command("click G1");
        Assert.Equal("G1", GamePlayerPrefs.GetString(ConstName.Grid));
        Host.Command("click CloseBuy");
        Host.Command("click G3");
        Host.Command("click Buy");
        Assert.True(Active("NotEnoughGold"));
        Assert.Equal(100, GameGridManager.instance.GetGold());
        Assert.Equal("G1", GamePlayerPrefs.GetString(ConstName.Grid));
    }

    [Fact]
    public void HeroAndBoardSkinBoughtInTheMenu_AreTheOnesInPlay()
    {
        GameGridManager.instance.AddGold(2500);
        Host.Command("click H2");
        Host.Command("click Buy");
        Host.Command("click G3");
        Host.Command("click Buy");
        Host.Command("click Play");

        Assert.Equal(new[] { "H2" }, Player.HeroArr.Where(h => h.activeSelf).Select(h => h.name));
        // Instantiate names a copy after its prefab plus (Clone), so each box came from the bought
        // G3 prefab; the static box prefab takes the matching number.
        Assert.All(Boxes(), b => Assert.Equal("G3(Clone)", b.name));
        Assert.Equal("StaticBox3", Game.staticboxPrefab.name);
    }

    [Fact]
    public void Gold_TheVideoButtonGivesCompensationAtMostOnceEveryThreeSeconds()
    {
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Host.Command("click VideoGold");
        // The first click grants 5 to 15 gold, ends the tip with the amount and saves it under
        // ConstName.Gold; a click straight after grants nothing.
        int gold = GameGridManager.instance.GetGold();
        Assert.InRange(gold, 5, 15);
        Assert.Equal(gold.ToString(), Text("Gold"));
        Assert.Equal("等待填充，请稍后再试！获得金币补偿:" + gold, Text("TipText"));
        Assert.Equal(gold, PlayerPrefs.GetInt(ConstName.Gold));

        Host.Command("click VideoGold");
        Assert.Equal(gold, GameGridManager.instance.GetGold());
        Host.Command("wait 2");
        Host.Command("click VideoGold");
        Assert.True(GameGridManager.instance.GetGold() > gold);
    }

    [Fact]
    public void Tips_ShowAndCloseThemselvesAfterTwoSeconds()
    {
        GameUICanvas.instance.ShowTip("hello");
        Host.Run(1.9f);
        Assert.Equal("hello", Text("TipText"));
        Host.Run(0.2f);
        Assert.False(Active("Tip"));
    }

    [Fact]
    public void BackKey_TwiceWithinTwoSecondsQuits()
    {
        Host.Command("key Escape");
        Assert.Equal("主人不要再按了", Text("TipText"));
        Assert.False(Engine.QuitRequested);
        Host.Command("key Escape");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void RechargePopup_OpensItsConnectChild()
    {
        Host.Command("click Recharge");
        Assert.True(Active("RechargeText"));
    }

    [Fact]
    public void DebugKeys_TStopsAndRResumesTheMusic()
    {
        Host.Command("click Play");
        Host.Command("key T");
        Assert.False(SoundManager.Instance.musicSource.isPlaying);
        Host.Command("key R");
        Assert.True(SoundManager.Instance.musicSource.isPlaying);
    }

    [Fact]
    public void ReloadMain_LoadsGameMainAgain()
    {
        var oldGame = Game;
        Host.Command("click ReloadMain");
        Assert.False(oldGame);
        Assert.True(Game);
        Assert.Equal("GameMain", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Characters_UnlockChargesOnceAndManagersStayOne()
    {
        var holder = new GameObject("c");
        // The holder stays inactive while name and price are set, so whatever Character does on
        // activation already sees them.
        holder.SetActive(false);
        var character = holder.AddComponent<Character>();
        character.characterName = "Knight";
        character.price = 100;
        holder.SetActive(true);
        GameGridManager.instance.AddGold(50);
        // 50 gold is short of the price 100; with 150 the unlock takes 100, leaving 50, and stores
        // 1 under the upper-cased name; unlocking again costs nothing.
        Assert.False(character.Unlock());
        GameGridManager.instance.AddGold(100);
        Assert.True(character.Unlock());
        Assert.Equal(50, GameGridManager.instance.GetGold());
        Assert.Equal(1, PlayerPrefs.GetInt("KNIGHT"));
        Assert.True(character.Unlock());
        Assert.Equal(50, GameGridManager.instance.GetGold());

        CharacterManager.Instance.CurrentCharacterIndex = 2;
        Assert.Equal(2, PlayerPrefs.GetInt(CharacterManager.CURRENT_CHARACTER_KEY));
        var manager = CharacterManager.Instance;
        var premium = PremiumFeaturesManager.Instance;
        // After a scene reload, further CharacterManager and PremiumFeaturesManager components on
        // new objects are removed within a frame, and Instance keeps the ones from before.
        Host.Command("click ReloadMain");
        var copy = new GameObject("copy").AddComponent<CharacterManager>();
        new GameObject("copy2").AddComponent<PremiumFeaturesManager>();
        Frames(1);
        Assert.False(copy);
        Assert.Same(manager, CharacterManager.Instance);
        Assert.Same(premium, PremiumFeaturesManager.Instance);
        Assert.Single(With<PremiumFeaturesManager>());
    }

    [Fact]
    public void Decorations_SpinScaleMirrorAndDeleteThemselves()
    {
        var coin = new GameObject("coin").AddComponent<AutoRotate>();
        coin.coinParticle = Engine.Prefab("particle", typeof(ParticleSystem), typeof(AutoDelete));
        // AutoRotate turns the coin about y within a few frames; the particle spawned from the
        // Engine.Prefab plays at once and AutoDelete removes it by 2.1 s.
        Frames(3);
        Assert.True(coin.transform.eulerAngles.y > 0);
        coin.PlayParticle();
        Assert.True(With<ParticleSystem>().Single().GetComponent<ParticleSystem>().isPlaying);
        Host.Run(2.1f);
        Assert.Empty(With<ParticleSystem>());

        Host.Command("hover H4");
        Assert.Equal(1.1f, Host.Find<Transform>("H4").localScale.x, 3);
        Host.Command("leave H4");
        Assert.Equal(1f, Host.Find<Transform>("H4").localScale.x, 3);

        var link = new GameObject("link");
        var shower = new GameObject("shower");
        // UShowHandler is added while the shower is inactive so Link is set before activation; the
        // link then follows the shower being shown and hidden.
        shower.SetActive(false);
        shower.AddComponent<UShowHandler>().Link = link;
        shower.SetActive(true);
        Assert.True(link.activeSelf);
        shower.SetActive(false);
        Assert.False(link.activeSelf);

        // item_say is checked through console output; the expected line is its Transform as
        // printed, sayer (UnityEngine.Transform), followed by enter.
        var log = new StringWriter();
        var console = Console.Out;
        Console.SetOut(log);
        var said = new GameObject("sayer", typeof(BoxCollider), typeof(item_say));
        // The object is set 5 units below the camera and the mouse rests at the screen centre with
        // no button held, for the centre ray to meet its collider.
        said.transform.position = Camera.main.transform.position - new Vector3(0, 5, 0);
        Input.SetMouse(new Vector3(Screen.width / 2f, Screen.height / 2f, 0), false);
        Frames(2);
        Console.SetOut(console);
        Assert.Contains("sayer (UnityEngine.Transform)enter", log.ToString());
    }

    [Fact]
    public void CubeParts_FollowTheTagOfTheGivenObject()
    {
        var cube = new GameObject("cube");
        cube.SetActive(false);
        var parts = cube.AddComponent<ChengeCube>();
        parts.downCube = new GameObject("down");
        parts.leftCube = new GameObject("left");
        cube.SetActive(true);

        // An object tagged downC selects the downCube part: false hides it and true shows it
        // again, while leftCube stays active.
        Toos.SetCubeStateAuto(new GameObject("d") { tag = "downC" }, false);
        Assert.False(parts.downCube.activeSelf);
        Assert.True(parts.leftCube.activeSelf);
        Toos.SetCubeStateAuto(new GameObject("d") { tag = "downC" }, true);
        Assert.True(parts.downCube.activeSelf);
    }

    [Fact]
    public void PaidUnlock_ReturnsAtOnceForAnUnpaidPlayer()
    {
        Assert.False(GameGridManager.instance.isPay);
        // The fact passes as long as this call returns without throwing.
        new GameObject("unlock").AddComponent<PlayUnlockManager>().PlayUnlock();
    }
}
