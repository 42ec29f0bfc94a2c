/*
 * Lets a chimney on the fire coach shoot while the coach reverses and take damage on the coach's
 * behalf. Its shot timer and hit handling both read and write the one FireCoachController found in
 * Start, so every chimney drains the same health pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChimneyController : MonoBehaviour
{
    // Start is called before the first frame update
    public Animator myAnim;
    private FireCoachController theFireCoach;
    public Transform bulletSpawner;
    public GameObject chimneyBullet;
    public float bulletForce;
    public int bulletHarm;
    private SpriteRenderer theSpriteRenderer;
    public float flashLength;
    public GameObject hitParticles;
    private float timer;

    void Start()
    {
        theFireCoach = FindObjectOfType<FireCoachController>();
        theSpriteRenderer = GetComponent<SpriteRenderer>();
        myAnim = GetComponent<Animator>();
        timer = theFireCoach.timeBetweenShots;
    }

    // Update is called once per frame
    void Update()
    {
        if(theFireCoach.reversing)
        {
        // The timer only runs while reversing and keeps its value otherwise, so with
        // timeBetweenShots 2 a chimney fires about every 2 seconds of reversing.
        timer -= Time.deltaTime;
            if (timer < 0)
            {
                timer = theFireCoach.timeBetweenShots;
                Fire();
            }
        }
    }


    public void Fire()
    {
        myAnim.SetTrigger("Shoot");
        Instantiate(chimneyBullet, bulletSpawner.position, bulletSpawner.rotation);
    }

    void OnTriggerEnter2D(Collider2D other)

    {
        if(other.tag=="Bullet" && theFireCoach.isAlive)

        {
            Instantiate(hitParticles,other.transform.position,other.transform.rotation);
            theSpriteRenderer.color = new Color(1f,0f,0f,1f);
            StartCoroutine(ResetColor());
            theFireCoach.myHealth-=bulletHarm;
            theFireCoach.UpdateHeartMeter();
        }
    }

    IEnumerator ResetColor()

    {

        // After flashLength seconds the red hit tint from OnTriggerEnter2D is replaced by opaque
        // white.
        if(theSpriteRenderer != null)

        {
            yield return new WaitForSeconds(flashLength);
            theSpriteRenderer.color = new Color(1f,1f,1f,1f);
        }

    }
}
