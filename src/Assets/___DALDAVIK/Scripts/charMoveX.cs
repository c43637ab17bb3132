/*
 * A simpler movement controller that reads raw input in Update and jumps in FixedUpdate when
 * Vertical is exactly 1. jump() clears jumpable before the impulse, so each landing allows one
 * jump. Touching a "yer" collider re-arms it and records floorLocY.
 */
using UnityEngine;



public class charMoveX : MonoBehaviour
{
    public Rigidbody2D charaRig;
    public Vector2 CharaRigDefaultPos;
    public float PixelizedJumpVectorY;

    public float floorLocY;
    public float jumpRange;
    public bool jumpable;


    public float speedX;
    float inputX;
    float inputY;

    // Start is called before the first frame update
    void Start()
    {
        CharaRigDefaultPos = charaRig.position;

    }

    // Update is called once per frame
    void Update()
    {

        inputX = Input.GetAxisRaw("Horizontal");
        inputY = Input.GetAxisRaw("Vertical");

    }

    void FixedUpdate()
    {
        if (inputY == 1)
        {
            jump();
        }
    }


    public void jump()
    {
        if (jumpable == true)
        {
            jumpable = false;
            charaRig.AddForce(Vector2.up * jumpRange, ForceMode2D.Impulse);

        }
    }


    public void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "yer")
        {
            floorLocY = charaRig.position.y;
            jumpable = true;

        }
    }


}
