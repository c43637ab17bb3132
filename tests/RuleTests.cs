/*
 * Each test pins one threshold or branch, often by probing just either side of it. These include
 * how long W must be held, how lives fall and refill, when the guts dialog restarts, where the
 * camera stops, when boss hits count and gems drop, and which way each slime turns. Like JobTests,
 * these tests work only through Session's commands.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

// The rules and branches that the jobs rest on.
public class RuleTests : Session
{
    /// <summary>
    /// Returns the player body's vertical speed, which is above 0 only once a jump has fired.
    /// </summary>
    static float Rise() => Vector("playerSim", "Rigidbody2D.velocity")[1];

    [Fact]
    public void TapOfWDoesNotJumpAndLongerHoldJumpsHigher()
    {
        // A 4-step hold releases no jump, while a 6-step hold does. After landing and 20 steps, a
        // 15-step hold must rise faster than the 6-step one.
        Run("hold W 4", "wait 2");
        Assert.Equal(0, Rise());
        Run("hold W 6", "wait 2");
        float shortJump = Rise();
        Run("collision enter ground", "wait 20", "hold W 15", "wait 2");
        Assert.True(shortJump > 0 && Rise() > shortJump, shortJump + " then " + Rise());
    }

    [Fact]
    public void HeartsShowEachLifeAndTrapsRespawnAndLosingAtZeroReloads()
    {
        Assert.Equal("hearts3", Get("hearts", "Image.sprite"));
        foreach (string hearts in new[] { "hearts2", "hearts1", "hearts0" })
        {
            // The player first walks 5 steps, so a respawn is visible. Each trap contact then
            // drops one heart and puts the body back at (-200, 0).
            Run("hold D 5", "trigger stay trap");
            Assert.Equal(hearts, Get("hearts", "Image.sprite"));
            Assert.Equal(new float[] { -200, 0 }, Vector("playerSim", "Rigidbody2D.position"));
        }
        Assert.Equal("spikeDamage", Get("playerSim", "AudioSource.clip"));
        // A trap contact with no hearts left reloads scene 0, and one step later the hearts are
        // full again.
        Assert.Equal("scene 0\n", Run("trigger stay trap"));
        Run("wait 1");
        Assert.Equal("hearts3", Get("hearts", "Image.sprite"));
    }

    [Fact]
    public void HeartIsLeftAloneAtThreeAndEnemyHitsWait90Steps()
    {
        // At full health a heart pickup is left in the scene and lives stay at 3.
        Run("trigger enter heart");
        Assert.True(Exists("heart"));
        Assert.Equal("3", Get("player", "charHealth.can"));
        // A second slime contact 90 steps after the first is ignored, while one step later a
        // contact takes the next life.
        Run("trigger stay slimeSim", "wait 90", "trigger stay slimeSim");
        Assert.Equal("2", Get("player", "charHealth.can"));
        Run("wait 1", "trigger stay slimeSim");
        Assert.Equal("1", Get("player", "charHealth.can"));
    }

    [Fact]
    public void SpaceAwayFromGutsDoesNothingAndTalkStartsAgainAfterItCloses()
    {
        // Space away from guts opens nothing. Inside the trigger, four spaced presses run through
        // the dialog and close it, and a fifth opens it again at its first line.
        Run("hold Space 1");
        Assert.Equal("False", Get("TEXTALL", "active"));
        Run("trigger enter guts");
        for (int space = 0; space < 4; space++)
        {
            Run("wait 1", "hold Space 1");
        }
        Assert.Equal("False", Get("TEXTALL", "active"));
        Run("wait 1", "hold Space 1");
        Assert.Equal("True", Get("TEXTALL", "active"));
        Assert.StartsWith("Greetings traveller", Get("textReversed", "Text.text"));
    }

    [Fact]
    public void CameraStaysInsideMapLimits()
    {
        // After 70 steps left, the player is past -100 but the camera stops at x -100. A jumper
        // launch lifts it to exactly 400, where it stops.
        Run("hold A 70");
        Assert.True(Vector("player", "position")[0] < -100);
        Assert.Equal(-100, Vector("camera", "position")[0]);
        Run("collision stay jumper", "wait 60");
        Assert.Equal(400, Vector("camera", "position")[1]);
    }

    [Fact]
    public void BossIgnoresHitsInGraceAndWhileGemmedDropsGemsUnder700And400And100AndLeavesUnder0()
    {
        var gems = new List<int>();
        string printed = "";
        // Hitting continues until scene 1 is printed. Each hit after the 111-step wait takes 40 to
        // 74, the bounds widened by 0.1 for float error, and an immediate second touch changes
        // nothing.
        while (!printed.Contains("scene 1"))
        {
            float before = BossHp();
            printed = HitBoss();
            float after = BossHp();
            if (printed.Contains("scene 1"))
            {
                break;
            }
            Assert.InRange(before - after, 39.9f, 74.1f);
            Run("trigger enter boss");
            Assert.Equal(after, BossHp());
            if (Exists("gem(Clone)"))
            {
                // The gem is matched to the first line that the hit crossed. For example, HP going
                // from 720 to 680 crosses 700.
                gems.Add(new[] { 700, 400, 100 }.First(line => before >= line && after < line));
                // The gem appears at x 168 on either side. A hit while it exists does nothing, and
                // it is touched until it is gone.
                Assert.Equal(168, System.Math.Abs(Vector("gem(Clone)", "position")[0]));
                HitBoss();
                Assert.Equal(after, BossHp());
                while (Exists("gem(Clone)"))
                {
                    Run("trigger enter gem(Clone)");
                }
            }
        }
        // Exactly one gem must drop for each of 700, 400 and 100, in that order.
        Assert.Equal(new[] { 700, 400, 100 }, gems);
    }

    [Fact]
    public void PlatformSlimeGoesToNearerSideOfPlayersPlatform()
    {
        // With the player on platform A the slime heads for x 170 going left. On platform B it
        // heads for x 530 going right.
        Run("trigger enter slimeEye", "trigger enter keeperA", "wait 1");
        Assert.Equal(170, Number("slimeSim", "enemySimulation.goToPlatformX"));
        Assert.Equal(-1, Number("slimeSim", "enemySimulation.xSpeedDirect"));
        Run("trigger exit keeperA", "trigger enter keeperB", "wait 1");
        Assert.Equal(530, Number("slimeSim", "enemySimulation.goToPlatformX"));
        Assert.Equal(1, Number("slimeSim", "enemySimulation.xSpeedDirect"));
    }

    [Fact]
    public void ChasingSlimeTurnsOnlyEvery1Point4Seconds()
    {
        // After 70 steps the slime moves left. G makes it turn right within 30 steps, and it turns
        // left again 40 steps later.
        Run("trigger enter slimeEye", "wait 70");
        Assert.Equal(-110, Vector("slime2Sim", "Rigidbody2D.velocity")[0]);
        Run("hold G 1", "wait 30");
        Assert.Equal(110, Vector("slime2Sim", "Rigidbody2D.velocity")[0]);
        Run("wait 40");
        Assert.Equal(-110, Vector("slime2Sim", "Rigidbody2D.velocity")[0]);
    }
}
