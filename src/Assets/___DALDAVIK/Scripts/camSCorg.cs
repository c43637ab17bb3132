/*
 * Moves the camera and runs a short NPC dialogue. The camera has three modes, chosen by the static
 * flags focusing and exitingFocus, which charMove sets from its triggers. When neither flag is
 * set, it follows the player with clamping. When only focusing is set, it damps toward a focus
 * point. When both are set, it eases back toward the player. Update reads charMove's static
 * movement data and its speakSign. A Space press then shows or advances the lines in
 * chatWithGuts1. LateUpdate positions the camera after the player's Update has snapped the sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class camSCorg : MonoBehaviour
{
    [Header("KAMERA")]
    public Vector3 velosity = Vector3.zero;
    public Vector3 freeCamRot;

    /// <summary>
    /// Static, so charMove's camFocus trigger can set them without a reference to this component.
    /// </summary>
    public static Vector3 cameraGoFocusLoc;
    public static Vector3 cameraLocBefore;

    /// <summary>
    /// Setting focusing sends the camera to cameraGoFocusLoc. Setting exitingFocus as well, when
    /// the player leaves the trigger, hands control to exitCinematic until both are cleared.
    /// </summary>
    public static bool focusing;
    public static bool exitingFocus;

    public bool focusingShow;
    public bool exitingFocusShow;

    /// <summary>
    /// Mathf.Clamp bounds for the follow position; X1 and Y1 are the minimums.
    /// </summary>
    public float cameraMapLimitX1;
    public float cameraMapLimitX2;
    public float cameraMapLimitY1;
    public float cameraMapLimitY2;

    [Header("KONUSMALAR")]
    public GameObject TEXTALL;
    public GameObject TEXTBOX;
    public GameObject TEXTBOXREVERSED;
    public GameObject textCarObj;
    public GameObject textReversedObj;
    public Text textCar;
    public Text textReversed;

    public int speechNO;

    public Sprite gutsPerson;
    public GameObject chara;
    public GameObject charaSim;


    [Header("SESLER")]
    public AudioSource sound;
    public AudioClip dialogSound;

    // Start is called before the first frame update
    void Start()
    {
        // Static fields keep their values across scene loads, so the focus flags are reset here.
        speechNO = 1;

        focusing = false;
        exitingFocus = false;
    }

    // Update is called once per frame
    void Update()
    {
        focusingShow = focusing;
        exitingFocusShow = exitingFocus;

        if (focusing == true && exitingFocus == true)
        {
            exitCinematic();
        }

        // The first press shows line speechNO without sound. Each press while the box is open
        // plays the sound and advances: 1 → 2 → 3. Then 4 hides the box and resets to 1.
        if (Input.GetKeyDown(KeyCode.Space) && charMove.speakSign != null && charMove.speakSign.activeInHierarchy == true)
        {
            if(TEXTALL.activeInHierarchy == true)
            {
                sound.clip = dialogSound;
                sound.Play();
                speechNO++;
                chatWithGuts1(speechNO);
            }
            else
            {
                chatWithGuts1(speechNO);
            }
        }
    }


    void LateUpdate()
    {
        
        if (focusing == true && exitingFocus == false)
        {
            // A smooth time of 0.4 seconds. The first branch doesn't run while exiting, so
            // exitCinematic alone moves the camera then.
            gameObject.transform.position = Vector3.SmoothDamp(gameObject.transform.position, cameraGoFocusLoc, ref velosity, 0.4f);

            // Vector2.Distance ignores z. Once within 0.5 units on x and y, the camera snaps so it
            // doesn't creep toward the target forever.
            if (Vector2.Distance(transform.position, cameraGoFocusLoc) < 0.5f)
            {
                gameObject.transform.position = cameraGoFocusLoc;
            }

        }
        // Computed every frame, even while focusing, because exitCinematic in the next Update
        // lerps toward this value. charMove sets camExtras.z to -10.
        freeCamRot = chara.transform.position + new Vector3(0, 9, 0) + charMove.camExtras;
        if (focusing == false)
        {

            // Only x and y are clamped; z is forced to -10.
            gameObject.transform.position = new Vector3(Mathf.Clamp(freeCamRot.x , cameraMapLimitX1, cameraMapLimitX2), Mathf.Clamp(freeCamRot.y, cameraMapLimitY1, cameraMapLimitY2), -10);
            }

    }


    void exitCinematic()
    {
        if (charMove.movedLastFrame == false)
        {
            // Lerp by 5% of the remaining distance each frame, so the easing speed depends on
            // frame rate.
            gameObject.transform.position = Vector3.Lerp(gameObject.transform.position, freeCamRot, 0.05f);

        }

        if (charMove.movedLastFrame == true)
        {
            // While the player moves, the target leads by the last pixel step. It also adds 30
            // units in the last A/D direction and 23 units up.
            gameObject.transform.position = Vector3.Lerp(gameObject.transform.position, freeCamRot + new Vector3(charMove.movedLastFrameDiff.x + 30 * charMove.AnDınput ,charMove.movedLastFrameDiff.y + 23, 0), 0.05f);
        }

        // Within 6 units the camera jumps to the unclamped follow point and clears both flags. The
        // next LateUpdate then clamps it.
        if (Vector2.Distance(transform.position, freeCamRot) < 6f)
        {
            gameObject.transform.position = freeCamRot;
            focusing = false;
            exitingFocus = false;
        }
    }


    //text halleri
    void speak(string message)
    {
        textCar.text = message;

        TEXTALL.SetActive(true);
        TEXTBOXREVERSED.SetActive(false);
        textReversedObj.SetActive(false);
        TEXTBOX.SetActive(true);
        textCarObj.SetActive(true);
    }

    void speakReversed(string message, Sprite Person)
    {
        // TEXTBOXREVERSED must carry a SpriteRenderer, which shows the speaker's portrait.
        TEXTBOXREVERSED.GetComponent<SpriteRenderer>().sprite = Person;
        textReversed.text = message;

        TEXTALL.SetActive(true);
        TEXTBOX.SetActive(false);
        textCarObj.SetActive(false);
        TEXTBOXREVERSED.SetActive(true);
        textReversedObj.SetActive(true);
    }

    //konusma sisteminde gutsla konusmak
    void chatWithGuts1(int No)
    {
        // A value outside 1–4 changes nothing.
        switch (No)
        {


            case 1:
                speakReversed("Greetings traveller, There is a cave as you can see. A dangerous cave, you should be careful there !", gutsPerson);
                break;
            case 2:
                speakReversed("Be careful out there, Don`t get injured like me.", gutsPerson);
                
                break;
            case 3:
                speak("Thank you fellow traveller I`ll keep your word");               
                break;
            case 4:
                TEXTALL.SetActive(false);
                speechNO = 1;                
                break;
        }
    }

}
