/*
 * Plays the sample scene frame by frame through Engine.Frame with chosen keys held, and checks
 * movement, sprite facing, animator flags, the camera, the pickup labels, the win, lose and pause
 * panels and the time scale. The constructor releases the keys, resets the time scale and rebuilds
 * the scene, because Engine, Input and Time are static and the previous test leaves them changed.
 * A frame's keys are read in Update after that frame's FixedUpdate, so they move the player on the
 * next frame, by 0.1 per axis per step.
 */
using UnityEngine;
using Xunit;
using static SampleScene;

// One class, so the tests run one at a time on the engine's shared state.
public class SampleSceneTests
{
    public SampleSceneTests()
    {
        // Without this, a key the last test held at its end would still count as held, and this
        // test's first press of it would not be a key-down.
        Engine.Frame(); // lets go of the keys that the last test held
        // Win, lose and pause set it to 0, and loading a scene does not reset it.
        Time.timeScale = 1;
        SampleScene.Load();
    }

    private static void Play(int frames, params string[] keys)
    {
        for (int i = 0; i < frames; i++) Engine.Frame(keys);
    }

    private static string Labels => string.Join(" ", System.Array.ConvertAll(labels, label => label.text));

    [Fact]
    public void WalkMovesThePlayerAStepAFrameAndFlipsItsSprite()
    {
        SpriteRenderer sprite = player.GetComponent<SpriteRenderer>();
        Play(3, "d"); // a frame's keys move it on the next physics step
        Assert.Equal(0.2f, player.transform.position.x, 5);
        Assert.True(player.GetComponent<Animator>().GetBool("Input"));
        Play(1, "left");
        Assert.True(sprite.flipX);
        Play(1, "w", "right");
        Assert.False(sprite.flipX);
        Play(1);
        // Frame 4 applies d and frame 5 applies left, which leaves x at 0.2; the w and right read
        // in frame 5 then move it by 0.1 on both axes.
        Assert.Equal(0.3f, player.transform.position.x, 5); // a diagonal step
        Assert.Equal(0.1f, player.transform.position.y, 5);
        Assert.False(player.GetComponent<Animator>().GetBool("Input"));
    }

    [Fact]
    public void CameraFollowsThePlayerAtItsOwnDepth()
    {
        Play(6, "d", "w");
        Assert.Equal(player.transform.position + new Vector3(0, 0, -10), camera.transform.position);
    }

    [Fact]
    public void GuardPatrolsItsWaypointsAndWrapsFacingTheNextOne()
    {
        NPCMovement patrol = guard.GetComponent<NPCMovement>();
        Play(26);
        Assert.Equal(-2f, guard.transform.position.x, 4);
        Assert.Equal(1, patrol.currentWaypointIndex);
        Assert.True(guard.GetComponent<Animator>().GetBool("Input"));
        Play(140);
        // Index 0 with scale x -1 means the guard reached (3,4), wrapped to the first waypoint and
        // turned back.
        Assert.Equal(0, patrol.currentWaypointIndex);
        Assert.Equal(new Vector3(-1, 1, 1), guard.transform.localScale);
        Assert.True(guard.transform.position.x < 3);
    }

    [Fact]
    public void GuardSpriteFacesAndAnimatesFromItsStep()
    {
        SpriteRenderer sprite = guard.GetComponent<SpriteRenderer>();
        Play(170); // past the waypoint on the right, walking left
        Assert.True(sprite.flipX);
        Assert.True(guard.GetComponent<Animator>().GetBool("Input"));
        Play(160);
        Assert.False(sprite.flipX);
    }

    [Fact]
    public void GuardSpotsThePlayerInItsTriggerAndChasesWithoutCatching()
    {
        // The sight trigger counts the player as inside once the two centres are less than 2.5
        // apart: its radius 2 plus the player's 0.5.
        Play(27, "w");
        NPCMovement patrol = guard.GetComponent<NPCMovement>();
        Assert.Same(player.transform, patrol.waypoint[0]);
        Assert.Equal(0, patrol.currentWaypointIndex);
        Assert.False(loser.activeSelf);
    }

    [Fact]
    public void GuardCatchesThePlayerAndEnterRestarts()
    {
        Play(28, "w");
        Play(40);
        Assert.True(loser.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        // The reload runs at the end of this frame, and the time scale is back to 1 only after the
        // next frame.
        Play(1, "return");
        Assert.False(loser.activeSelf);
        Assert.Equal(new Vector3(0, 0, 0), player.transform.position);
        Play(1);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ThreePickupsStrikeTheLabelsAndWin()
    {
        foreach (int steps in new[] { 21, 20, 20 })
        {
            // The first 21 'd' frames make 20 steps, to x 2.0 on the first item; the space frame
            // still applies the held step, to 2.1, so each later run of 20 frames reaches 4.0 and
            // then 6.0.
            Play(steps, "d");
            Play(1, "space");
        }
        Assert.Equal("<s>Fire</s> <s>Electricity</s> <s>Drill</s>", Labels);
        Assert.True(winner.activeSelf);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void SpaceCountsOncePerPressAndOnlyOnAnItem()
    {
        // At the origin the nearest item, at x 2, is farther than 1.0, the sum of both radii, so
        // there is no contact.
        Play(1, "space");
        Assert.Equal("Fire Electricity Drill", Labels);
        Play(21, "d");
        // Held over two frames, space is a key-down only on the first.
        Play(2, "space");
        Assert.Equal("<s>Fire</s> Electricity Drill", Labels);
    }

    [Fact]
    public void EnterPausesWithNoPhysicsAndEnterResumes()
    {
        Play(1, "return");
        Assert.True(pauseMenu.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Vector3 guardAt = guard.transform.position;
        // With timeScale 0 the engine skips FixedUpdate and contacts, so neither body moves.
        Play(5, "d");
        Assert.Equal(new Vector3(0, 0, 0), player.transform.position);
        Assert.Equal(guardAt, guard.transform.position);
        Play(1, "return");
        Assert.False(pauseMenu.activeSelf);
        Assert.Equal(1f, Time.timeScale);
    }
}
