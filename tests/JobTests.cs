/*
 * Each test drives the game only through Session's text commands, such as holding keys for a
 * number of steps, waiting, raising trigger or collision events and clicking, and then reads
 * objects back with show, asserting on values parsed from their "  key = value" lines. Every test
 * starts from what Session's constructor leaves: a fresh game, the player landed on the ground and
 * the slimes' eye exited. Run returns what the game prints, so scene loads and quitting are
 * checked by comparing that text. Because the game's state is static, Session turns off parallel
 * test runs.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

// One test for each job of the game, through the level as example/ lays it out.
public class JobTests : Session
{
    [Fact]
    public void Walk()
    {
        // Thirty steps of D bring the body to its full walking speed of 110. The drawn player is
        // expected at the simulated x rounded to a whole number, with y and z at 0.
        Run("hold D 30");
        float[] body = Vector("playerSim", "position");
        Assert.Equal(110, Vector("playerSim", "Rigidbody2D.velocity")[0]);
        Assert.Equal(new[] { (float)System.Math.Round(body[0]), 0, 0 }, Vector("player", "position"));
        Assert.Contains("[isWalking, True]", Get("player", "Animator.parameters"));
        // The odd field name is used exactly as the game shows it. It reads 1 while D is held and
        // -1 once A is held.
        Assert.Equal("1", Get("playerSim", "charMove.AnDınput"));
        Run("hold A 1");
        Assert.Equal("-1", Get("playerSim", "charMove.AnDınput"));
    }

    [Fact]
    public void ChargedJump()
    {
        // Holding W charges the jump, and during the charge the sideways speed drops from 110 to
        // 34.
        Run("hold D+W 20");
        Assert.Equal(34, Number("playerSim", "charMove.speedX"));
        Assert.Equal(34, Vector("playerSim", "Rigidbody2D.velocity")[0]);
        Assert.Contains("[isCharging, True]", Get("player", "Animator.parameters"));
        // Two steps after W is released, the jump fires with an upward speed of 300 and the jump
        // sound, and the sideways speed returns to 110.
        Run("wait 2");
        Assert.Equal("jumpSound", Get("playerSim", "AudioSource.clip"));
        Assert.Equal(300, Vector("playerSim", "Rigidbody2D.velocity")[1]);
        Assert.Equal(110, Number("playerSim", "charMove.speedX"));
        // Landing plays the fall sound and clears the vertical speed, touching the jumper launches
        // the body at 420, and leaving the ground stops the player from jumping.
        Run("collision enter ground");
        Assert.Equal("fellSound", Get("playerSim", "AudioSource.clip"));
        Assert.Equal(0, Vector("playerSim", "Rigidbody2D.velocity")[1]);
        Run("collision stay jumper");
        Assert.Equal(420, Vector("playerSim", "Rigidbody2D.velocity")[1]);
        Run("collision exit ground");
        Assert.Equal("False", Get("playerSim", "charMove.jumpable"));
    }

    [Fact]
    public void ColourBlindTint()
    {
        // P tints the drawn player with the colour-blind colour and O resets the tint to plain
        // white.
        Run("hold P 1");
        Assert.Equal(Get("playerSim", "charMove.colorBlindColor"), Get("player", "SpriteRenderer.color"));
        Run("hold O 1");
        Assert.Equal("RGBA(1, 1, 1, 1)", Get("player", "SpriteRenderer.color"));
    }

    [Fact]
    public void Camera()
    {
        // While the player walks and the right arrow is held, the camera stays 40 to the right of
        // the player, at a height of 59 and a depth of -10.
        Run("hold D+RightArrow 30");
        float[] player = Vector("player", "position");
        Assert.Equal(new[] { player[0] + 40, 59, -10 }, Vector("camera", "position"));
        // After 150 steps inside the focus trigger, the camera sits exactly on (300, 150, 0).
        // Leaving the trigger ends focusing, and 100 steps later the camera is back at freeCamRot.
        Run("trigger enter focus", "wait 150");
        Assert.Equal(new float[] { 300, 150, 0 }, Vector("camera", "position"));
        Run("trigger exit focus", "wait 100");
        Assert.Equal("False", Get("camera", "camSCorg.focusing"));
        Assert.Equal(Get("camera", "camSCorg.freeCamRot"), Get("camera", "position"));
    }

    [Fact]
    public void TalkToGuts()
    {
        // Entering the guts trigger shows the sign. Each Space press then moves the dialog on: two
        // lines in the reversed box, then a line in the car box with the other box hidden, and the
        // fourth press closes the whole dialog.
        Run("trigger enter guts");
        Assert.Equal("True", Get("gutsSign", "active"));
        Run("hold Space 1");
        Assert.StartsWith("Greetings traveller", Get("textReversed", "Text.text"));
        Run("wait 1", "hold Space 1");
        Assert.StartsWith("Be careful out there", Get("textReversed", "Text.text"));
        Assert.Equal("dialogSound", Get("camera", "AudioSource.clip"));
        Run("wait 1", "hold Space 1");
        Assert.StartsWith("Thank you fellow traveller", Get("textCar", "Text.text"));
        Assert.Equal("True", Get("TEXTBOX", "active"));
        Assert.Equal("False", Get("TEXTBOXREVERSED", "active"));
        Run("wait 1", "hold Space 1");
        Assert.Equal("False", Get("TEXTALL", "active"));
        // A fifth press followed by leaving the trigger hides the sign and leaves the dialog
        // closed.
        Run("wait 1", "hold Space 1", "trigger exit guts");
        Assert.Equal("False", Get("gutsSign", "active"));
        Assert.Equal("False", Get("TEXTALL", "active"));
    }

    [Fact]
    public void EnterCave()
    {
        // The cave sign shows only while the player is inside goCave. Space followed by another
        // step inside the trigger loads scene 1, which Run returns as printed text.
        Run("trigger enter goCave");
        Assert.Equal("True", Get("caveSign", "active"));
        Run("trigger exit goCave");
        Assert.Equal("False", Get("caveSign", "active"));
        Assert.Equal("scene 1\n", Run("trigger enter goCave", "hold Space 1", "trigger stay goCave"));
    }

    [Fact]
    public void Health()
    {
        // One contact with the slime costs a life, so 3 becomes 2, with the matching hearts sprite
        // and the knockback sound.
        Run("trigger stay slimeSim");
        Assert.Equal("2", Get("player", "charHealth.can"));
        Assert.Equal("hearts2", Get("hearts", "Image.sprite"));
        Assert.Equal("bigSlimeKnockback", Get("playerSim", "AudioSource.clip"));
        // Seven steps after the hit, the body is knocked back at -150 and the drawn player is
        // hidden.
        Run("wait 7");
        Assert.Equal(-150, Vector("playerSim", "Rigidbody2D.velocity")[0]);
        Assert.Equal("False", Get("player", "SpriteRenderer.enabled"));
        // Picking up a heart while below full health restores the third heart and removes the
        // pickup from the scene.
        Run("trigger enter heart");
        Assert.Equal("hearts3", Get("hearts", "Image.sprite"));
        Assert.False(Exists("heart"));
    }

    [Fact]
    public void LevelKeys()
    {
        // F8 and F10 jump straight to scenes 2 and 3. After landing, five steps of K move the body
        // to the left of 0.
        Assert.Equal("scene 2\n", Run("hold F8 1"));
        Assert.Equal("scene 3\n", Run("hold F10 1"));
        Run("collision enter ground", "hold K 5");
        Assert.True(Vector("playerSim", "position")[0] < 0);
    }

    [Fact]
    public void Boss()
    {
        // No meteors exist until T is pressed. T sets the stick's hit parameter to 1 and spawns
        // between 2 and 5 meteors.
        Assert.False(Exists("meteor(Clone)"));
        Run("hold T 1");
        Assert.Contains("[hit, 1]", Get("stick", "Animator.parameters"));
        // Show lists each clone under its own "meteor(Clone)" header, so splitting on that header
        // counts them: three headers give four parts, and minus one gives 3.
        Assert.InRange(Run("show meteor(Clone)").Split("meteor(Clone)\n").Length - 1, 2, 5);
        Run("trigger enter boss");
        // BossHp is the bar's x scale times 1000, so a first hit must take about 40 to 74 off the
        // full 1000.
        Assert.InRange(BossHp(), 925.9f, 960.1f);
        // The bar's alpha starts at 255 and falls below 1 after 400 steps, by which time the
        // stick's hit parameter has reached 3.
        Assert.Equal("RGBA(1, 1, 1, 255)", Get("bossHp", "SpriteRenderer.color"));
        Run("wait 400");
        Assert.True(Vector("bossHp", "SpriteRenderer.color")[3] < 1);
        Assert.Contains("[hit, 3]", Get("stick", "Animator.parameters"));
    }

    [Fact]
    public void Gem()
    {
        // Each HitBoss waits 111 steps before touching the boss, so that every hit counts. Hitting
        // repeats until the boss drops a gem.
        while (!Exists("gem(Clone)"))
        {
            HitBoss();
        }
        float hp = BossHp();
        Run("wait 1");
        int contacts = 0;
        while (Exists("gem(Clone)"))
        {
            Run("trigger enter gem(Clone)");
            contacts++;
            // For the first five contacts, the gem's animator must hold damage equal to the
            // contact count. After that only the gem's removal is checked, which must come within
            // 6 to 10 contacts.
            Assert.True(contacts > 5 || Get("gem(Clone)", "Animator.parameters") == "[[damage, " + contacts + "]]");
        }
        Assert.InRange(contacts, 6, 10);
        // The HP noted while the gem existed must fall again once the gem is gone.
        HitBoss();
        Assert.True(BossHp() < hp);
    }

    [Fact]
    public void Meteor()
    {
        // Every meteor position seen just after T must still be there after 999 steps, and none of
        // them after step 1000.
        Run("hold T 1");
        List<string> meteors = Positions("meteor(Clone)");
        Run("wait 999");
        Assert.Empty(meteors.Except(Positions("meteor(Clone)")));
        Run("wait 1");
        Assert.Empty(meteors.Intersect(Positions("meteor(Clone)")));
    }

    /// <summary>
    /// Returns the raw position lines, one for each object listed, so set operations compare
    /// positions exactly as they are printed.
    /// </summary>
    static List<string> Positions(string name)
    {
        return Run("show " + name).Split('\n').Where(line => line.StartsWith("  position")).ToList();
    }

    [Fact]
    public void PlatformSlime()
    {
        // Once the slime sees the player it moves left at 110, and its drawn body stays within 0.5
        // of the simulated x.
        Run("trigger enter slimeEye", "wait 1");
        Assert.Equal(-110, Vector("slimeSim", "Rigidbody2D.velocity")[0]);
        Assert.Equal(Vector("slimeSim", "position")[0], Vector("slime", "position")[0], 0.5f);
        // With the player at keeperB and the slime grounded, 130 steps later the slime has marked
        // platformB, is charging, and stands near x 530.
        Run("trigger enter keeperB", "collision enter ground slimeSim", "wait 130");
        Assert.Equal("platformB", Get("slimeSim", "enemySimulation.charaOnPlatform"));
        Assert.Equal("True", Get("slimeSim", "enemySimulation.charging"));
        Assert.InRange(Vector("slimeSim", "position")[0], 527, 533);
        // After 124 more steps and leaving the ground, the slime leaps with velocity (50, 500).
        // Its vertical speed is still 500 another 130 steps later.
        Run("wait 124", "collision exit ground slimeSim", "wait 1");
        Assert.Equal(new float[] { 50, 500 }, Vector("slimeSim", "Rigidbody2D.velocity"));
        Run("wait 130");
        Assert.Equal(500, Vector("slimeSim", "Rigidbody2D.velocity")[1]);
        // Once the slime is in keeperA, that keeper reports an enemy and the slime records
        // platformA. After G, its sideways speed equals 110 times xSpeedMultiplier, and after H
        // its velocity becomes (99, 250).
        Run("trigger enter keeperA slimeSim", "trigger exit slimeEye", "hold G 1");
        Assert.Equal("True", Get("keeperA", "charPlatformYkeeper.enemyHere"));
        Assert.Equal("platformA", Get("slimeSim", "enemySimulation.enemyOnPlatform"));
        Assert.Equal(110 * Number("slimeSim", "enemySimulation.xSpeedMultiplier"), Vector("slimeSim", "Rigidbody2D.velocity")[0]);
        Run("hold H 1");
        Assert.Equal(new float[] { 99, 250 }, Vector("slimeSim", "Rigidbody2D.velocity"));
    }

    [Fact]
    public void ChasingSlime()
    {
        // The chasing slime moves left at 110 while it sees the player and stops one step after
        // losing sight of him.
        Run("trigger enter slimeEye", "wait 50");
        Assert.Equal(new float[] { -110, 0 }, Vector("slime2Sim", "Rigidbody2D.velocity"));
        Run("trigger exit slimeEye", "wait 1");
        Assert.Equal(new float[] { 0, 0 }, Vector("slime2Sim", "Rigidbody2D.velocity"));
        // After the player walks right for 220 steps, the slime is 0 to 270 ahead of him and still
        // moving left at 110. Pressing F leaves that speed unchanged.
        Run("hold D 220");
        Assert.InRange(Vector("slime2Sim", "position")[0] - Vector("playerSim", "position")[0], 0, 270);
        Assert.Equal(-110, Vector("slime2Sim", "Rigidbody2D.velocity")[0]);
        Run("hold F 1");
        Assert.Equal(-110, Vector("slime2Sim", "Rigidbody2D.velocity")[0]);
    }

    [Fact]
    public void Exit()
    {
        Assert.Equal("quit\n", Run("click exitButton"));
    }

    [Fact]
    public void Curve()
    {
        // Each of 60 steps must move the curve's x by 2, within 0.01, or put it back to 0. A
        // failure message shows both positions.
        float x = Vector("curve", "position")[0];
        for (int frame = 0; frame < 60; frame++)
        {
            Run("wait 1");
            float next = Vector("curve", "position")[0];
            Assert.True(System.Math.Abs(next - x - 2) < 0.01 || next == 0, x + " then " + next);
            x = next;
        }
    }

    [Fact]
    public void SimpleJumper()
    {
        // The mover jumps only from the ground: W in the air leaves its rise at 0, and W after
        // landing gives 300. A further W in the air leaves the 300 unchanged, and landing again
        // makes it jumpable.
        Run("hold W 2", "wait 1");
        Assert.Equal(0, Vector("mover", "Rigidbody2D.velocity")[1]);
        Run("collision enter ground mover", "hold W 2", "wait 1");
        Assert.Equal(300, Vector("mover", "Rigidbody2D.velocity")[1]);
        Run("hold W 2", "wait 1");
        Assert.Equal(300, Vector("mover", "Rigidbody2D.velocity")[1]);
        Run("collision enter ground mover");
        Assert.Equal("True", Get("mover", "charMoveX.jumpable"));
    }
}
