/*
 * Reads the level number from the active scene's name, shows it on the level text, and loads the
 * next numbered scene when the character enters this trigger.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class tubescript : MonoBehaviour
{

    private int level = 1;
    private bool firstcall = true;

    // Use this for initialization
    void Start()
    {
        // The first five characters are skipped, so a scene named level3 gives 3 and the exit
        // loads level4.
        level = System.Int32.Parse(SceneManager.GetActiveScene().name.Substring(5));
        Debug.Log("Scene " + level + " loaded");
        GameObject.Find("LevelText").GetComponent<Text>().text = "Level " + level;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D c)
    {
        if (firstcall && c.gameObject.name.Contains("Perso"))
        {
            firstcall = false;
            level += 1;
            Debug.Log("Loading next scene : " + level);
			SceneManager.LoadScene("level" + level);
        }
    }
}
