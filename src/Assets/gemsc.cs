/*
 * Starts a random hit count from 5 to 9. Every player hit plays "damage", and once the count goes
 * below zero it clears BOSSslimeai.gemmed and destroys the gem.
 */
using UnityEngine;
using UnityEngine.Audio;

public class gemsc : MonoBehaviour
{
	private int can;
	Animator anim;
    
    // Start is called before the first frame update
    void Start()
    {
		anim = GetComponent<Animator>();
		can = Random.Range(5, 10);
	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.gameObject.tag == "Player")
		{
			can--;
			anim.SetTrigger("damage");
			if (can < 0)
			{
				BOSSslimeai.gemmed = false;
				Destroy(gameObject);
			}
		}
	}
}
