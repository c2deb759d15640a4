/*
 * xUnit tests that drive the game's scenes through the Engine helper, which opens scenes, steps
 * frames, waits, taps, presses keys and collides objects, and then check object state, labels,
 * time scale and the saved profile. xUnit builds a new class instance per test, so the constructor
 * resets Engine, registers the scenes again, clears MApplication's static _instance and zeroes two
 * static fields. The helpers find objects by name in Engine.objects, start a level and force a
 * win. Most tests start a level and then advance time in small steps before asserting.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class GameTests
{
    public GameTests()
    {
        Engine.Reset();
        Scenes.Register();
        // Sets the non-public static _instance field to null by reflection; the tests then read
        // currentLevel, pause and profile only through MApplication.instance.
        typeof(MApplication).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        // finishScript.finish and PlayerScript.speed are static, so a finish or a speed set in an
        // earlier test would otherwise still hold; two tests set speed directly.
        finishScript.finish = false;
        PlayerScript.speed = 0;
    }

    /// <summary>
    /// Returns the n-th object, counting from 1, with exactly this name in Engine.objects order;
    /// ElementAt throws if there are fewer than n. For example, Obj("Tile(Clone)", 2) is the second
    /// tile.
    /// </summary>
    static GameObject Obj(string name, int n = 1) { return Engine.objects.Where(g => g.name == name).ElementAt(n - 1); }
    static T Get<T>(string name) { return Obj(name).GetComponent<T>(); }
    static MProfile Profile { get { return MApplication.instance.profile; } }
    static string FinishText { get { return Get<tk2dTextMesh>("FinishLabel").text; } }

    static void Level(int level)
    {
        // The level index is set before Game opens, so the scene builds that level; the 0.1 s wait
        // lets its pieces appear before any assertion.
        MApplication.instance.currentLevel = level;
        Engine.Open("Game");
        Engine.Wait(0.1f);
    }

    static void Win(int score)
    {
        // The score is set inside a frame, and then the car is moved onto the finish piece;
        // callers expect the result popup and the saved stars as soon as this returns.
        Engine.Frame(() => Get<Game>("MainCamera").recountScore(score));
        Engine.Reach(Obj("car"), Obj("FinishPiece(Clone)"));
    }

    [Fact]
    public void LevelGridOpensTheFirstTileOnlyAndStartsItsLevel()
    {
        // A nonzero level is set first so the test can show that tapping the first tile resets
        // currentLevel to 0.
        MApplication.instance.currentLevel = 5;
        Profile.setStars(0, 2);
        Engine.Open("Levels");
        Engine.Frame();
        Assert.True(Obj("Star2").activeSelf);
        Assert.False(Obj("Star3").activeSelf);
        // The 16th Number label reads "16", so the labels are numbered from 1 in object order.
        Assert.Equal("16", Obj("Number", 16).GetComponent<tk2dTextMesh>().text);
        // Tapping the second tile leaves the scene on Levels, while the first tile opens Game.
        Engine.Tap(Obj("Tile(Clone)", 2));
        Assert.Equal("Levels", Application.loadedLevelName);
        Engine.Tap(Obj("Tile(Clone)", 1));
        Assert.Equal("Game", Application.loadedLevelName);
        Assert.Equal(0, MApplication.instance.currentLevel);
        Engine.Open("Levels");
        Engine.Key(KeyCode.Escape);
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void LevelIsBuiltFromPiecesWithFuelAndFinish()
    {
        Level(0);
        var pieces = Engine.objects.Where(g => g.name == "Hills(Clone)" || g.name == "Bridge(Clone)").Select(g => g.transform.position.x);
        // Five Hills or Bridge pieces sit 50 units apart from -25 to 175; the fuel sits at 125 and
        // the finish one step past the last piece, at 225.
        Assert.Equal(new float[] { -25, 25, 75, 125, 175 }, pieces.OrderBy(x => x));
        Assert.Equal(125, Obj("Fuel(Clone)").transform.position.x);
        Assert.Equal(225, Obj("FinishPiece(Clone)").transform.position.x);
        Assert.Equal("0/10", Get<tk2dTextMesh>("Score").text);
    }

    [Fact]
    public void ScoreAddsUp()
    {
        Level(0);
        Engine.Frame(() => Get<Game>("MainCamera").recountScore(1));
        Assert.Equal("1/10", Get<MLabel>("Score").text);
    }

    [Fact]
    public void PauseStopsTimeAndResumeBringsItBack()
    {
        Level(0);
        Engine.Tap(Obj("PauseBtn"));
        Engine.Frame();
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("Pause", Get<tk2dTextMesh>("PauseLabel").text);
        // While the pause popup is up, another tap on PauseBtn is expected to return false; after
        // resume it returns true, and it still does after HidePause.
        Assert.False(Engine.Tap(Obj("PauseBtn")));
        Engine.Tap(Obj("PauseResume"));
        Assert.Equal(1, Time.timeScale);
        Assert.True(Engine.Tap(Obj("PauseBtn")));
        Engine.Frame(() => Get<Game>("MainCamera").HidePause());
        Assert.True(Engine.Tap(Obj("PauseBtn")));
        Engine.Tap(Obj("PauseMenu"));
        Assert.Equal("Menu", Application.loadedLevelName);
        // Leaving for Menu from the pause popup must restore timeScale to 1, undoing the 0 set by
        // pausing.
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void RobotTakesTheCarsPlaceAndItsButtonCoolsDown()
    {
        Level(0);
        var car = Obj("car").transform.position;
        Engine.Tap(Obj("RobotBtn"));
        Assert.False(Obj("car").activeSelf);
        Assert.True(Obj("robot").activeSelf);
        Assert.Equal(car.x, Obj("robot").transform.position.x);
        // The robot takes the car's x and is placed 1.5 units higher; a second tap during the
        // cooldown must not move it.
        Assert.Equal(car.y + 1.5f, Obj("robot").transform.position.y);
        Engine.Tap(Obj("RobotBtn"));
        Assert.Equal(car.y + 1.5f, Obj("robot").transform.position.y);
        // The button is still disabled at 4.9 s and enabled by 5.1 s, so the cooldown ends between
        // those two times.
        Engine.Wait(4.9f);
        Assert.False(Get<MButton>("RobotBtn").enable);
        Engine.Wait(0.2f);
        Assert.True(Get<MButton>("RobotBtn").enable);
        Engine.Frame(() => PlayerScript.speed = 500);
        // A speed of 500 gives an x velocity of 5 on the robot, which is speed divided by 100.
        Assert.Equal(5, Obj("robot").rigidbody2D.velocity.x);
    }

    [Fact]
    public void EmptyTankLosesTheLevel()
    {
        Level(0);
        // Oil set to 0.1 is expected to run out within the 0.2 s wait and end the level with the
        // lose text.
        Get<PlayerScript>("player1").oil = 0.1f;
        Engine.Wait(0.2f);
        Assert.True(Obj("Finish").activeSelf);
        Assert.Equal("You lose", FinishText);
    }

    [Fact]
    public void PlaneHitsCostHpOncePerHalfSecondAndZeroHpLosesLater()
    {
        Level(0);
        var player = Get<PlayerScript>("player1");
        Engine.Tap(Obj("PlaneBtn"));
        Engine.Collide(Obj("plane"), Obj("startTerrain"));
        Engine.Collide(Obj("plane"), Obj("startTerrain"));
        // hp starts at 100, and two collisions in the same instant leave 60, so only one 40-point
        // hit counts; after a 0.5 s wait the next hit takes hp from 40 to zero.
        Assert.Equal(60, player.hp);
        player.hp = 40;
        Engine.Wait(0.5f);
        Engine.Collide(Obj("plane"), Obj("startTerrain"));
        Assert.False(Obj("player1").activeSelf);
        Assert.True(Get<ParticleSystem>("Explosion(Clone)").isPlaying);
        Engine.Wait(1.9f);
        // After the explosion, the lose popup must not appear by 1.9 s but must appear by 2.1 s.
        Assert.False(Obj("Finish").activeSelf);
        Engine.Wait(0.2f);
        Assert.Equal("You lose", FinishText);
    }

    [Fact]
    public void WinFillsStarsOneASecondThenStopsTimeAndOpensTheNextLevel()
    {
        Level(0);
        Win(10);
        Assert.Equal("You win!", FinishText);
        // A full score of 10 gives 3 stars and unlocks a second level at once.
        Assert.Equal(3, Profile.getStars(0));
        Assert.Equal(2, Profile.levels);
        Engine.Wait(1.1f);
        Assert.True(Obj("Fill1").activeSelf);
        Assert.False(Obj("Fill2").activeSelf);
        // Stars fill about one per second; time keeps running at 3.1 s and has stopped by 4.2 s.
        Engine.Wait(2);
        Assert.True(Obj("Fill3").activeSelf);
        Assert.Equal(1, Time.timeScale);
        Engine.Wait(1.1f);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void CameraZoomsOutAndFollowsAndSpaceSavesAScreenshot()
    {
        // A fresh temp folder makes the screenshot the only file found there.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Level(0);
        Engine.Wait(2);
        Assert.True(Camera.main.orthographicSize >= 5.2f);
        Assert.Equal(Obj("car").transform.position.x + 4, Camera.main.transform.position.x);
        Engine.Key(KeyCode.Space);
        Assert.Single(Directory.GetFiles(Application.persistentDataPath));
    }

    [Fact]
    public void TerrainFollowsTheLevelAndCarriesTheFinishAtItsEnd()
    {
        Level(2);
        var terrain = Get<TerrainEditor2D>("LevelTerrain");
        var points = Get<EdgeCollider2D>("LevelTerrain").points;
        // Level 2 gives a terrain 400 wide with one collider point per random hill plus one,
        // ending at x 400; the finish sits 10 units past that end.
        Assert.Equal(400, terrain.Width);
        Assert.Equal("Material3", terrain.MainMaterial.name);
        Assert.Equal("Material4", terrain.CapMaterial.name);
        Assert.Equal(terrain.RndHillsCount + 1, points.Length);
        Assert.Equal(400, points.Last().x);
        Assert.Equal(410, Obj("TerrainFinish").transform.position.x);
        Assert.NotEmpty(Get<EdgeCollider2D>("startTerrain").points);
    }

    [Fact]
    public void RatePromptFitsTheViewAndSavesTheRating()
    {
        Screen.width = 720;
        Screen.height = 1280;
        Engine.Open("Menu");
        Engine.Wait(0.2f);
        // On a 720x1280 screen the prompt width must equal 70% of the world view width, to 3
        // decimals.
        Assert.Equal(0.7f * MApplication.instance.worldViewArea.width, Get<RateScript>("RatePrompt").width, 3);
        Engine.Tap(Obj("RateStar3"));
        Assert.Equal(3, Profile.rating);
        // Rating 3 lights the first three of the five lights.
        Assert.Equal(new[] { true, true, true, false, false }, Enumerable.Range(1, 5).Select(i => Obj("Light", i).renderer.enabled));
        Engine.Tap(Obj("RateStar5"));
        Assert.Equal("Your Rating:", Get<MLabel>("RateLabel").text);
        Assert.Equal(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "AppURL.txt")), Application.lastURL);
    }

    [Fact]
    public void StarsFollowTheQuarterRuleAndOnlyAWinSavesThem()
    {
        foreach (var (score, stars) in new[] { (1, 0), (5, 1), (7, 2), (8, 3) })
        {
            MApplication.instance.currentLevel = 0;
            Engine.Open("Game");
            Engine.Frame();
            // Two Bonus objects are switched off before the wait, so each round plays with two
            // fewer active bonuses; the pairs give the expected stars for each score.
            foreach (var bonus in GameObject.FindGameObjectsWithTag("Bonus").Take(2)) bonus.SetActive(false);
            Engine.Wait(0.1f);
            Win(score);
            Assert.Equal(stars, Profile.getStars(0));
        }
        Profile.levels = 5;
        Level(0);
        Engine.Frame(() => Get<PlayerScript>("player1").drown());
        Engine.Wait(2.1f);
        Assert.Equal("You lose", FinishText);
        // A loss keeps the 3 stars from the last round and the levels value of 5, and a zero-score
        // win does not lower levels either.
        Assert.Equal(3, Profile.getStars(0));
        Assert.Equal(5, Profile.levels);
        Level(0);
        Win(0);
        Assert.Equal(5, Profile.levels);
    }

    [Fact]
    public void PlaneHoldsItsHeightAboveSpeed300AndIsSafeAfterTheFinish()
    {
        Level(0);
        Engine.Tap(Obj("PlaneBtn"));
        Engine.Frame(() => PlayerScript.speed = 400);
        // Above speed 300 the plane has no gravity; at 200 its gravity returns.
        Assert.Equal(0, Obj("plane").rigidbody2D.gravityScale);
        Engine.Frame(() => PlayerScript.speed = 200);
        Assert.Equal(1, Obj("plane").rigidbody2D.gravityScale);
        Engine.Reach(Obj("plane"), Obj("FinishPiece(Clone)"));
        Engine.Collide(Obj("plane"), Obj("startTerrain"));
        // After the finish is reached, a terrain hit costs nothing, so hp stays at 100.
        Assert.Equal(100, Get<PlayerScript>("player1").hp);
    }

    [Fact]
    public void LeavingTheStoppedResultPopupBringsTimeBack()
    {
        Level(0);
        Engine.Frame(() => Get<PlayerScript>("player1").drown());
        Engine.Wait(3.5f);
        Assert.Equal(0, Time.timeScale);
        Engine.Tap(Obj("FinishReplay"));
        Assert.Equal(1, Time.timeScale);
        Engine.Wait(1);
        // Oil below 100 a second after replay shows that the new run is moving in time again.
        Assert.True(Get<PlayerScript>("player1").oil < 100);
    }

    [Fact]
    public void EscapePausesThePlayAndLeavesTheResultPopup()
    {
        Level(0);
        Engine.Key(KeyCode.Escape);
        Assert.True(MApplication.instance.pause);
        Assert.True(Obj("Pause").activeSelf);
        Engine.Tap(Obj("PauseResume"));
        Engine.Frame(() => Get<PlayerScript>("player1").drown());
        Engine.Wait(2.1f);
        Engine.Key(KeyCode.Escape);
        // Escape on the result popup leads to Levels, while during play it opens the pause popup.
        Assert.Equal("Levels", Application.loadedLevelName);
    }

    [Fact]
    public void ResizeMovesTheTilesToTheNewGrid()
    {
        Engine.Open("Levels");
        Screen.width = 1024;
        Screen.height = 768;
        Engine.Frame();
        var view = MApplication.instance.worldViewArea;
        var tile = Get<MButton>("Tile(Clone)");
        // The screen changes after the scene opens, and one frame later the first tile sits one
        // eighth of the view width in from the left edge.
        Assert.Equal(view.x + view.width / 8, tile.x, 3);
        // The grid leaves a 1.1-unit band at the top; the tile's y lies one eighth of the
        // remaining height below that band, plus 0.1.
        Assert.Equal(view.yMax - 1.1f - (view.height - 1.1f) / 8 + 0.1f, tile.y, 3);
    }
}
