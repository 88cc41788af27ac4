using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the scenes that the start program builds through the stand-in's frame loop, in fixed steps
/// of 0.01 s game time. One class, so the tests never share the engine at the same time.
/// </summary>
public class GameTests
{
    public GameTests()
    {
        // Each scene load calls its registered builder, which makes a new script with new
        // placeholders, so no objects from an earlier test's scene are reused.
        Program.Register();
        Input.held.Clear();
        // The title test sets quit with Escape; Step never reads it, and it is cleared so each
        // test starts with it false.
        Engine.quit = false;
    }

    private static T Load<T>(string scene)
    {
        Application.LoadLevel(scene);
        // The first frame builds the scene, the second starts it.
        Engine.Step(0);
        Engine.Step(0);
        return (T)(object)Engine.current;
    }

    private static void Run(double seconds, Action eachFrame = null)
    {
        // The 1e-9 margin absorbs rounding from adding 0.01 repeatedly, so Run(0.1) takes exactly
        // 10 frames rather than sometimes 11.
        for (double end = Engine.time + seconds; Engine.time < end - 1e-9;)
        {
            // The hook runs before each step, so keys it sets are read by that frame's Update.
            eachFrame?.Invoke();
            Engine.Step(0.01);
        }
    }

    private static void Press(KeyCode key)
    {
        Input.held.Add(key);
        // The key is held for exactly one frame.
        Run(0.01);
        Input.held.Clear();
    }

    // Holds the key of each part whose sprite is not yet its target, so the round matches; with
    // match false, the left part is kept off its target instead.
    private static void Steer(Player player, bool match = true)
    {
        Input.held.Clear();
        // With match false the test flips, so Z is held while the left part is on its target,
        // which pushes it off; right and body are still steered to match.
        if ((player.leftSpriteRenderer.sprite.name != "left" + player.leftAns) == match)
        {
            Input.held.Add(KeyCode.Z);
        }
        if (player.rightSpriteRenderer.sprite.name != "right" + player.rightAns)
        {
            Input.held.Add(KeyCode.C);
        }
        if (player.bodySpriteRenderer.sprite.name != "body" + player.bodyAns)
        {
            Input.held.Add(KeyCode.X);
        }
    }

    [Fact]
    public void TitleScreenClearsScoreBlinksPromptAndStartsOrQuits()
    {
        PlayerPrefs.SetInt("Score", 7);
        var opening = Load<Opening>("OpeningScene");
        Assert.Equal(0, PlayerPrefs.GetInt("Score"));
        // The prompt should be shown at 1.95 s, hidden at 2.05 s and shown again at 3.05 s.
        Run(1.95);
        Assert.True(opening.spaceK.activeSelf);
        Run(0.1);
        Assert.False(opening.spaceK.activeSelf);
        Run(1);
        Assert.True(opening.spaceK.activeSelf);

        Press(KeyCode.Escape);
        // Quit only sets the flag and the scene keeps running, so the Space press after it still
        // loads play.
        Assert.True(Engine.quit);
        Press(KeyCode.Space);
        Assert.Equal("PlayScene", Engine.scene);
    }

    [Fact]
    public void HeldKeysStepThePartsOncePerTenthOfASecond()
    {
        var player = Load<Player>("PlayScene");
        Assert.Equal("left0", player.leftSpriteRenderer.sprite.name);
        Input.held.UnionWith(new[] { KeyCode.Z, KeyCode.X, KeyCode.C });
        // One frame with all three keys held steps right and body from 0 to 1 at once.
        Run(0.01);
        Assert.Equal("right1", player.rightSpriteRenderer.sprite.name);
        Assert.Equal("body1", player.bodySpriteRenderer.sprite.name);
        Input.held.Remove(KeyCode.X);
        Input.held.Remove(KeyCode.C);
        // Left also stepped on that first frame: it shows left1 at 0.09 s, left2 at 0.19 s and
        // wraps to left0 at 0.29 s, so each part cycles through three sprites.
        Run(0.08);
        Assert.Equal("left1", player.leftSpriteRenderer.sprite.name);
        Run(0.1);
        Assert.Equal("left2", player.leftSpriteRenderer.sprite.name);
        Run(0.1);
        Assert.Equal("left0", player.leftSpriteRenderer.sprite.name);
    }

    [Fact]
    public void MatchedRoundScoresAndRewards()
    {
        var player = Load<Player>("PlayScene");
        Assert.Equal("leftA" + player.leftAns, player.leftAnsSpriteRenderer.sprite.name);
        Assert.Equal("rightA" + player.rightAns, player.rightAnsSpriteRenderer.sprite.name);
        Assert.Equal("bodyA" + player.bodyAns, player.bodyAnsSpriteRenderer.sprite.name);
        // 9.9 s is just short of the 10 s first round, so no cracker has appeared yet.
        Run(9.9, () => Steer(player));
        Input.held.Clear();
        Assert.Null(player.crackerSpriteRenderer.sprite);

        float top = -100;
        // The highest stick y seen during the reward is compared to 1 later; by the end the stick
        // is parked at (-100, -100).
        Run(0.2, () => top = Math.Max(top, player.stickTransform.position.y));
        Assert.Equal("cracker1", player.crackerSpriteRenderer.sprite.name);
        Run(0.2);
        Assert.Equal("cracker2", player.crackerSpriteRenderer.sprite.name);
        Run(0.2);
        Assert.Equal("cracker3", player.crackerSpriteRenderer.sprite.name);
        // Cracker sprites advance every 0.2 s from 1 to 3, then return to 0 by 1.8 s after the
        // round ended.
        Run(1.2, () => top = Math.Max(top, player.stickTransform.position.y));
        Assert.Equal("cracker0", player.crackerSpriteRenderer.sprite.name);
        Assert.Equal(1, top, 0.01);
        Assert.Equal(-100, player.stickTransform.position.x);
        Assert.Equal(-100, player.stickTransform.position.y);
        Assert.False(player.scoreHome0.activeSelf);
        // The first tier marker appears 0.2 s after that.
        Run(0.2);
        Assert.True(player.scoreHome0.activeSelf);
    }

    [Fact]
    public void RoundThatDoesNotMatchScoresNothing()
    {
        var player = Load<Player>("PlayScene");
        Run(10.5, () => Steer(player, false));
        Assert.Null(player.crackerSpriteRenderer.sprite);
    }

    [Fact]
    public void RoundsLast10Then8Then5Then4Seconds()
    {
        var player = Load<Player>("PlayScene");
        var drawn = new System.Collections.Generic.List<double> { Engine.time };
        // -1 serves as a marker: any other value means a new round drew a left target, so its time
        // is logged before marking again.
        player.leftAns = -1;
        Run(79.9, () =>
        {
            if (player.leftAns != -1)
            {
                drawn.Add(Engine.time);
                player.leftAns = -1;
            }
        });
        // Each gap minus 0.1 s is rounded, so a gap of 10.1 s counts as 10; the expected list sums
        // to 75 s of rounds.
        var waits = drawn.Zip(drawn.Skip(1), (a, b) => (int)Math.Round(b - a - 0.1));
        Assert.Equal(new[] { 10, 8, 8, 8, 8, 5, 5, 5, 5, 5, 4, 4 }, waits);
    }

    [Fact]
    public void EveryTierGetsItsAwardWhenEveryRoundMatches()
    {
        var player = Load<Player>("PlayScene");
        var homes = new[] { player.scoreHome0, player.scoreHome1, player.scoreHome2, player.scoreHome3, player.scoreHome4, player.scoreHome5 };
        var scoreWhenShown = new int[6];
        int score = 0;
        string cracker = null;
        Run(79.4, () =>
        {
            Steer(player);
            // Score counts each frame where the cracker turns to cracker1, once per matched round.
            if (player.crackerSpriteRenderer.sprite?.name == "cracker1" && cracker != "cracker1")
            {
                score++;
            }
            cracker = player.crackerSpriteRenderer.sprite?.name;
            for (int i = 0; i < 6; i++)
            {
                // The score at a marker's first showing is its tier threshold.
                if (homes[i].activeSelf && scoreWhenShown[i] == 0)
                {
                    scoreWhenShown[i] = score;
                }
            }
        });
        // The thresholds are 1, 3, 5, 8, 10 and 12 matched rounds.
        Assert.Equal(new[] { 1, 3, 5, 8, 10, 12 }, scoreWhenShown);
        var award0 = player.stage0SpriteRenderer.sprite;
        var award1 = player.stage1SpriteRenderer.sprite;
        Run(0.5);
        // The award sprites are compared by reference, so any different sprite object counts as a
        // flip.
        Assert.NotEqual(award0, player.stage0SpriteRenderer.sprite);
        Assert.NotEqual(award1, player.stage1SpriteRenderer.sprite);
    }

    [Fact]
    public void PlayEndsAfter80SecondsWithTheScoreSaved()
    {
        var player = Load<Player>("PlayScene");
        // One matched round, then none, so the saved score should be 1.
        Run(10.5, () => Steer(player));
        Run(69.45, () => Steer(player, false));
        // At 79.95 s play is still on; by 80.05 s the ending has loaded.
        Assert.Equal("PlayScene", Engine.scene);
        Run(0.1);
        Assert.Equal("EndingScene", Engine.scene);
        Assert.Equal(1, PlayerPrefs.GetInt("Score"));
    }

    [Fact]
    public void ScoreScreenShowsTheTiersReachedAndFlipsItsAward()
    {
        PlayerPrefs.SetInt("Score", 8);
        var ending = Load<Ending>("EndingScene");
        var shown = new[] { ending.scoreHome0, ending.scoreHome1, ending.scoreHome2, ending.scoreHome3, ending.scoreHome4, ending.scoreHome5 }.Select(home => home.activeSelf);
        // A score of 8 reaches the first four thresholds, so four markers are shown.
        Assert.Equal(new[] { true, true, true, true, false, false }, shown);
        Assert.Equal("stagea0", ending.stage0SpriteRenderer.sprite.name);
        // stage0 should flip from stagea0 to stageb0within 0.55 s.
        Run(0.55);
        Assert.Equal("stageb0", ending.stage0SpriteRenderer.sprite.name);
        Press(KeyCode.Space);
        Assert.Equal("PlayScene", Engine.scene);
    }
}
