using UnityEngine;

public class camSCcurve : MonoBehaviour
{
    public GameObject chara;
    public AnimationCurve curve;

    float maxTime = 1f;
    float currTime = 0f;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        currTime += Time.deltaTime;

        if (currTime > maxTime)
        {
            currTime = 0;
        }

        var progress = currTime / maxTime;
        transform.position = Vector3.right * curve.Evaluate(progress);
    }

    void LateUpdate()
    {
        
    }

}
