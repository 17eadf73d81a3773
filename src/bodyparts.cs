/*
 * Breaks a body part off the character when it touches a spike, hits an eagle, or lands on the
 * ground too fast, then turns the character into a ragdoll. It breaks the part by setting the
 * HingeJoint2D break force to zero, so the physics engine breaks the joint; OnJointBreak2D then
 * detaches the part and calls controlperso.die.
 */
using UnityEngine;

public class bodyparts : MonoBehaviour
{

    private GameObject perso;
    private controlperso scriptc;
    public float dieVelocity = 25;

    // Use this for initialization
    void Start()
    {
        perso = GameObject.Find("Perso");
        scriptc = perso.GetComponent<controlperso>();
        GetComponent<ParticleSystem>().Stop();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D c)
    {
		// The parent check stops a part that is already detached from reacting again.
		if (c.gameObject.name.Contains("pique") && transform.parent != null)
		{
			Debug.Log(gameObject.name + " triggered " + c.gameObject.name);
            GetComponent<HingeJoint2D>().breakForce = 0;
		}
    }

    void OnCollisionEnter2D(Collision2D c)
    {
		Debug.Log(gameObject.name + " collided " + c.gameObject.name);
		Vector2 velocity = c.relativeVelocity;
		// Only ground hits are tested against dieVelocity; touching an eagle breaks the part at
		// any speed.
		if ((velocity.magnitude > dieVelocity && c.gameObject.name.Contains("sol")) || c.gameObject.name.Contains("aigle"))
		{
			if (transform.parent != null)
			{
				Debug.Log(gameObject.name + " collided " + c.gameObject.name + " with magnitude " + c.relativeVelocity.magnitude);
				GetComponent<HingeJoint2D>().breakForce = 0;
			}
		}
    }

    void OnJointBreak2D(Joint2D brokenJoint)
    {
        Debug.Log(name + " is broken");
        perso.GetComponent<Animator>().enabled = false;
        perso.GetComponents<Collider2D>()[1].enabled = false;
        GetComponent<ParticleSystem>().Play();
        transform.parent = null;
        scriptc.die();
    }
}
