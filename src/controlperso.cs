/*
 * Drives the player character: while it is alive, Update reads jump and axis input into fields,
 * and FixedUpdate turns those fields into forces, velocity and animations. Ground triggers switch
 * gravity between light on the ground and heavy in the air, and they decide whether the upward
 * push applies. After a body part calls die, input stops and the death text appears; the scene
 * reloads on a jump press after half a second, or by itself after ten seconds.
 */
using System;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class controlperso : MonoBehaviour
{
    public float hspeed = 100;
    public float vspeed = 100;

    private Animator a;
    private GameObject died;
    private GameObject level;

    private bool envie;
    private bool ausol;

    private double tempsPasse = 0.0;
    private Rigidbody2D rb;

    private bool saute;
    private float h;
    private float v;
    private float positionx;

    private bool bouge = false;

    // Use this for initialization
    void Start()
    {
        positionx = transform.position.x;
        died = GameObject.Find("DieText");
        level = GameObject.Find("LevelText");
        envie = true;
        a = GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();
        tempsPasse = 0;
        died.SetActive(false);
        Invoke("cacherTexte", 1);
    }

    private void cacherTexte()
    {
        level.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (envie)
        {
            saute = CrossPlatformInputManager.GetButton("Jump");
            h = CrossPlatformInputManager.GetAxis("Horizontal");
            v = CrossPlatformInputManager.GetAxis("Vertical");
        }
        else
        {
            died.SetActive(true);
            tempsPasse += Time.deltaTime;
            if (tempsPasse > 0.5 &&
                CrossPlatformInputManager.GetButton("Jump"))
            {
                Scene scene = SceneManager.GetActiveScene();
                SceneManager.LoadScene(scene.buildIndex);
            }
            if (tempsPasse > 10)
            {
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
            }
        }
    }

    void FixedUpdate()
    {
        if (envie)
        {
            if (saute)
            {
                a.Play("perso_vol");
                rb.AddRelativeForce(new Vector2(0, rb.mass * 40 * hspeed * Time.fixedDeltaTime));
            }
            if (h != 0)
            {

                // A scale x of 2 or -2 mirrors the sprite to face the direction of input.
                if (h > 0)
                {
                    Vector3 scale = transform.localScale;
                    scale.x = 2;
                    transform.localScale = scale;
                }
                else
                {
                    Vector3 scale = transform.localScale;
                    scale.x = -2;
                    transform.localScale = scale;
                }
				Debug.Log("Adding horizontal force : " + (rb.mass * h * 20 * hspeed * Time.fixedDeltaTime));
                // This sets the speed directly instead of adding to it; with mass 1, h 1, hspeed
                // 100 and a 0.02 s step, the speed is 2 units per second.
                rb.velocity = new Vector2(rb.mass * h * hspeed * Time.fixedDeltaTime, rb.velocity.y);
                a.Play("perso_courrir");
            }
            // When the speed is below 0.01 in either direction, x is held at the last moving
            // position so the body does not drift; otherwise that position is updated.
            if (rb.velocity.x > -0.01 && rb.velocity.x < 0.01)
            {
                transform.position = new Vector2(positionx, transform.position.y);
            } else {
                positionx = transform.position.x;
            }
			Debug.Log(rb.velocity.x);
            if (v > 0)
            {
                // The upward push applies only off the ground, where the gravity scale is 10.
                if (!ausol)
                {
                    if (!saute)
                    {
                        a.SetBool("flotte", true);
                        a.Play("perso_monte");
                    }
                    Debug.Log("Adding vertical force : " + (rb.mass * v * 25 * vspeed * Time.fixedDeltaTime));
                    rb.AddForce(new Vector2(0, rb.mass * v * 25 * vspeed * Time.fixedDeltaTime));
                }
            }
            else
            {
                a.SetBool("flotte", false);
            }
        }
    }

    /// <summary>
    /// Stay runs again on every physics step, so light gravity comes back while the character rests
    /// on any object whose name contains sol.
    /// </summary>
    void OnTriggerStay2D(Collider2D c)
    {
        if (envie && c.gameObject.name.Contains("sol"))
        {
            ausol = true;
            rb.gravityScale = 1;
        }
    }

    void OnTriggerExit2D(Collider2D c)
    {

        if (c.gameObject.name.Contains("sol"))
        {
            ausol = false;
            rb.gravityScale = 10;
        }
    }

    public void die()
    {
        tempsPasse = 0;
        envie = false;
        rb.freezeRotation = false;
        rb.gravityScale = 10;
        // The torque is set against the horizontal speed, clamped to ±10; moving right at 15 gives
        // -10 × 10, a torque of -100 times the mass, so the body topples.
        rb.AddTorque(rb.mass * -Mathf.Clamp(rb.velocity.x, -10, 10) * 10);
    }

}
