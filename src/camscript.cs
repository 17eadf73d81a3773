/*
 * Moves the main camera toward the followed object each frame but keeps the camera's own depth;
 * with smoothSpeed 5 at 60 fps it covers about 8% of the remaining gap per frame.
 */
using UnityEngine;

public class camscript : MonoBehaviour
{

    public Vector3 specificVector;
    public float smoothSpeed;
    public GameObject objectToFollow;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        specificVector = new Vector3(objectToFollow.transform.position.x, objectToFollow.transform.position.y, Camera.main.transform.position.z);
        Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, specificVector, smoothSpeed * Time.deltaTime);


    }
}
