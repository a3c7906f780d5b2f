using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The parts a level's design holds (Level<N> scenes have none here): each built in a loaded level scene as the
// scene file would hold it, then reached by the contact (touch) or the call its code handles.
public class LevelPartsTests
{
    readonly List<string> events = new List<string>();
    GameObject ball;

    // level 8's scene with its camera and the player's ball
    void InLevel()
    {
        TestGame.Boot();
        SceneNavigator.GotoLevel(8, false);
        Commands.Run("wait 0.5");
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        ball = new GameObject("Ball") { tag = "Player" };
        ball.AddComponent<Rigidbody2D>();
        ball.AddComponent<CircleCollider2D>();
    }

    // records each dispatch of these events as name or name=data
    void Listen(params string[] names)
    {
        foreach (var n in names)
            Reg.EventDispatcher.AddEventListener<AppEvent>(n, e => events.Add(n + (e.GetType().GetField("data")?.GetValue(e) is object d ? "=" + d : "")));
    }

    static void Set(object owner, string field, object value) =>
        owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(owner, value);

    [Fact]
    public void J44_PortalTakesTheBallOnceAndEndsTheGame()
    {
        InLevel();
        var trail = Host.Spawn<TrailRenderer>("Trail", new GameObject("BallEffect_Fire").transform);
        trail.transform.parent.SetParent(ball.transform, false);
        trail.time = 1;
        Host.Spawn<Portal>("Portal");
        Listen("entery_portal", "game_over");
        Commands.Run("touch Portal Ball");
        Commands.Run("touch Portal Ball");
        Commands.Run("wait 1");
        Assert.Equal(new[] { "entery_portal", "game_over=True" }, events);
        Assert.Equal((0f, 0f), (ball.transform.localScale.x, trail.time));
    }

    [Fact]
    public void J44_PlatformerTellsWhenTheBallIsOnIt()
    {
        InLevel();
        var platform = Host.Spawn<Platformer>("Platformer");
        Listen("ball_touch_platformer");
        Commands.Run("touch Platformer Ball");
        platform.SendMessage("OnCollisionExit2D", new Collision2D(ball));
        Assert.Equal(new[] { "ball_touch_platformer=True", "ball_touch_platformer=True", "ball_touch_platformer=False" }, events);
    }

    static Sprite[] Sprites(string name) => new[] { new Sprite { name = name + "0" }, new Sprite { name = name + "1" } };

    // a zone pulling up (-1) or down (1), its sprites set before it wakes, as the level's prefab has them
    static GravityZone Zone(string name, float scale)
    {
        var holder = new GameObject(name + "Holder");
        holder.SetActive(false);
        var zone = Host.Spawn<GravityZone>(name, holder.transform);
        Set(zone, "gravityScale", scale);
        foreach (var f in new[] { "bgSprite", "topSprite", "bottomSprite" }) Set(zone, f, Sprites(f));
        holder.SetActive(true);
        return zone;
    }

    static string Look(GravityZone zone) => zone.transform.Find("bgRenderer").GetComponent<SpriteRenderer>().sprite.name + " "
        + zone.transform.Find("flagRenderer").GetComponent<SpriteRenderer>().sprite.name;

    [Fact]
    public void J44_GravityZoneTurnsGravityAndLightsTheZonesPullingTheSameWay()
    {
        InLevel();
        GravityZone up = Zone("Up", -1), up2 = Zone("Up2", -1), down = Zone("Down", 1);
        Assert.Equal("bgSprite0 topSprite0", Look(up));
        Listen("change_gravity_scale");
        Commands.Run("touch Up Ball");
        Assert.Equal(new[] { "change_gravity_scale=-1" }, events);
        Assert.Equal(new[] { "bgSprite1 topSprite1", "bgSprite1 topSprite1", "bgSprite0 bottomSprite0" }, new[] { up, up2, down }.Select(Look));
    }

    [Fact]
    public void J44_ACaughtCoinFloatsAwayOnItsCanvasAndHides()
    {
        InLevel();
        var coin = Host.Spawn<TargetCoin>("Coin");
        var other = Host.Spawn<TargetCoin>("Coin2");
        Commands.Run("wait 0.1");
        Reg.EventDispatcher.DispatchEventWith("catch_coin", coin.gameObject);
        var canvas = Object.FindObjectsOfType<CoinCanvas>().Single(c => c.name == "coinCanvasPrefab(Clone)");
        Assert.False(coin.gameObject.activeSelf);
        Assert.True(other.gameObject.activeSelf);
        Commands.Run("wait 0.5");
        Assert.True(canvas.Coin.color.a < 1 && canvas.Coin.transform.position.y > 0);
        Commands.Run("wait 0.6");
        Assert.True(canvas == null);
    }

    [Theory]
    [InlineData(StarType.Halo, "StarEffect_Halo(Clone)")]
    [InlineData(StarType.Default, null)]
    public void J44_StarsManagerSwapsTheStarForItsEffect(StarType type, string effect)
    {
        InLevel();
        var star = Host.Spawn<TargetStar>("Target");
        new GameObject("Star").transform.SetParent(star.transform, false);
        new GameObject("StarEffect_Old").transform.SetParent(star.transform, false);
        StarsManager.Instance.SetupStarEffect(star.gameObject, type);
        Commands.Run("wait 0.1");
        Assert.Equal(new[] { effect }.Where(e => e != null), Enumerable.Range(0, star.transform.childCount).Select(i => star.transform.GetChild(i))
            .Where(t => t.name != "Star").Select(t => t.name));
        Assert.False(star.transform.Find("Star").gameObject.activeSelf);
    }

    [Theory]
    [InlineData(50, 0.825f, "83")]    // under the 3-star length
    [InlineData(150, 0.495f, "50")]   // between the 3- and 2-star lengths
    [InlineData(300, 0.165f, "17")]   // over the 2-star length
    [InlineData(500, 0f, "0")]        // twice the 2-star length and more
    public void J44_StarProgressFollowsTheLineLength(int length, float value, string percent)
    {
        InLevel();
        var progress = Host.Spawn<StarProgress>("StarProgress");
        progress.SetTargetLength(200, 100);
        progress.UpdateLineLength(length);
        Assert.Equal(value, progress.transform.Find("slider").GetComponent<Slider>().value, 3);
        Assert.Contains($"progressText \"{percent} %\"", Commands.Run("dump"));
    }

    [Fact]
    public void J44_BlockSpawnerLaysEachChallengeObstacleAndTheBoardsMove()
    {
        InLevel();
        Reg.ScreenSize = new Vector2(3, 8);
        var stage = BlockSpawner.GetStageDifficulity(1);
        Assert.Equal(new[] { 0, 1, 2, 3, 0, 0, 0, 1, 1, 2 }, stage.Take(4).Concat(stage.Skip(4).OrderBy(d => d)));
        var spawner = Host.Spawn<BlockSpawner>("BlockSpawner");
        spawner.transform.Find("translatePrefab").gameObject.AddComponent<Rigidbody2D>();
        spawner.Init(Host.Spawn<ChallengeBall>("ChallengeBall"));
        Assert.Null(spawner.Spawn(0, true));
        foreach (var d in new[] { 1, 2, 3 })
            Assert.All(spawner.Spawn(d, true), b => Assert.Equal(spawner.transform, b.transform.parent));
        var boards = spawner.Spawn(4, false).Select(b => b.GetComponent<VerticalTranslate>()).ToList();
        Assert.Equal(new[] { (1.5f, 1f, 1f, 4f), (1.5f, -1f, -4f, -1f) }, boards.Select(b => (b.transform.position.x, b.transform.position.y, b.min, b.max)));
        Commands.Run("wait 0.1");
        Assert.Equal(new[] { 3f, -3f }, boards.Select(b => b.GetComponent<Rigidbody2D>().velocity.y));
    }

    [Fact]
    public void J44_MovingPlatformsTurnAtTheirBoundsStopAndWait()
    {
        InLevel();
        var slider = Host.Spawn<HorizontalRelativeTranslate>("Slider");
        slider.transform.position = new Vector3(2, 0, 0);
        (slider.min, slider.max) = (-1, 1);
        var lift = Host.Spawn<VerticalRelativeIntervalTranslate>("Lift");
        lift.gameObject.AddComponent<Rigidbody2D>();
        (lift.upDirect, lift.distance, lift.timeInterval, lift.speed) = (true, 3, 1, 2);
        Commands.Run("wait 0.5");
        var body = slider.GetComponent<Rigidbody2D>();
        Assert.Equal((5f, 0f), (body.velocity.x, lift.GetComponent<Rigidbody2D>().velocity.y));
        slider.transform.position = new Vector3(3.1f, 0, 0);
        lift.transform.position = new Vector3(0, 0.5f, 0);
        Commands.Run("wait 0.6");
        Assert.Equal((-5f, 2f), (body.velocity.x, lift.GetComponent<Rigidbody2D>().velocity.y));
        lift.transform.position = new Vector3(0, 3, 0);
        slider.StopTranslate();
        Commands.Run("wait 0.1");
        Assert.Equal((0f, -2f), (body.velocity.x, lift.GetComponent<Rigidbody2D>().velocity.y));
        slider.StartTranslate();
        Commands.Run("wait 0.1");
        Assert.Equal(-5f, body.velocity.x);
    }

    [Fact]
    public void J44_PenTiltsWithTheLineLength()
    {
        InLevel();
        var pen = Host.Spawn<Pen>("Pen");
        pen.UpdateLineLength(1);
        Commands.Run("wait 0.2");
        Assert.Equal(20f, pen.transform.eulerAngles.z, 3);
        pen.UpdateLineLength(0);
        Commands.Run("wait 0.2");
        Assert.Equal(5f, pen.transform.eulerAngles.z, 3);
    }

    [Fact]
    public void J44_LevelMaskSpotsTheTargetThenShowsTheHintButton()
    {
        InLevel();
        var level = new GameObject("Level");
        var target = new GameObject("Target");
        target.transform.SetParent(level.transform, false);
        target.transform.position = new Vector3(1, 2, 0);
        var ui = new GameObject("LevelUI").transform;
        foreach (var part in new[] { "NavBar", "HintButton", "ShadowMask" })
        {
            var child = new GameObject(part).transform;
            child.SetParent(ui, false);
            ui = child;
        }
        LevelSceneMaskAnim.SetupMask(null, level, ui.root.gameObject);
        Commands.Run("wait 0.1");
        var mask = GameObject.Find("LevelSceneMask(Clone)").transform;
        Assert.Equal(target.transform.position, mask.Find("StarMask").position);
        Assert.False(ui.gameObject.activeSelf);
        Commands.Run("wait 1.3");
        Assert.Equal((false, true), (mask.gameObject.activeSelf, ui.gameObject.activeSelf));
    }

    // a part of the level's design: a sprite of that shape, under parent
    static GameObject Part(string name, string sprite, Transform parent, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.SetParent(parent, false);
        if (sprite != null) go.AddComponent<SpriteRenderer>().sprite = new Sprite { name = sprite };
        return go;
    }

    [Fact]
    public void J44_GameSceneSkinColoursTheLevelsObstaclesButNotTheBallGoalOrBounces()
    {
        InLevel();
        var level = new GameObject("Level").transform;
        Part("Wall", "Square", Part("Group", null, level).transform);
        Part("Box", "Circle", level).AddComponent<Rigidbody2D>();
        Part("Spring", "Circle", level).AddComponent<Bounce>();
        Part("Hero", "Circle", level, "Player");
        Part("Goal", "Square", level, "Finish");
        var shape = Part("Blob", "Blob", level).AddComponent<Shapes2D.Shape>();
        shape.settings.fillColor = new Color(1, 0, 0, 1);
        Part("Deco", "Star", level);
        Host.Spawn<GameSceneSkin>("GameSceneSkin");
        Commands.Run("wait 0.1");
        Assert.Equal(new[] { "Blob StaticObstacle", "Box DynamicObstacle", "Wall StaticObstacle" },
            Object.FindObjectsOfType<SceneSkinColorObserver>().Select(o => o.name + " " + o.ColorType).OrderBy(s => s));
        Assert.Equal(Color.white, shape.settings.fillColor);
    }

    [Fact]
    public void J44_SceneSkinBackgroundKeepsOneBackgroundAcrossSkinChanges()
    {
        InLevel();
        var bg = Host.Spawn<SceneSkinBgObserver>("Background");
        bg.gameObject.AddComponent<SpriteRenderer>();
        Commands.Run("wait 0.1");
        SceneSkinManager.Instance.SelectSkin(SceneSkinType.Sky, true);
        SceneSkinManager.Instance.SelectSkin(SceneSkinType.Candy, true);
        Assert.Equal(1, bg.transform.childCount);
        Assert.Equal("bg_candy", bg.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite.name);
    }
}
