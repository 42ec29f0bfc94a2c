/*
 * Turns this object into a cannon that swallows the player and launches them. OnTriggerEnter2D
 * starts FirePlayer only while canShoot is set and the player is not flashing, and clears canShoot
 * so overlapping triggers cannot start a second shot. FirePlayer hides the player inside the
 * cannon, waits for the fuse, then sets the launch velocity and effects, re-arms the cannon and
 * ends the player's invincibility 2.5 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CanonController : MonoBehaviour
{
    // Start is called before the first frame update

    public float ForceX;
    public float ForceY;
    
    private Rigidbody2D playerRigidBody;
    private PlayerController thePlayer;
    private bool canShoot;
    private Animator myAnim;
    private AudioSource boomSound;
    public GameObject textBlock;
    private ShakeCameraController theCameraShaker;
    public Transform canonWickPosition;
    public GameObject canonWickParticle;
    public Transform canonFirePosition;
    
    private AudioSource canonFireSound;
    public AudioSource rockFireSound;
    public GameObject canonFireParticle;

    public GameObject followPlayerBullet;
    
    void Start()
    {
        //Questo è il nostro player
        playerRigidBody = FindObjectOfType<PlayerController>().GetComponent<Rigidbody2D>();
        thePlayer = FindObjectOfType<PlayerController>();
        theCameraShaker = GetComponent<ShakeCameraController>(); 
        myAnim = GetComponent<Animator>();
        canonFireSound = GetComponent<AudioSource>();
        canShoot = true;
    }
    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D other)

    {
        
        if(other.tag=="Player" && !thePlayer.flashActive && canShoot)

        {
            thePlayer.invincible = true;
            canShoot = false;
            StartCoroutine(FirePlayer());
        }
    }

    IEnumerator FirePlayer()

    {
        
        // Range with int bounds excludes 5, so values 0 to 4 give a 2 in 5 chance of spawning
        // textBlock.
        int randomNumber = UnityEngine.Random.Range(0,5);
        if(randomNumber < 2)
        {
            Instantiate(textBlock,canonFirePosition.position,canonFirePosition.rotation);
        }
        thePlayer.canMove = false;
        playerRigidBody.velocity = Vector3.zero;
        Instantiate(canonWickParticle,canonWickPosition.position,canonWickPosition.rotation);
        myAnim.SetTrigger("Fill");

        // Zero alpha hides the player while it sits at the cannon's position during the 0.8 second
        // fuse.
        thePlayer.playerSprite.color = new Color(1f,1f,1f,0f);
        thePlayer.transform.position = transform.position;

        


        yield return new WaitForSeconds(0.8f);
        
        
        rockFireSound.Play();
       canonFireSound.Play();
        myAnim.SetTrigger("Fire");
       
        yield return new WaitForSeconds(0.2f);
        // Velocity is set, not added, so the launch is the same whatever the player was doing.
        playerRigidBody.velocity = new Vector3(ForceX,ForceY,0f);
        thePlayer.playerSprite.color = new Color(1f,1f,1f,1f);
        
        thePlayer.myAnimator.SetTrigger("Spin");
        Instantiate(canonFireParticle,canonFirePosition.position,canonFirePosition.rotation);
        theCameraShaker.ShakeCamera();
        Instantiate(followPlayerBullet,transform.position,transform.rotation);
        thePlayer.canonFiring = true;
         // canShoot returns here, so the cannon can fire again while invincibility still has 2.5
         // seconds left.
         canShoot = true;
        yield return new WaitForSeconds(2.5f);
        thePlayer.invincible = false;
       

    }
    
}
