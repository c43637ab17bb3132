/*
 * Destroys its GameObject on the 1000th FixedUpdate, as cd counts down from 999.
 */
using UnityEngine;

public class meteorSC : MonoBehaviour
{
	void FixedUpdate()
	{
		cd -= 1;
		if(cd < 0)
		{ Destroy(gameObject); }

	}
	private int cd = 999;
}
