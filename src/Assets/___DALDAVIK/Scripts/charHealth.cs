/*
 * Tracks player health in the static can, from 3 down, and shows it as one of four sprites. Enemy
 * contact costs one point behind a cooldown counted in physics steps, plus a knockback impulse.
 * Traps cost one point and move the rigidbody to the trap's first child. Health pickups restore
 * one point. Hits set charMove.knocbacking and minKnockbackTime, which charMove clears and counts
 * down. Bekle flickers the sprite after a hit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class charHealth : MonoBehaviour
{
    public Sprite can3;
    public Sprite can2;
    public Sprite can1;
    public Sprite can0;
    public Image canlar;
    /// <summary>
    /// Static, so charMove and other scripts can read it; Start resets it on every scene load.
    /// </summary>
    public static int can;
    /// <summary>
    /// Counts down once per FixedUpdate. Enemy damage applies only once it is below zero.
    /// </summary>
    public int damageCD;
    public Rigidbody2D charaRigSim;
    public float knockback;

    [Header("SOUNDS")]
    public AudioSource sound;
    public AudioClip bigSlimeKnockback;
    public AudioClip spikeDamage;

    private void FixedUpdate()
    {
        damageCD--;
    }

    private void Update()
    {
 

        // Holding K applies a leftward impulse every frame it is held.
        if (Input.GetKey(KeyCode.K))
        {
            charaRigSim.AddForce( Vector2.left * knockback , ForceMode2D.Impulse);
        }
        if (Input.GetKey(KeyCode.F10))
        {
            // Holding F10 loads the next scene in build order.
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        can = 3;
        setHealth();
    }


    public void setHealth()
    {

        // A player at 0 still lives. The next hit drops can to -1, and that reloads the current
        // scene.
        if(can < 0)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }

        if (can == 0)
        {
            canlar.sprite = can0;
        }
        if (can == 1)
        {
            canlar.sprite = can1;
        }
        if (can == 2)
        {
            canlar.sprite = can2;
        }
        if (can == 3)
        {
            canlar.sprite = can3;
        }
    }

    public void OnTriggerStay2D(Collider2D collision)
    {
        // Setting damageCD to 90 means 91 fixed steps must pass before contact hurts again. The
        // hit is checked on every stay callback.
        if ( collision.gameObject.tag == "enemy1" && damageCD < 0)
        {
            sound.clip = bigSlimeKnockback;
            sound.Play();
            damageCD = 90;
            charMove.knocbacking = true;

            // The push goes away from the enemy. With equal x positions, no force is applied.
            if (charaRigSim.position.x < collision.gameObject.transform.position.x)
            {
                charaRigSim.AddForce(Vector2.left * knockback, ForceMode2D.Impulse);
            }
            else if(charaRigSim.position.x > collision.gameObject.transform.position.x)
            {
                charaRigSim.AddForce(Vector2.right * knockback, ForceMode2D.Impulse);
            }

            can--;
            setHealth();
            // charMove clears knocbacking only on ground once this counts below zero, so
            // horizontal input is ignored for at least 21 fixed steps.
            charMove.minKnockbackTime = 20;
            StartCoroutine("Bekle");
        }

        // This branch does not check damageCD, so every stay callback while overlapping costs one
        // point. The trap object needs a child to read the return position.
        if(collision.gameObject.tag == "trap")
        {
            sound.clip = spikeDamage;
            sound.Play();
            Vector2 trapback = collision.gameObject.transform.GetChild(0).position;
            charMove.knocbacking = true;
            StartCoroutine("Bekle");
            charaRigSim.position = trapback;
            can--;
            setHealth();
        }

    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        // The pickup is destroyed only when health is below 3, so at full health it stays in
        // place.
        if (collision.gameObject.tag == "health" && can < 3)
        {
            Destroy( collision.gameObject);
            can++;
            setHealth();
        }
    }

    IEnumerator Bekle()
    {
        // Twelve waits of 0.13 real seconds, unaffected by Time.timeScale. The sprite alternates
        // off and on six times and always ends enabled.
        yield return new WaitForSecondsRealtime(0.13f);
        gameObject.GetComponent<SpriteRenderer>().enabled = false;
        yield return new WaitForSecondsRealtime(0.13f);
        gameObject.GetComponent<SpriteRenderer>().enabled = true;
        yield return new WaitForSecondsRealtime(0.13f);
        gameObject.GetComponent<SpriteRenderer>().enabled = false;
        yield return new WaitForSecondsRealtime(0.13f);
        gameObject.GetComponent<SpriteRenderer>().enabled = true;
        yield return new WaitForSecondsRealtime(0.13f);
        gameObject.GetComponent<SpriteRenderer>().enabled = false;
        yield return new WaitForSecondsRealtime(0.13f);
        gameObject.GetComponent<SpriteRenderer>().enabled = true;
        yield return new WaitForSecondsRealtime(0.13f);
        gameObject.GetComponent<SpriteRenderer>().enabled = false;
        yield return new WaitForSecondsRealtime(0.13f);
        gameObject.GetComponent<SpriteRenderer>().enabled = true;
        yield return new WaitForSecondsRealtime(0.13f);
        gameObject.GetComponent<SpriteRenderer>().enabled = false;
        yield return new WaitForSecondsRealtime(0.13f);
        gameObject.GetComponent<SpriteRenderer>().enabled = true;
        yield return new WaitForSecondsRealtime(0.13f);
        gameObject.GetComponent<SpriteRenderer>().enabled = false;
        yield return new WaitForSecondsRealtime(0.13f);
        gameObject.GetComponent<SpriteRenderer>().enabled = true;
    }

}
