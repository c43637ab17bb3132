/*
 * Moves an enemy whose physics run on a separate Rigidbody2D, and each frame snaps the visible
 * enemy object to that body's position rounded to whole units. When darkSlimeSeein.seeinPlayer is
 * set or charaSim is within 270 units, the enemy re-aims its horizontal velocity at charaSim every
 * 1.4 seconds. chargedJump only stores a target and sets charging; Update then builds jumpPower
 * until it passes the goal and calls Jump. Collisions with "yer"-tagged objects set jumpable, and
 * Animator bools follow the body's velocity.
 */
using UnityEngine;

public class enemySim2 : MonoBehaviour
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

    public float maxJumpYdiff = 0;
    public GameObject charaSim;

    float timer = 0;


    void Start()
    {
        
    }
    void Update()
    {
        
        timer += Time.deltaTime;
        // Rounding hides sub-unit physics motion, so the sprite only moves in whole-unit steps.
        enemySimPixelizedVector = new Vector2(Mathf.Round(enemySim.position.x), Mathf.Round(enemySim.position.y));
        enemy.transform.position = enemySimPixelizedVector;

        if (charging == true)
        {
            xSpeedMultiplier = 0.2f;
            // At 200 per second, a goal of 300 fires after about 1.5 seconds, with horizontal
            // speed cut to 0.2 of normal meanwhile.
            jumpPower += 200 * Time.deltaTime;
            anim.SetBool("isCharging", true);
            if (jumpPower > JumpPowerGoal)
            {
                xSpeedMultiplier = 1;
                Jump(JumpPowerGoalX, JumpPowerGoal);
                charging = false;
            }
        }
        else
        {
            // Resetting here means each charge starts again from zero.
            jumpPower = 0;

        }

        print(Vector2.Distance(enemySim.transform.position, charaSim.transform.position) < 200f);
        if (darkSlimeSeein.seeinPlayer || Vector3.Distance(enemySim.transform.position, charaSim.transform.position) < 270f)
        {
            print("zortiii");
            // timer keeps counting even out of range, so the first re-aim after entering range can
            // happen at once.
            if (timer >= 1.4f)
            {
                timer = 0;
                if (gameObject.transform.position.x > charaSim.transform.position.x)
                {
                    xSpeedDirect = -1;
                }
                else
                {
                    xSpeedDirect = 1;
                }
                // Full speed is 110, or 22 if re-aimed while charging.
                enemySim.velocity = new Vector2((110 * xSpeedMultiplier) * xSpeedDirect, enemySim.velocity.y);

            }
            
        }
        else
        {
            // Only x is zeroed, so gravity and jumps keep acting on y.
            enemySim.velocity = new Vector2(0, enemySim.velocity.y);
        }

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




        // Between these tests, such as fast movement while rising, isWalking keeps its previous
        // value.
        if (Mathf.Abs(enemySim.velocity.x) > 55f && enemySim.velocity.y < 3)
        {
            anim.SetBool("isWalking", true);
        }
        else if (Mathf.Abs(enemySim.velocity.x) < 55)
        {
            anim.SetBool("isWalking", false);
        }
        // Only set here, and cleared by ground contact in OnCollisionEnter2D.
        if (Mathf.Abs(enemySim.velocity.y) > 10)
        {
            anim.SetBool("isJumping", true);
        }
    }


    private void OnCollisionEnter2D(Collision2D collision)
    {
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
    public void chargedJump(float x, float y)
    {
        JumpPowerGoalX = x;
        JumpPowerGoal = y;
        charging = true;
    }
    public void Jump(float velX, float velY)
    {
        anim.SetBool("isCharging", false);
        // Replaces both components, overriding any chase velocity.
        enemySim.velocity = new Vector2(velX, velY);
    }


}
