/*
 * Drives a flying enemy that patrols between two points, hops to stay above the player's height,
 * laughs when near, and stops to fire when heading toward the player. canShoot is the shared
 * switch: while it is true Update patrols, and when a shot starts Update halts the body and runs
 * Fire, which chains ResetFire to relight the candle and set canShoot back. canSpook and
 * ResetLaught throttle the laugh in the same way. The player is looked up once in Start, so a
 * PlayerController must exist then.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GhostController : MonoBehaviour
{
    public GameObject ghostToMove;
    public Transform leftPoint;
    public Transform rightPoint;
    public float moveSpeed;
    /// <summary>
    /// Patrol speed for the current leg, rerolled at each turn as moveSpeed times 0.8 to 1.2; with
    /// moveSpeed 2 that is 1.6 to 2.4.
    /// </summary>
    private float moveVelocity;
    public Rigidbody2D ghostToMoveRigidBody;
    public bool movingRight;
    private PlayerController thePlayer;
    /// <summary>
    /// Height to stay above: the player's y plus 0.5, sampled at Start, at each turn and after each
    /// hop rather than every frame.
    /// </summary>
    private float minimumheight;
    public float jumpForce;
    /// <summary>
    /// Written at the end of Update, so the shooting check at the top of the next frame uses the
    /// previous frame's distance.
    /// </summary>
    private float distanceToPlayer;

    public AudioSource ghostSpookSound;
    private bool canSpook;
    public float distanceToSpook;

    private AudioSource lightCandleSound;

    /// <summary>
    /// Besides allowing a shot, true means patrolling; while false the horizontal movement block is
    /// skipped.
    /// </summary>
    private bool canShoot;
    public float distanceToShoot;
    public Transform shootSource;
    public GameObject ghostBullet;
    public Animator ghostAnim;
    public Animator candleAnim;
    public GameObject candle;
    public GameObject light;
    public GameObject shootParticle;
    public float canShootAfterSeconds;

    // Start is called before the first frame update
    void Start()
    {
        moveVelocity = moveSpeed * Random.Range(0.8f, 1.2f);
        thePlayer = FindObjectOfType<PlayerController>();
        minimumheight = thePlayer.transform.position.y + 0.5f;

        canSpook = true;

        canShoot = true;
        lightCandleSound = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if (distanceToPlayer < distanceToShoot && canShoot == true) //start shooting when in range and going towards player
        {
            // Negative x velocity with the ghost right of the player means it is heading toward
            // the player; zeroing the velocity halts it for the shot.
            if (ghostToMoveRigidBody.velocity.x < 0)
            {

                if (ghostToMove.transform.position.x > thePlayer.transform.position.x)
                {
                    canShoot = false;
                    StartCoroutine(Fire());
                    ghostToMoveRigidBody.velocity = Vector3.zero;
                }
            }

            // Re-checking canShoot keeps a second Fire from starting in the same frame after the
            // leftward branch fired.
            if (distanceToPlayer < distanceToShoot && canShoot == true)
            {
                if (ghostToMoveRigidBody.velocity.x > 0)
                {

                    if (ghostToMove.transform.position.x < thePlayer.transform.position.x)
                    {
                        canShoot = false;
                        StartCoroutine(Fire());
                        ghostToMoveRigidBody.velocity = Vector3.zero;
                    }
                }
            }
        }



        if (canShoot == true) //move if not shooting
        {
            if (movingRight == true)
            {
                if (ghostToMove.transform.position.x > rightPoint.position.x)
                {
                    movingRight = false;
                    moveVelocity = moveSpeed * Random.Range(0.8f, 1.2f);

                    minimumheight = thePlayer.transform.position.y + 0.5f;
                }
            }

            if (movingRight == false)
            {
                if (ghostToMove.transform.position.x < leftPoint.position.x)
                {
                    movingRight = true;
                    moveVelocity = moveSpeed * Random.Range(0.8f, 1.2f);

                    minimumheight = thePlayer.transform.position.y + 0.5f;
                }

            }

            //move until end of range
            if (movingRight == true)
            {
                ghostToMoveRigidBody.velocity = new Vector3(moveVelocity, ghostToMoveRigidBody.velocity.y, 0f);
            }
            else
            {
                ghostToMoveRigidBody.velocity = new Vector3(-moveVelocity, ghostToMoveRigidBody.velocity.y, 0f);
            }
        }

        // A hop sets upward velocity to jumpForce times 0.7 to 1.4, so jumpForce 5 gives 3.5 to 7;
        // this runs even while the ghost is stopped to shoot.
        if (ghostToMoveRigidBody.transform.position.y < minimumheight) //keep above player
        {
            ghostToMoveRigidBody.velocity = new Vector3(ghostToMoveRigidBody.velocity.x, jumpForce * Random.Range(0.7f, 1.4f), 0f);

            minimumheight = thePlayer.transform.position.y + 0.5f;
        }

        //flip in direction of travel
        if (ghostToMoveRigidBody.velocity.x > 0)
        {
            ghostToMove.transform.localScale = new Vector3(1, 1, 1);
        }
        else if (ghostToMoveRigidBody.velocity.x < 0)
        {
            ghostToMove.transform.localScale = new Vector3(-1, 1, 1);
        }


        //spook if within distance
        distanceToPlayer = Vector2.Distance(ghostToMoveRigidBody.transform.position, thePlayer.transform.position);

        if (distanceToPlayer < distanceToSpook && canSpook == true)
        {
            canSpook = false;
            // Each laugh gets a random pitch of 1.4 to 1.6, then stays locked until ResetLaught
            // restores canSpook after 6 to 10 seconds.
            ghostSpookSound.pitch = Random.Range(1.4f, 1.6f);
            ghostSpookSound.Play();

            StartCoroutine(ResetLaught());

        }
    }

    IEnumerator ResetLaught() //delay between laugts
    {
        yield return new WaitForSeconds(Random.Range(6f, 10f));

        canSpook = true;
    }

    IEnumerator Fire()
    {
        // After the half-second wind-up it fires only if still facing the player (negative scale
        // means facing left) and more than 2 units away; otherwise the shot is skipped but the
        // reload still runs.
        yield return new WaitForSeconds(0.5f);

        if (thePlayer != null)
        {
            if (ghostToMove.transform.localScale.x < 0)
            {
                if (ghostToMove.transform.position.x > thePlayer.transform.position.x && distanceToPlayer > 2)
                {
                    ghostAnim.SetTrigger("Shoot");
                    candleAnim.SetTrigger("Shoot");
                    Instantiate(ghostBullet, shootSource.transform.position, shootSource.transform.rotation);
                    Instantiate(shootParticle, shootSource.transform.position, shootSource.transform.rotation);

                    // Hiding the light and making the candle fully transparent marks the shot as
                    // spent until ResetFire restores them.
                    light.SetActive(false);
                    candle.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0); //set candle invisible
                }
            }

            if (ghostToMove.transform.localScale.x > 0)
            {
                if (ghostToMove.transform.position.x < thePlayer.transform.position.x && distanceToPlayer > 2)
                {
                    ghostAnim.SetTrigger("Shoot");
                    candleAnim.SetTrigger("Shoot");
                    Instantiate(ghostBullet, shootSource.transform.position, shootSource.transform.rotation);
                    Instantiate(shootParticle, shootSource.transform.position, shootSource.transform.rotation);

                    light.SetActive(false);
                    candle.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0); //set candle invisible                  
                }
            }

            // Only ResetFire sets canShoot back to true, so the ghost stays stopped until it
            // finishes.
            StartCoroutine(ResetFire());
        }
    }

    IEnumerator ResetFire() //warming pewpew
    {
        // Reload time is canShootAfterSeconds times 0.8 to 1.2; with 3 seconds it is 2.4 to 3.6.
        yield return new WaitForSeconds(canShootAfterSeconds * Random.Range(0.8f, 1.2f));
        Instantiate(shootParticle, shootSource.transform.position, shootSource.transform.rotation);

        candle.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1); //set candle visible 
        light.SetActive(true);
        lightCandleSound.Play();
        canShoot = true;

    }

}
