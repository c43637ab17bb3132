/*
 * Quits the running application through a public method other components can call.
 */
using UnityEngine;
using UnityEngine.Audio;

public class exitgame : MonoBehaviour
{
    public void exitGame()
    {
        Application.Quit();
    }
}
