/*
 * Makes a cat leap at the player when they come near, then re-arms after a quiet spell. Update
 * measures distance, faces the cat toward the player and starts Jump, then drives the Jump and
 * IsFalling animator flags from vertical velocity. counter gates re-arming: each leap and every
 * collision resets it to timeBetweenAwakes, and animPlayed clears only once it runs below zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CatController : MonoBehaviour
{

    private PlayerController thePlayer;
    private float distanceToPlayer;
    public float jumpForceX;
    public float jumpForceY;
    public float awakeDistance;
    private Animator myAnim;
    private bool animPlayed;
    private Rigidbody2D myRigidBody;
    public float timeBetweenAwakes;
    private float counter;
    private AudioSource catSound;
    public AudioSource miawSound;
    
    // Start is called before the first frame update
    void Start()
    {
        thePlayer = FindObjectOfType<PlayerController>();
        myAnim = GetComponent<Animator>();
        myRigidBody = GetComponent<Rigidbody2D>();
        catSound = GetComponent<AudioSource>();

        // Up to 10 percent jitter keeps several cats from waking and re-arming in lockstep.
        awakeDistance = awakeDistance * Random.Range(0.9f,1.1f);
        timeBetweenAwakes = timeBetweenAwakes * Random.Range(0.9f,1.1f);
    }

    // Update is called once per frame
    void Update()
    {
        distanceToPlayer = Vector2.Distance(transform.position, thePlayer.transform.position);

        if(distanceToPlayer<awakeDistance && !animPlayed)

        {
            counter = timeBetweenAwakes;
            if(thePlayer.transform.position.x > transform.position.x)

            {
                // A scale of -1 means facing right; Jump negates this sign, so with a positive
                // jumpForceX the cat jumps toward the player.
                transform.localScale = new Vector3(-1f,1f,1f);
            }else{
                 transform.localScale = new Vector3(1f,1f,1f);
            }
            
            myAnim.SetBool("Jump",true);
            animPlayed = true;
            StartCoroutine(Jump());
            catSound.pitch = (Random.Range(1.7f,1.9f));
            catSound.Play();
            miawSound.Play();
        }
        if(myRigidBody.velocity.y<0f)
        {
            myAnim.SetBool("Jump",false);
            myAnim.SetBool("IsFalling",true);

        } else{
            myAnim.SetBool("IsFalling",false);
        }
        counter = counter - Time.deltaTime;
        if(counter<0f)
        {
            animPlayed = false;
        }
    }

    void OnTriggerEnter2D(Collider2D other)

    {
        if(other.tag == "KillPlane")

        {
            Destroy(gameObject);
        }
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if(myRigidBody.velocity.y == 0f)
        {
            myAnim.SetBool("IsFalling",false);
            myAnim.SetTrigger("Idle");
        }
        // Landing or bumping anything restarts the wait, e.g. 3 seconds after the last contact
        // before the next leap.
        counter = timeBetweenAwakes;
        
    }

    IEnumerator Jump()
    {
        yield return new WaitForEndOfFrame();
        myRigidBody.isKinematic = false;
        // The whole vector is scaled together, so a 0.8 roll shortens both height and distance by
        // a fifth.
        myRigidBody.velocity = new Vector3(jumpForceX * -transform.localScale.x,jumpForceY,0f) * Random.Range(0.8f,1.2f);

    }

   
    
}
