/*
 * Moves an enemy with a Rigidbody2D and snaps a separate visible object to its rounded position
 * every frame. While the static darkSlimeSeein.seeinPlayer flag is set, it walks toward the
 * player, or toward a point beside the player's platform and then jumps at it. A jump is charged
 * in two steps: chargedJump stores a target velocity, and Update raises jumpPower until it passes
 * the target, then calls Jump. Collisions with "yer"-tagged objects switch jumpable on and off,
 * and the walk and jump-toward-platform logic waits for that flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class enemySimulation : MonoBehaviour
{
    //more realistic physics for monster enemy
    public Vector2 enemySimPixelizedVector;
    public GameObject enemy;
    public Rigidbody2D enemySim;
    public Animator anim;
    public bool jumpable = false;
    public float jumpPower = 0;
    public bool charging = false;
    public float JumpPowerGoal = 0;
    public float JumpPowerGoalX = 0;
    public float xSpeedMultiplier;
    public float xSpeedDirect;
    
    public float maxJumpYdiff=0;
    public GameObject charaSim;

    public List<GameObject> platformObjectsList;

    public GameObject charaOnPlatform;
    public GameObject enemyOnPlatform;

    public float goToPlatformX = 0;


    /// <summary>
    /// Holds xSpeedDirect fixed while the enemy lines up for a charged jump; it is cleared when the
    /// jump fires.
    /// </summary>
    bool stop = false;
    void Start()
    {
        // The platform list is built once here, so platforms tagged later are never searched.
        platformObjectsList = new List<GameObject>(GameObject.FindGameObjectsWithTag("platform"));
    }
    void Update()
    {
        // The physics body keeps fractional positions, but the shown object lands on whole units,
        // for example (12.6, 3.4) becomes (13, 3).
        enemySimPixelizedVector = new Vector2(Mathf.Round(enemySim.position.x), Mathf.Round(enemySim.position.y));
        enemy.transform.position = enemySimPixelizedVector;

        charaOnPlatform = GetPlatformCharaOn();
        enemyOnPlatform = GetPlatformEnemyOn();


        if (charging == true)
        {
            xSpeedMultiplier = 0.2f;
            // jumpPower rises by 200 per second, so a goal of 300 fires after about 1.5 seconds,
            // with walking slowed to a fifth until then.
            jumpPower += 200 * Time.deltaTime;
            anim.SetBool("isCharging", true);
            if (jumpPower > JumpPowerGoal)
            {
                xSpeedMultiplier = 1;
                Jump(JumpPowerGoalX, JumpPowerGoal);
                stop = false;
                charging = false;
            }
        }
        else
        {
            // Zeroed whenever not charging, so each charge starts from nothing.
            jumpPower = 0;

        }

        if (darkSlimeSeein.seeinPlayer)
        {
            // With the player on no platform, the enemy heads straight at charaSim's x at full or
            // charge-slowed speed.
            if (charaOnPlatform == null)//player in air
            {
                
                if (gameObject.transform.position.x > charaSim.transform.position.x)
                {
                    xSpeedDirect = -1;
                }
                else
                {
                    xSpeedDirect = 1;
                }
                enemySim.velocity = new Vector2((110 * xSpeedMultiplier) * xSpeedDirect, enemySim.velocity.y);
            }
            else
            {
                float leftSideX = charaOnPlatform.transform.position.x - 70;
                float rightSideX = charaOnPlatform.transform.position.x + 70;
                //finding closet goTo platform x
                if (Mathf.Abs(gameObject.transform.position.x - leftSideX) < Mathf.Abs(gameObject.transform.position.x - rightSideX))
                {
                    goToPlatformX = leftSideX;
                }
                else
                {
                    goToPlatformX = rightSideX;
                }


                if (goToPlatformX < gameObject.transform.position.x)
                {
                    if (stop == false) { xSpeedDirect = -1; }
                }
                else 
                {
                    if (stop == false) { xSpeedDirect = 1; }
                }

                // Once within 3 units of the spot and grounded, the enemy stops and charges a jump
                // of 50 sideways toward the platform's x. Its height is 50 per unit of height gap,
                // so a gap of 4 needs 200. Calling again each frame only rewrites the goal, and
                // jumpPower keeps growing.
                if (gameObject.transform.position.x > goToPlatformX -3 && gameObject.transform.position.x < goToPlatformX + 3 && jumpable == true)//tryna jump on player by a small jump to his platform
                {
                    stop = true;
                    enemySim.velocity = new Vector2(0, enemySim.velocity.y);
                    chargedJump(goToPlatformX < charaOnPlatform.transform.position.x ? 50f : -50f, Mathf.Abs(charaOnPlatform.transform.position.y-gameObject.transform.position.y)*50);
                }
                else//platform typical jump enemy - player
                {
                    // Horizontal speed is only driven while grounded, so momentum in the air is
                    // kept.
                    if (jumpable == true)
                    {
                        enemySim.velocity = new Vector2((110 * xSpeedMultiplier) * xSpeedDirect, enemySim.velocity.y);
                    }
                }
            }
        }

        // These keys set the enemy's velocity or charge state directly and override anything set
        // above for this frame.
        if (Input.GetKey(KeyCode.G))
        {
            enemySim.velocity = new Vector2(110 * xSpeedMultiplier, enemySim.velocity.y);
        }
        if (Input.GetKey(KeyCode.F))
        {
            enemySim.velocity = new Vector2(-110 * xSpeedMultiplier, enemySim.velocity.y);
        }
        if (Input.GetKeyDown(KeyCode.H))
        {
            Jump(99f, 250f);
        }
        if (Input.GetKeyDown(KeyCode.J))
        {
            charging = true;
        }
        if (Input.GetKeyDown(KeyCode.K))
        {
            chargedJump(-99f, 300f);
        }




        // At exactly 55, neither branch runs, so isWalking keeps its previous value.
        if (Mathf.Abs(enemySim.velocity.x) > 55f && enemySim.velocity.y < 3)
        {
            anim.SetBool("isWalking", true);
        }
        else if (Mathf.Abs(enemySim.velocity.x) < 55)
        {
            anim.SetBool("isWalking", false);
        }
        // This only turns isJumping on; landing on a "yer" object turns it off.
        if (Mathf.Abs(enemySim.velocity.y) > 10)
        {
            anim.SetBool("isJumping", true);
        }
    }


    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Touching a "yer" object counts as standing on ground.
        if (collision.gameObject.tag == "yer")
        {
            jumpable = true;
            anim.SetBool("isJumping", false);
            anim.SetTrigger("isFalling");
        }
    }
    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "yer")
        {
            jumpable = false;
        }
    }
    /// <summary>
    /// No velocity changes here; Update applies (x, y) once jumpPower passes y.
    /// </summary>
    public void chargedJump(float x, float y)
    {
        JumpPowerGoalX = x;
        JumpPowerGoal = y;
        charging = true;
    }
    public void Jump(float velX, float velY)
    {
        anim.SetBool("isCharging", false);
        enemySim.velocity = new Vector2(velX, velY);
    }

    /// <summary>
    /// Each platform's first child must carry charPlatformYkeeper. This returns the first platform
    /// that reports the player, or null if none does.
    /// </summary>
    private GameObject GetPlatformCharaOn()
    {
        foreach (GameObject go in platformObjectsList)
        {
            charPlatformYkeeper charPlatformYkeeper = go.transform.GetChild(0).GetComponent<charPlatformYkeeper>();
            if (charPlatformYkeeper != null && charPlatformYkeeper.playerHere == true)
            {
                return go;
            }

        }
        return null;
    }


    private GameObject GetPlatformEnemyOn()
    {
        foreach (GameObject go in platformObjectsList)
        {
            charPlatformYkeeper charPlatformYkeeper = go.transform.GetChild(0).GetComponent<charPlatformYkeeper>();
            if (charPlatformYkeeper != null && charPlatformYkeeper.enemyHere == true)
            {
                return go;
            }

        }
        return null;
    }


}
