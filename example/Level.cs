/*
 * Builds every object of scene 0 in code and fills in the scripts' public fields as the Inspector
 * would. Lay runs from Game's sceneLoaded handler after the old objects have left the scene.
 * Engine.Frame calls Start only on the following frame, so every field set here is in place before
 * any script starts. Make creates each object in the level, giving it a position with z 0, a tag
 * and a Collider2D. Named, Sprite and Sign build on it to add named assets, renderers and hidden
 * child signs.
 */
using UnityEngine;
using UnityEngine.UI;

// The level as the scene file would hold it: objects, tags, scripts and their Inspector values.
public static class Level
{
    /// <summary>
    /// Every object gets a Collider2D, so the trigger command can pass one for any object; the tag
    /// defaults to "Untagged".
    /// </summary>
    static GameObject Make(string name, float x, float y, string tag = "Untagged", GameObject parent = null)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(x, y, 0);
        go.transform.parent = parent?.transform;
        go.AddComponent<Collider2D>();
        return go;
    }

    /// <summary>
    /// Assets carry only a name, and that name is what show prints for them, since Object.ToString
    /// returns the name.
    /// </summary>
    static T Named<T>(string name) where T : Object, new() => new T { name = name };

    static SpriteRenderer Sprite(GameObject go, string sprite)
    {
        var renderer = go.AddComponent<SpriteRenderer>();
        renderer.sprite = Named<Sprite>(sprite);
        return renderer;
    }

    static void Sign(string name, GameObject owner)
    {
        // The sign sits 30 units above its owner and starts inactive; guts at (80, 0) gets
        // gutsSign at (80, 30).
        Make(name, owner.transform.position.x, owner.transform.position.y + 30, parent: owner).SetActive(false);
    }

    public static void Lay()
    {
        // The player is two objects at the origin, both tagged Player: player carries the sprite,
        // animator and health, and playerSim carries the body, sound and movement.
        var player = Make("player", 0, 0, "Player");
        Sprite(player, "player");
        var playerAnim = player.AddComponent<Animator>();
        var health = player.AddComponent<charHealth>();
        var playerSim = Make("playerSim", 0, 0, "Player");
        var body = playerSim.AddComponent<Rigidbody2D>();
        var sound = playerSim.AddComponent<AudioSource>();
        var move = playerSim.AddComponent<charMove>();
        var hearts = Make("hearts", 0, 0).AddComponent<Image>();

        var camera = Make("camera", 0, 59);
        // Gives the camera (0, 59, -10), while every other object stays at z 0.
        camera.transform.position += new Vector3(0, 0, -10);
        var cam = camera.AddComponent<camSCorg>();
        var textAll = Make("TEXTALL", 0, 0, parent: camera);
        // With TEXTALL inactive, its four children are not active in the hierarchy even though
        // their own flag is true, so frames skip them.
        textAll.SetActive(false);
        var textBox = Make("TEXTBOX", 0, 0, parent: textAll);
        var textBoxReversed = Make("TEXTBOXREVERSED", 0, 0, parent: textAll);
        Sprite(textBoxReversed, "textBoxReversed");
        var textCar = Make("textCar", 0, 0, parent: textAll);
        var textReversed = Make("textReversed", 0, 0, parent: textAll);

        move.anim = playerAnim;
        move.chara = player;
        move.charaRigSim = body;
        move.speedX = 110;
        move.jumpRange = 300;
        move.zeminY = 0;
        move.skyY = 100;
        move.cam = camera;
        move.camXrangeMultiplier = 40;
        move.camYrangeMultiplier = 0.5f;
        move.sound = sound;
        move.jumpSound = Named<AudioClip>("jumpSound");
        move.fellSound = Named<AudioClip>("fellSound");
        move.highJump = Named<AudioClip>("highJump");
        move.colorBlindColor = new Color(1, 0.8f, 0.2f, 1);

        health.can3 = Named<Sprite>("hearts3");
        health.can2 = Named<Sprite>("hearts2");
        health.can1 = Named<Sprite>("hearts1");
        health.can0 = Named<Sprite>("hearts0");
        health.canlar = hearts;
        health.charaRigSim = body;
        health.knockback = 150;
        health.sound = sound;
        health.bigSlimeKnockback = Named<AudioClip>("bigSlimeKnockback");
        health.spikeDamage = Named<AudioClip>("spikeDamage");

        cam.cameraMapLimitX1 = -100;
        cam.cameraMapLimitX2 = 1000;
        cam.cameraMapLimitY1 = 40;
        cam.cameraMapLimitY2 = 400;
        cam.TEXTALL = textAll;
        cam.TEXTBOX = textBox;
        cam.TEXTBOXREVERSED = textBoxReversed;
        cam.textCarObj = textCar;
        cam.textReversedObj = textReversed;
        cam.textCar = textCar.AddComponent<Text>();
        cam.textReversed = textReversed.AddComponent<Text>();
        cam.gutsPerson = Named<Sprite>("gutsPerson");
        cam.chara = player;
        cam.charaSim = playerSim;
        cam.sound = camera.AddComponent<AudioSource>();
        cam.dialogSound = Named<AudioClip>("dialogSound");

        Make("ground", 0, -10, "yer");
        Make("jumper", -60, -10, "jumper");
        Make("focus", 300, 150, "camFocus");
        Sign("gutsSign", Make("guts", 80, 0, "gutslime"));
        Sign("caveSign", Make("goCave", 160, 0));
        // The inner Make runs first, so trap exists before trapBack is made as its child at (-200,
        // 0).
        Make("trapBack", -200, 0, parent: Make("trap", -120, 0, "trap"));
        Make("heart", 40, 0, "health");

        // Makes two platforms: A at x 100 with floor 1 and B at x 600 with floor 2, each with a
        // keeper child 10 units above it.
        foreach (var (side, x, floor) in new[] { ("A", 100f, 1), ("B", 600f, 2) })
        {
            Make("keeper" + side, x, 20, parent: Make("platform" + side, x, 10, "platform")).AddComponent<charPlatformYkeeper>().Yfloor = floor;
        }

        // Each slime is a visual object plus a Sim object tagged enemy1; the Sim carries the AI
        // and the body, and the AI holds the visual, the animator and playerSim.
        var slime = Make("slime", 250, 0);
        Sprite(slime, "darkSlime");
        Make("slimeEye", 250, 0, parent: slime).AddComponent<darkSlimeSeein>();
        var slimeSim = Make("slimeSim", 250, 0, "enemy1");
        var slimeAi = slimeSim.AddComponent<enemySimulation>();
        slimeAi.enemy = slime;
        slimeAi.enemySim = slimeSim.AddComponent<Rigidbody2D>();
        slimeAi.anim = slime.AddComponent<Animator>();
        slimeAi.charaSim = playerSim;
        slimeAi.xSpeedMultiplier = 1;

        var slime2 = Make("slime2", 700, 0);
        Sprite(slime2, "slime");
        var slime2Sim = Make("slime2Sim", 700, 0, "enemy1");
        var slime2Ai = slime2Sim.AddComponent<enemySim2>();
        slime2Ai.enemy = slime2;
        slime2Ai.enemySim = slime2Sim.AddComponent<Rigidbody2D>();
        slime2Ai.anim = slime2.AddComponent<Animator>();
        slime2Ai.charaSim = playerSim;
        slime2Ai.xSpeedMultiplier = 1;

        var boss = Make("boss", 0, 300);
        var bossAi = boss.AddComponent<BOSSslimeai>();
        bossAi.anim = boss.AddComponent<Animator>();
        bossAi.animSopa = Make("stick", 40, 300, parent: boss).AddComponent<Animator>();
        bossAi.bossHPbar = Make("bossHPbar", 0, 380, parent: boss);
        bossAi.bossHpSprite = Sprite(Make("bossHp", 0, 380, parent: boss), "bossHp");
        bossAi.bossHpSprite2 = Sprite(Make("bossHp2", 0, 380, parent: boss), "bossHp2");
        var meteor = Make("meteor", 0, 0);
        Sprite(meteor, "meteor");
        meteor.AddComponent<meteorSC>();
        // Prefab removes the meteor from the scene, so it gets no frames and Find misses it; only
        // copies made by Instantiate, named meteor(Clone), join the scene.
        Engine.Prefab(meteor);
        bossAi.meteor = meteor;
        var gem = Make("gem", 0, 0);
        Sprite(gem, "gem");
        gem.AddComponent<Animator>();
        gem.AddComponent<gemsc>();
        Engine.Prefab(gem);
        bossAi.gem = gem;

        // The object the click command looks up by name.
        Make("exitButton", 0, 0).AddComponent<exitgame>();
        var curve = Make("curve", 0, 0).AddComponent<camSCcurve>();
        curve.chara = player;
        curve.curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 100));
        var mover = Make("mover", -300, 0);
        var jumper = mover.AddComponent<charMoveX>();
        jumper.charaRig = mover.AddComponent<Rigidbody2D>();
        jumper.jumpRange = 300;
    }
}
