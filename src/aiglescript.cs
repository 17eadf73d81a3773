using UnityEngine;

public class aiglescript : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // A random normalized start time keeps several eagles from flapping in sync.
        GetComponent<Animator>().CrossFade("aigle_bouge", 0.1f, 0, UnityEngine.Random.Range(0f, 1f));
    }

    // Update is called once per frame
    void Update()
    {

    }
}
