/*
 * Keeps one static flag shared by every instance. Any instance's trigger sets it when a
 * Player-tagged collider enters and clears it on exit.
 */
using UnityEngine;

public class darkSlimeSeein : MonoBehaviour
{
    public static bool seeinPlayer;

    public void OnTriggerEnter2D(Collider2D collision)
    {

        if (collision.gameObject.CompareTag("Player"))
        {
            seeinPlayer = true;
            

        }

    }

    public void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            seeinPlayer = false;
        }
    }


}
