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
}
