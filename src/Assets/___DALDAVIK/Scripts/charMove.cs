/*
 * Drives the player through a Rigidbody2D and snaps the visible chara object to its rounded
 * position, giving whole-unit movement. Holding W on ground charges a jump, and releasing it
 * jumps. Its static fields are read by camSCorg and charHealth: camExtras, movedLastFrame,
 * movedLastFrameDiff, AnDınput, speakSign and knocbacking. Triggers start the camera focus, show
 * the NPC and cave signs, and load the next scene from the cave.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class charMove : MonoBehaviour
{
    #region CharaCode
    public Animator anim;

    public GameObject chara;
    public Rigidbody2D charaRigSim;
    public Vector2 charaSimPixelizedVector;
    /// <summary>
    /// Holds the inspector speed so charge() can restore it after the slower charging speed.
    /// </summary>
    float speedXDef;

    public Vector2 CharaRigDefaultPos;
    public float PixelizedJumpVectorY;

    public float floorLocY;
    public float jumpRange;
    public bool jumpable;

    public bool walking;
    public static bool knocbacking;

    public float speedX;
    float inputX;
    float inputY;

    public bool crash;

    /// <summary>
    /// Set by charHealth on a hit and decremented every FixedUpdate. Knockback can end only after
    /// it drops below zero.
    /// </summary>
    public static int minKnockbackTime;
    #endregion

    public float camH;
    public float camV;

    public float zeminY;
    public float skyY;
    public GameObject cam;

    public float camXrangeMultiplier;
    public float camYrangeMultiplier;

    public Vector3 camBeforeLoc;
    public static bool swap;

    [Header("Sounds")]
    public AudioSource sound;
    public AudioClip jumpSound;
    public AudioClip fellSound;
    public AudioClip highJump;

    /// <summary>
    /// The last of A or D pressed, as -1 or 1. It keeps its value until the other key is pressed.
    /// </summary>
    public static int AnDınput;
    public static Vector3 camExtras;
    public static bool movedLastFrame;
    public static Vector2 movedLastFrameDiff;
    public static GameObject speakSign;

    public bool galnedorMode;
    public Color colorBlindColor;
    public static GameObject speakSignCave;

    #region RigCode
    void Start()
    {
        movedLastFrame = true;
        speedXDef = speedX;
        // The rigidbody starts at the sprite's position, so the first rounding step doesn't jump.
        charaRigSim.position = chara.transform.position;
        CharaRigDefaultPos = charaRigSim.position;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.P))
        {
            chara.GetComponent<SpriteRenderer>().color = colorBlindColor;
        }
        if (Input.GetKeyDown(KeyCode.O))
        {
            chara.GetComponent<SpriteRenderer>().color = Color.white;
        }
        if (Input.GetKeyDown(KeyCode.F8))
        {
            SceneManager.LoadScene(2);
        }

        // Captured before the snap below, so the comparison measures this frame's pixel step.
        Vector2 previousSimPos = chara.transform.position;

        if (Input.GetKeyDown(KeyCode.A))
        {
            AnDınput = -1;
        }


        if (Input.GetKeyDown(KeyCode.D))
        {
            AnDınput = 1;
        }

        camH = Input.GetAxis("camHorizontal");
        // Example: with zeminY 0, skyY 100 and camYrangeMultiplier 1, the factor is (100 − 0) /
        // 100 × 1 = 1, so at y = 20 camV is 70.
        camV = 50 + (chara.transform.position.y - zeminY) * (((skyY - zeminY) /100 *camYrangeMultiplier));

        if (Mathf.Abs(charaRigSim.velocity.x) > 55)
        {
            anim.SetBool("isWalking", true);
        }
        else
        {
            anim.SetBool("isWalking", false);
        }

        inputX = Input.GetAxis("Horizontal");

        // Rounding gives whole-unit steps: a rigidbody at (12.6, -3.4) draws at (13, -3). The
        // Vector2 also sets z to 0.
        charaSimPixelizedVector = new Vector2(Mathf.Round(charaRigSim.position.x), Mathf.Round(charaRigSim.position.y));
        chara.transform.position = charaSimPixelizedVector;

        Vector2 currentSimPos = chara.transform.position;

        // Movement inside one rounded cell counts as not moved.
        if (previousSimPos != currentSimPos)
        {
            movedLastFrame = true;

        }
        else
        {
            movedLastFrame = false;

        }
        movedLastFrameDiff = (currentSimPos - previousSimPos);

        // isJumping is set here but cleared only on landing in OnCollisionEnter2D.
        if (Mathf.Abs(charaRigSim.velocity.y) > 50)
        {
            anim.SetBool("isJumping", true);
            crash = true;
        }
        else
        {
            crash = false;
        }

        if (anim.GetBool("isWalking") == true)
        {
            walking = true;
        }
        else
        {
            walking = false;
        }
        anim.SetBool("isKnockbacking", knocbacking);

        // charge() runs before this frame's read, so jump() gets the Vertical value stored on the
        // previous frame. Off the ground it gets zero.
        if (jumpable == false)
        {
            inputY = 0;

        }

        charge();
        inputY = Input.GetAxis("Vertical");

        // camExtras keeps its last value unless the player moved, or stands on ground holding W.
        if (movedLastFrame == true)
        {
            camExtras = new Vector3(camH * camXrangeMultiplier, camV, -10);
        }       
        if(movedLastFrame == false && Input.GetKey(KeyCode.W) && jumpable == true)
        {
            camExtras = new Vector3(camH * camXrangeMultiplier, camV, -10);
        }
    }
    void FixedUpdate()
    {
        minKnockbackTime--;

        if (knocbacking == false)
        {
            // Horizontal velocity is overwritten from input each step. A knockback impulse
            // survives only while knocbacking is true.
            charaRigSim.velocity = new Vector2(inputX * speedX, charaRigSim.velocity.y); 
        }

    }
    #endregion

    #region Zıplama
    public void jump(float yPower)
    {
        if (jumpable == true)
        {
            // The impulse scales with the Vertical axis value. A full press of 1 gives jumpRange.
            charaRigSim.AddForce(Vector2.up * jumpRange * yPower, ForceMode2D.Impulse);
            sound.clip = jumpSound;
            sound.Play();
        }
    }


    public void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "yer")
        {
            sound.clip = fellSound;
            sound.Play();
            anim.SetBool("isJumping", false);
            anim.SetTrigger("isFalling");
            jumpable = true;
        }

    }

    public void OnCollisionStay2D(Collision2D collision)
    {
        // Knockback ends only on ground and after minKnockbackTime has run out.
        if (collision.gameObject.tag == "yer" && minKnockbackTime < 0)
        {
            knocbacking = false;

        }

        if (collision.gameObject.tag == "jumper")
        {
            sound.clip = highJump;
            sound.Play();
            // The vertical velocity is set to 420 on every physics step of contact, not added
            // once.
            charaRigSim.velocity = new Vector2(charaRigSim.velocity.x, 420);

        }
    }



    public void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "yer")
        {
            jumpable = false;

        }
    }
    #endregion

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "camFocus")
        {
            // camSCorg takes over from here. exitingFocus, set on leaving, starts the return.
            camSCorg.cameraGoFocusLoc = collision.gameObject.transform.position;
            camSCorg.cameraLocBefore = cam.transform.position;

            camSCorg.focusing = true;
        }

        if(collision.gameObject.tag == "gutslime")
        {
            // The sign is the trigger's first child. It is kept static so camSCorg can check
            // whether it is showing.
            speakSign = collision.gameObject.transform.GetChild(0).gameObject;
            speakSign.SetActive(true);
        }

        if(collision.gameObject.name == "goCave")
        {
            speakSignCave = collision.gameObject.transform.GetChild(0).gameObject;
            speakSignCave.SetActive(true);
        }
    }
    public void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.name == "goCave")
        {
   

            // Holding Space while inside the cave trigger loads the next scene in build order.
            if (Input.GetKey(KeyCode.Space) == true)
            {
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
            }
        }
    }
    public void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "camFocus")
        {
            camSCorg.exitingFocus = true;
        }

        if (collision.gameObject.tag == "gutslime")
        {
            speakSign .SetActive(false);
            // Leaving the NPC also closes any open dialogue box. This requires camSCorg on cam.
            cam.GetComponent<camSCorg>().TEXTALL.SetActive(false);
        }

        if (collision.gameObject.name == "goCave")
        {
            speakSignCave = collision.gameObject.transform.GetChild(0).gameObject;
            speakSignCave.SetActive(false);
        }
    }


    /// <summary>
    /// Holding W on ground sets the walking speed to 34. Release restores speedXDef and jumps only
    /// if the stored vertical input exceeds 0.25.
    /// </summary>
    public void charge()
    {
        if (jumpable == true)
        {
            if (Input.GetKey(KeyCode.W))
            {
                anim.SetBool("isCharging", true);
                speedX = 34;

            }
            if (Input.GetKeyUp(KeyCode.W))
            {
                anim.SetBool("isCharging", false);
                speedX = speedXDef;
                if (inputY > 0.25)
                {
                    jump(inputY);
                    anim.SetBool("isJumping", true);

                }



            }
        }
    }
}
