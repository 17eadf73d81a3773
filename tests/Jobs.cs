/*
 * Drives Program as a player would: each test starts on a freshly loaded level 0, feeds lines
 * through Program.Play and checks what Program.Get finds afterwards; frames last 0.02 s, so 50
 * frames make a second.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// One class, so that the tests, which share the engine's static state, run one after another.
public class Jobs
{
    /// <summary>
    /// Looked up on each use, so after a reload these give the new Perso.
    /// </summary>
    static GameObject Perso => Program.Get("Perso");
    static Rigidbody2D Body => Perso.GetComponent<Rigidbody2D>();
    static Animator Animation => Perso.GetComponent<Animator>();

    /// <summary>
    /// xUnit makes a new instance per test, so every test starts from Load(0); Time.time is never
    /// reset and keeps growing across tests.
    /// </summary>
    public Jobs() => Program.Load(0);

    static void Play(params string[] lines) => Array.ForEach(lines, Program.Play);

    [Fact]
    public void BannerNamesTheLevelAndHidesASecondLater()
    {
        GameObject level = Program.Get("LevelText");
        // 45 frames are 0.9 s and 55 frames 1.1 s, bracketing the one-second mark.
        Play("45");
        Assert.Equal("Level 1", level.GetComponent<Text>().text);
        Assert.True(level.activeSelf);
        Play("10");
        Assert.False(level.activeSelf);
    }

    [Fact]
    public void RunSetsSpeedAndFacingAndStaysWhereItStops()
    {
        Play("5 right");
        Assert.Equal(2, Body.velocity.x);
        Assert.Equal(2, Perso.transform.localScale.x);
        Assert.Equal("perso_courrir", Animation.state);
        Play("5 left", "1");
        Assert.Equal(-2, Perso.transform.localScale.x);
        // A tiny leftover speed is set by hand; the test expects Perso to hold its x within 0.0001
        // over the next 50 frames.
        Body.velocity = new Vector2(0.001f, 0);
        Play("1");
        float x = Perso.transform.position.x;
        Play("50");
        Assert.Equal(x, Perso.transform.position.x, 0.0001f);
    }

    [Fact]
    public void JumpPushesUpAndUpLiftsOnlyInTheAir()
    {
        // Contacts reach Perso in a line's first frame only; up is expected to leave gravity at 1
        // after staying on sol and to set it to 10 after leaving it.
        Play("stay Perso sol", "3 up");
        Assert.Equal(1, Body.gravityScale);
        Assert.True(Body.velocity.y < 0);
        Assert.NotEqual("perso_monte", Animation.state);
        Play("3 jump");
        Assert.Equal("perso_vol", Animation.state);
        Assert.True(Body.velocity.y > 0);
        Play("exit Perso sol", "3 up");
        Assert.Equal(10, Body.gravityScale);
        Assert.Equal("perso_monte", Animation.state);
        Assert.True(Animation.bools["flotte"]);
        Play("2");
        Assert.False(Animation.bools["flotte"]);
    }

    [Fact]
    public void CameraMovesPartOfTheWayAndKeepsItsZ()
    {
        Play("10 right");
        Vector3 camera = Camera.main.transform.position;
        // The camera must lie strictly between its start at x 0 and Perso's x, with a 0.01 margin
        // on both sides.
        Assert.InRange(camera.x, 0.01f, Perso.transform.position.x - 0.01f);
        Assert.Equal(-10, camera.z);
    }

    [Fact]
    public void EaglesFlapOutOfStep()
    {
        Animator aigle = Program.Get("aigle").GetComponent<Animator>(), aigle2 = Program.Get("aigle2").GetComponent<Animator>();
        Assert.Equal("aigle_bouge", aigle2.state);
        Assert.InRange(aigle.normalizedTime, 0, 1);
        Assert.NotEqual(aigle.normalizedTime, aigle2.normalizedTime);
    }

    [Theory]
    [InlineData("enter bras pique")]
    [InlineData("hit bras sol 30")]
    [InlineData("hit bras aigle 1")]
    public void PartBreaksOffOnTheNextStepAndPersoDies(string contact)
    {
        GameObject bras = Program.Get("bras");
        // Program.Play runs the physics step before sending the contact, so a break can show only
        // in the next frame's Simulate.
        Play(contact);
        Assert.NotNull(bras.transform.parent);
        Play("1");
        Assert.Null(bras.transform.parent);
        Assert.True(bras.GetComponent<ParticleSystem>().isPlaying);
        Assert.False(Animation.enabled);
        Assert.False(Perso.GetComponents<Collider2D>()[1].enabled);
        Assert.False(Body.freezeRotation);
        Assert.Equal(10, Body.gravityScale);
    }

    [Fact]
    public void SlowLandingBreaksNothingAndAPartOffDoesNotBreakAgain()
    {
        Play("hit jambe sol 5", "1");
        Assert.True(Animation.enabled);
        // Once off, the part has no joint left: breaking it again would throw.
        Play("hit jambe aigle 1", "1", "hit jambe aigle 1", "1");
    }

    [Fact]
    public void DeathShowsTextAndRestartsOnJumpAfterHalfASecondOrAfterTenSeconds()
    {
        Play("enter bras pique", "1");
        GameObject dead = Perso;
        Assert.True(Program.Get("DieText").activeSelf);
        // This jump comes too early; 25 more frames put the second one about half a second after
        // the death, and later 490 plus 20 frames cross ten seconds with no input.
        Play("jump");
        Assert.Same(dead, Perso);
        Play("25", "jump");
        Assert.NotSame(dead, Perso);
        dead = Perso;
        Play("enter bras pique", "490");
        Assert.Same(dead, Perso);
        Play("20");
        Assert.NotSame(dead, Perso);
    }

    [Fact]
    public void TubeTakesOnlyPersoToTheNextLevel()
    {
        Play("enter tube sol");
        Assert.Equal("level1", SceneManager.GetActiveScene().name);
        StringWriter log = new();
        // The stub Debug.Log writes to the console, so redirecting it captures what is logged
        // while the next level loads.
        Console.SetOut(log);
        Play("enter tube Perso");
        Assert.Equal("Level 2", Program.Get("LevelText").GetComponent<Text>().text);
        Assert.Contains("Scene 2 loaded", log.ToString());
    }
}
