/*
 * Plays the game through Program.Command as a user would, then reads object state straight from
 * Engine.objects. The engine and the prefs are static, so the constructor clears the saved prefs
 * and reloads the menu; each test then starts at the menu with no stored look or best time. Tests
 * that change Time.deltaTime or Engine.buildScene either set it back or rely on the next
 * constructor. Helpers type commands, fetch components by object name and open the level.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Plays the start's scenes with typed commands, from empty prefs and the menu.
/// </summary>
public class GameTests
{
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        Program.Start();
    }

    static void Type(params string[] commands)
    {
        foreach (var command in commands)
        {
            // Calling Command directly, not through Main, lets a bad command's exception fail the
            // test.
            Program.Command(command);
        }
    }

    static T Get<T>(string name)
    {
        return Engine.objects.Find(o => o.name == name).GetComponent<T>();
    }

    static float[] Tints()
    {
        // Only the red channel is compared: an untinted button reads 1 and a tinted one 0.55.
        return new[] { "ball1", "ball2", "ball3" }.Select(n => Get<Image>(n).color.r).ToArray();
    }

    // Clicks play and runs the level's first frame.
    static moveNeu Level()
    {
        // The click frame only requests the level, which Engine.Run loads at that frame's end; the
        // following frame runs the level scripts' Start.
        Type("click play", "frames 1");
        return Get<moveNeu>("ball");
    }

    [Fact]
    public void PickingALookStoresItAndTintsOnlyThatButton()
    {
        Type("click ball2");
        Assert.Equal(2, PlayerPrefs.GetInt("ball"));
        Assert.Equal(new[] { 1f, 0.55f, 1f }, Tints());
        var select = Get<AudioSource>("SFXSelect");
        Assert.True(select.isPlaying);

        select.Stop();
        // The select sound's object carries none of the tags b1 to b3, so handling it neither
        // changes the stored look nor plays the sound.
        Get<click>("play").ButtonHandle(select.gameObject);
        Assert.Equal(2, PlayerPrefs.GetInt("ball"));
        Assert.False(select.isPlaying);
    }

    [Fact]
    public void MenuTintsTheStoredLook()
    {
        Type("frames 1");
        Assert.Equal(new[] { 1f, 1f, 1f }, Tints());
        PlayerPrefs.SetInt("ball", 3);
        Program.Start();
        Type("frames 1");
        Assert.Equal(new[] { 1f, 1f, 0.55f }, Tints());
    }

    [Fact]
    public void HoverPlaysSelectAndTintsThePlayControl()
    {
        Type("enter play");
        Assert.True(Get<AudioSource>("SFXSelect").isPlaying);
        Assert.Equal(150 / 255f, Get<RawImage>("play").color.r);
        Type("exit play");
        Assert.Equal(1f, Get<RawImage>("play").color.r);
    }

    [Fact]
    public void ClickingPlayStartsTheLevel()
    {
        // Fetched before the click, because the load at the end of the click frame replaces the
        // menu's objects; the sound is started during that frame.
        var sound = Get<AudioSource>("SFXSelect2");
        Type("click play");
        Assert.True(sound.isPlaying);
        Assert.NotNull(GameObject.Find("ball"));
    }

    [Fact]
    public void BallWearsTheStoredLook()
    {
        Assert.Equal("default", Level().GetComponent<MeshRenderer>().material.name);
        var looks = new[] { "rub", "pl2", "pl3" };
        for (int i = 1; i <= 3; i++)
        {
            PlayerPrefs.SetInt("ball", i);
            Program.Start();
            Assert.Equal(looks[i - 1], Level().GetComponent<MeshRenderer>().material.name);
        }
    }

    [Fact]
    public void DirectionKeysPushTheBall()
    {
        var ball = Level();
        Type("frames 5 A W");
        Assert.True(ball.moving && ball.rb.velocity.x < 0 && ball.rb.velocity.z > 0);
        Type("frames 10 D S");
        Assert.True(ball.rb.velocity.x > 0 && ball.rb.velocity.z < 0);
        Type("frames 1");
        Assert.False(ball.moving);
        // At twice the frame rate the keys push as hard over the same time.
        float z = ball.rb.velocity.z;
        // Halving the frame makes 10 frames last 0.1 s, so W should add speed times 0.1, which is
        // 0.5 at speed 5. deltaTime is restored before the frame that is checked.
        Time.deltaTime = 0.01f;
        Type("frames 10 W");
        Time.deltaTime = 0.02f;
        Type("frames 1");
        Assert.Equal(z + ball.speed * 0.1f, ball.rb.velocity.z, 3);
    }

    [Fact]
    public void BallJumpsTwiceUntilItLands()
    {
        var ball = Level();
        // Five frames let the ball settle on the ground before each press, and Run releases keys
        // after each command, so every Space is a fresh press.
        Type("frames 5", "frames 1 Space", "frames 5", "frames 1 Space");
        Assert.Equal(2, ball.jumps);
        float rising = ball.rb.velocity.y;
        Type("frames 1 Space");
        Assert.True(ball.rb.velocity.y < rising);
        Type("frames 150");
        Assert.True(ball.isGrounded);
        Assert.Equal(0, ball.jumps);

        // Rolling off the side of the strip leaves one jump.
        ball.transform.position = new Vector3(1.9f, 1, 0);
        ball.rb.velocity = new Vector3(3, 0, 0);
        Type("frames 10");
        Assert.False(ball.isGrounded);
        Type("frames 1 Space");
        Assert.Equal(2, ball.jumps);
        Assert.True(ball.rb.velocity.y > 0);
    }

    [Fact]
    public void ItemIsCountedHiddenAndRemoved()
    {
        var ball = Level();
        ball.collected = 29;
        // The ball starts flush against item1, both edges at z 0.5, so a few frames of W make them
        // overlap.
        Type("frames 3 W");
        Assert.True(Get<ParticleSystem>("item1").isEmitting);
        Assert.True(Get<AudioSource>("SFXItem").isPlaying);
        Assert.Equal("Collected: 30 / 30", Get<TMP_Text>("collected").text);
        Assert.Equal(Color.green, Get<TMP_Text>("collected").color);
        Assert.False(Get<Renderer>("item1").enabled);
        Assert.False(Get<BoxCollider>("item1").enabled);
        Type("frames 160");
        Assert.DoesNotContain(Engine.objects, o => o.name == "item1");
    }

    [Fact]
    public void SwitchShowsItsPlatformOnce()
    {
        // At z 5 the unit ball (y 0.5 to 1.5) already overlaps the trigger of switch s1 (y 0.5 to
        // 1), with no movement needed.
        Level().transform.position = new Vector3(0, 1, 5);
        Type("frames 1");
        var s1 = Get<switchHandle>("s1");
        Assert.True(s1.pressed);
        Assert.Equal(0.25f, s1.transform.position.y);
        Assert.Equal(Color.green, s1.GetComponent<Renderer>().material.color);
        Assert.True(Get<Transform>("d1").gameObject.activeSelf);
        var sound = Get<AudioSource>("switchsound");
        Assert.True(sound.isPlaying);
        sound.Stop();
        Type("frames 2");
        Assert.False(sound.isPlaying);
    }

    [Fact]
    public void TimerCountsAndBestTimeShows()
    {
        Level();
        Type("frames 49");
        // The level's first frame plus 49 more makes 50 frames of 0.02 s, so the timer reads 1.00.
        Assert.Equal("1.00", Get<TMP_Text>("currentTime").text);
        Assert.Equal("-", Get<TMP_Text>("bestTime").text);
        PlayerPrefs.SetFloat("besttime", 12.5f);
        Program.Start();
        Level();
        Assert.Equal("12.50", Get<TMP_Text>("bestTime").text);
    }

    [Fact]
    public void GoalWinsOnlyWithAllItems()
    {
        var ball = Level();
        ball.collected = 29;
        // At y 1.05 the ball's bottom is 0.05 above the goal's top at 0.5, so it falls onto the
        // goal within a few frames.
        ball.transform.position = new Vector3(0, 1.05f, 38);
        Type("frames 5");
        Assert.True(ball.isGrounded);
        Assert.False(Get<AudioSource>("win").isPlaying);

        ball.collected = 30;
        ball.transform.position = new Vector3(0, 1.05f, 38);
        Type("frames 5");
        Assert.True(Get<AudioSource>("win").isPlaying);
        Assert.False(Get<AudioSource>("track").isPlaying);
        float best = PlayerPrefs.GetFloat("besttime");
        Assert.True(best > 0);
        Assert.Equal(best.ToString("F2"), Get<TMP_Text>("bestTime").text);
        Type("frames 160");
        Assert.NotNull(GameObject.Find("play"));

        // A stored lower time stays; a higher one is replaced.
        foreach (var stored in new[] { 0.01f, 99f })
        {
            PlayerPrefs.SetFloat("besttime", stored);
            Program.Start();
            ball = Level();
            ball.collected = 30;
            ball.transform.position = new Vector3(0, 1.05f, 38);
            Type("frames 5");
            // This holds only when the stored 99 was beaten; the stored 0.01 must survive a slower
            // run.
            Assert.Equal(stored == 99f, PlayerPrefs.GetFloat("besttime") < stored);
        }
    }

    [Fact]
    public void FallRestartsTheLevelAndRGoesToMenu()
    {
        var ball = Level();
        Type("frames 10");
        ball.transform.position = new Vector3(0, -3, 0);
        // The reload requested in the first frame takes effect at that frame's end, so the second
        // frame is the new level's first: a new ball and a timer of one frame, 0.02.
        Type("frames 1", "frames 1");
        Assert.NotSame(ball, Get<moveNeu>("ball"));
        Assert.Equal("0.02", Get<TMP_Text>("currentTime").text);
        Type("frames 1 R");
        Assert.NotNull(GameObject.Find("play"));
    }

    [Fact]
    public void FreeFlyMovesByKeysWithoutPhysics()
    {
        var ball = Level();
        Type("frames 1 G");
        Assert.True(ball.rb.isKinematic);
        var start = ball.transform.position;
        // With the body kinematic, physics applies no gravity and lets it pass through solid
        // boxes, so only the keys move it.
        Type("frames 5 E");
        float high = ball.transform.position.y;
        Assert.True(high > start.y);
        Type("frames 2 Q", "frames 3 D");
        Assert.True(ball.transform.position.y < high);
        Assert.True(ball.transform.position.x > start.x);
        // Each command releases its keys, so this G is a fresh press that turns free fly off
        // again.
        Type("frames 1 G");
        Assert.False(ball.rb.isKinematic);
    }

    [Fact]
    public void CameraFollowsAtPinnedHeight()
    {
        Level().transform.position = new Vector3(1, 4, 6);
        Type("frames 1");
        // x and z are the ball's plus the offset (1+0 and 6-5), but y is 3.5 rather than the
        // ball's height of about 4 plus 2.
        Assert.Equal("(1.00, 3.50, 1.00)", Get<Transform>("camera").position.ToString());
    }

    [Fact]
    public void DustEmitsUnderTheRollingBallOnly()
    {
        var ball = Level();
        var dust = Get<ParticleSystem>("dust");
        Type("frames 5 W");
        Assert.True(dust.isEmitting);
        // The dust sits 0.5 below the ball's centre, at the bottom of its unit box.
        Assert.Equal((ball.transform.position - new Vector3(0, 0.5f, 0)).ToString(), dust.transform.position.ToString());
        Type("frames 1");
        Assert.False(dust.isEmitting);
        Type("frames 3 W Space");
        Assert.False(dust.isEmitting);
    }

    [Fact]
    public void OlderControllerJumpsTwiceAndCapsSpeed()
    {
        // A scene builder that makes only a 20 by 20 ground and a ball with the move script; the
        // next test's constructor calls Program.Start, which restores the usual builder.
        Engine.buildScene = name =>
        {
            new GameObject("ground") { tag = "ground" }.AddComponent<BoxCollider>().size = new Vector3(20, 1, 20);
            var body = new GameObject("ball");
            body.transform.position = new Vector3(0, 1, 0);
            body.AddComponent<BoxCollider>();
            body.AddComponent<Rigidbody>();
            body.AddComponent<move>();
        };
        Engine.Load("SampleScene");
        var ball = Get<move>("ball");
        Type("frames 5", "frames 1 Space", "frames 5", "frames 1 Space", "frames 1 Space");
        Assert.Equal(2, ball.jumps);
        Type("frames 200");
        Assert.True(ball.isGrounded);
        Type("frames 1 Space", "frames 5", "frames 1 Space");
        Assert.Equal(2, ball.jumps);

        Type("frames 200");
        var rb = ball.GetComponent<Rigidbody>();
        rb.velocity = new Vector3(5, 0, 0);
        Type("frames 1");
        // A speed of 5 is brought down to 2 within one frame.
        Assert.Equal(2f, rb.velocity.x, 3);
    }
}
