// The start: plays the engine's part, building each level in code and playing a step a line of input.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager;

public static class Program
{
    /// <summary>
    /// Loads build index 0, then plays each input line and prints the status after it, until
    /// ReadLine returns null at the end of input.
    /// </summary>
    public static void Main()
    {
        Load(0);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Play(line);
            Console.WriteLine(Status());
        }
    }

    /// <summary>
    /// Clearing every object and pending Invoke first makes a reload replace the level rather than
    /// add to it, and resetting loading to -1 stops Play from loading again on later frames; every
    /// build index gets the same objects.
    /// </summary>
    public static void Load(int buildIndex)
    {
        GameObject.all.Clear();
        MonoBehaviour.invokes.Clear();
        SceneManager.build = ["level1", "level2", "level3"];
        SceneManager.active = new Scene { name = SceneManager.build[buildIndex], buildIndex = buildIndex };
        SceneManager.loading = -1;
        // Perso holds two Collider2D components; GetComponent returns the first, so the second is
        // reachable only through GetComponents.
        GameObject perso = new GameObject("Perso", typeof(controlperso), typeof(Animator), typeof(Rigidbody2D), typeof(Collider2D), typeof(Collider2D));
        perso.GetComponent<Rigidbody2D>().freezeRotation = true;
        foreach (string part in new[] { "tete", "bras", "jambe" })
        {
            new GameObject(part, typeof(bodyparts), typeof(HingeJoint2D), typeof(ParticleSystem), typeof(Collider2D)).transform.parent = perso.transform;
        }
        new GameObject("LevelText", typeof(Text));
        new GameObject("DieText", typeof(Text));
        camscript cam = new GameObject("Main Camera", typeof(Camera), typeof(camscript)).GetComponent<camscript>();
        cam.objectToFollow = perso;
        cam.smoothSpeed = 5;
        cam.transform.position = new Vector3(0, 0, -10);
        new GameObject("aigle", typeof(Animator), typeof(aiglescript));
        new GameObject("aigle2", typeof(Animator), typeof(aiglescript));
        new GameObject("tube", typeof(tubescript), typeof(Collider2D));
        new GameObject("sol", typeof(Collider2D));
        new GameObject("pique", typeof(Collider2D));
        // Start goes out after every object exists, so a Start handler can look up any other
        // object of the level.
        Send("Start");
    }

    // A line: frames (1 when none is given), inputs held, and one contact in the first frame at most.
    public static void Play(string line)
    {
        // For example, "3 right jump hit bras sol 30" sets Horizontal and Jump to 1, plays 3
        // frames and finds the contact at index 3; right wins over left when both are given.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        input["Horizontal"] = words.Contains("right") ? 1 : words.Contains("left") ? -1 : 0;
        input["Vertical"] = words.Contains("up") ? 1 : 0;
        input["Jump"] = words.Contains("jump") ? 1 : 0;
        int contact = Array.FindIndex(words, w => w is "enter" or "stay" or "exit" or "hit");
        // A first word that is not an integer, as in "jump", gives one frame; 0 or a negative
        // count plays none but still sets the inputs.
        int frames = words.Length > 0 && int.TryParse(words[0], out int n) ? n : 1;
        for (int i = 0; i < frames; i++)
        {
            // Each frame adds 0.02 s, so 50 frames make a second, and runs FixedUpdate, physics,
            // the contact, Update, due Invoke calls and then a requested load, so the line's
            // remaining frames run in the new level.
            Time.time += Time.deltaTime;
            Send("FixedUpdate");
            Physics2D.Simulate(Time.fixedDeltaTime);
            if (i == 0 && contact >= 0)
            {
                string kind = words[contact];
                // Find sees only active objects, so both names must be of active ones.
                GameObject a = GameObject.Find(words[contact + 1]), b = GameObject.Find(words[contact + 2]);
                if (kind == "hit")
                {
                    a.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = b, relativeVelocity = new Vector2(0, float.Parse(words[contact + 3])) });
                }
                else
                {
                    a.SendMessage("OnTrigger" + char.ToUpper(kind[0]) + kind[1..] + "2D", b.GetComponent<Collider2D>());
                }
            }
            Send("Update");
            MonoBehaviour.RunDueInvokes();
            if (SceneManager.loading >= 0)
            {
                Load(SceneManager.loading);
            }
        }
    }

    static void Send(string message)
    {
        // Only active objects get the message, in creation order.
        foreach (GameObject o in GameObject.all.Where(o => o.activeSelf))
        {
            o.SendMessage(message);
        }
    }

    /// <summary>
    /// Unlike GameObject.Find, this also returns inactive objects, so Status can report hidden
    /// texts.
    /// </summary>
    public static GameObject Get(string name) => GameObject.all.Find(o => o.name == name);

    static string Shown(string name) => name + (Get(name).activeSelf ? " shown" : " hidden");

    public static string Status()
    {
        GameObject perso = Get("Perso");
        Rigidbody2D rb = perso.GetComponent<Rigidbody2D>();
        Animator aigle = Get("aigle").GetComponent<Animator>(), aigle2 = Get("aigle2").GetComponent<Animator>();
        return $"{SceneManager.active.name} {Time.time:0.00}s Perso {perso.transform.position} speed {rb.velocity} scale {perso.transform.localScale.x} gravity {rb.gravityScale} {perso.GetComponent<Animator>().state}; camera {Camera.main.transform.position}; aigle {aigle.state} {aigle.normalizedTime:0.00}, aigle2 {aigle2.state} {aigle2.normalizedTime:0.00}; {Shown("LevelText")} \"{Get("LevelText").GetComponent<Text>().text}\", {Shown("DieText")}";
    }
}
