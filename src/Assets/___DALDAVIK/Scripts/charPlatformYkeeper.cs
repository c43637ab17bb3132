/*
 * Keeps two flags for whether a "Player"- or "enemy1"-tagged collider is inside this trigger. Each
 * flag is set on enter and cleared on exit.
 */
using UnityEngine;

public class charPlatformYkeeper : MonoBehaviour
{
    public int Yfloor;
    public bool playerHere;
    public bool enemyHere;

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            playerHere = true;
        }

        if(collision.gameObject.tag == "enemy1")
        {
            enemyHere = true;
        }
    }

    public void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            playerHere = false;
        }

        if (collision.gameObject.tag == "enemy1")
        {
            enemyHere = false;
        }
    }
}
