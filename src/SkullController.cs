/*
 * Enemy that shoots at the player when the player is within shootFromDistance. It first plays a
 * spit animation and sound, then fires a bullet, then waits a randomized delay before the next
 * cycle. A hit from a bullet reveals the head and tombstone, spawns death particles, shakes the
 * camera and destroys the enemy.
 */
using UnityEngine;

public class SkullController : MonoBehaviour
{
    private PlayerController thePlayer;
    private Animator myAnim;

    public GameObject theHead;
    public GameObject bullet, spawnPosition, deathParticle, tombstoneMark;

    public float timeBetweenShots, shootFromDistance;
    private float countdownTimer;

    private bool isSpitting;

    private ShakeCameraController theCameraShaker;

    private AudioSource shootSound;

    private void Start()
    {
        thePlayer = FindObjectOfType<PlayerController>();
        myAnim = GetComponent<Animator>();
        shootSound = GetComponent<AudioSource>();
        theCameraShaker = GetComponent<ShakeCameraController>();
    }

    private void Update()
    {
        if (Vector2.Distance(transform.position, thePlayer.transform.position) <= shootFromDistance)
        {
            // The timer only counts down while the player is in range. It starts at 0, so the
            // first in-range frame spits and the next one shoots.
            countdownTimer -= Time.deltaTime;

            // isSpitting allows one spit per cycle until Shoot clears it, so the animation and
            // sound start about 0.1 s before the bullet.
            if (countdownTimer < .1f && !isSpitting)
            {
                Spit();
            }
            else if (countdownTimer < 0)
            {
                Shoot();
                // With timeBetweenShots 2, the next delay falls between 1.6 and 2.4 seconds.
                countdownTimer = timeBetweenShots * Random.Range(.8f, 1.2f);
                isSpitting = false;
            }
        }
    }

    private void Shoot()
    {
        // Sets x scale to 1 when the player is to the left and -1 otherwise, turning the skull
        // toward the player before firing.
        if(thePlayer.transform.position.x - transform.position.x < 0f)
        {
            transform.localScale = new Vector3(1f, 1f, 1f);
        } else
        {
            transform.localScale = new Vector3(-1f, 1f, 1f);
        }
        Instantiate(bullet, spawnPosition.transform.position, spawnPosition.transform.rotation);
    }

    private void Spit()
    {
        isSpitting = true;
        myAnim.SetTrigger("Shoot");
        shootSound.pitch = Random.Range(1.5f, 1.8f);
        shootSound.Play();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Bullet")
        {
            theHead.SetActive(true);
            Instantiate(deathParticle, transform.position, transform.rotation);
            tombstoneMark.SetActive(true);
            theCameraShaker.ShakeCamera();
            Destroy(gameObject);
        }
    }
}
