/*
 * Runs a stationary plant enemy that, while the player is within shootFromDistance, counts down,
 * plays a spit animation and sound while turning toward the player, then spawns a bullet shortly
 * after and rearms with a randomized delay. A trigger contact tagged Bullet or Rock activates
 * theHead, spawns particles, shakes the camera and destroys the plant.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GreenPlantController : MonoBehaviour
{
    private PlayerController thePlayer;
    private Animator myAnim;

    public GameObject theHead;
    public GameObject bullet;
    public GameObject spawnPosition;
    public GameObject deathParticle;
    public GameObject greenParticle;
    public float timeBetweenShots;
    public float shootFromDistance;
    /// <summary>
    /// Starting at 0.1, already below the 0.15 spit threshold, makes the first in-range frame spit
    /// at once and shoot after about 0.1 s more of in-range time.
    /// </summary>
    private float countdownTimer = 0.1f;
    private bool isSpitting;

    private ShakeCameraController theCameraShaker;
    private AudioSource shootSound;


    // Start is called before the first frame update
    void Start()
    {
        thePlayer = FindObjectOfType<PlayerController>();
        myAnim = GetComponent<Animator>();
        shootSound = GetComponent<AudioSource>();
        theCameraShaker = GetComponent<ShakeCameraController>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Vector2.Distance(transform.position, thePlayer.transform.position) <= shootFromDistance)
        {
            // The timer only runs while the player is in range, so it pauses when the player
            // leaves.
            countdownTimer -= Time.deltaTime;

            // Because of the else, Shoot never runs on the same frame as Spit.
            if (countdownTimer < 0.15f && isSpitting == false)
            {
                Spit();
            }
            else if (countdownTimer < 0)
            {
                Shoot();
                // Rearm delay is timeBetweenShots times 0.8 to 1.2; with 2 seconds that is 1.6 to
                // 2.4.
                countdownTimer = timeBetweenShots * Random.Range(0.8f, 1.2f);
                isSpitting = false;
            }
        }
    }

    void Shoot()
    {
        Instantiate(bullet, spawnPosition.transform.position, spawnPosition.transform.rotation);
    }

    void Spit()
    {
        isSpitting = true;
        myAnim.SetTrigger("Shoot");
        shootSound.pitch = Random.Range(0.64f, 0.92f);
        shootSound.Play();

        if (thePlayer.transform.position.x - transform.position.x < 0) //switch direction based on player
        {
            transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            transform.localScale = new Vector3(-1, 1, 1);
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Bullet" || other.tag == "Rock")
        {
            theHead.SetActive(true);
            Instantiate(greenParticle, transform.position, transform.rotation);
            Instantiate(deathParticle, transform.position, transform.rotation);
            theCameraShaker.ShakeCamera();

            Destroy(gameObject);
        }
    }
}
