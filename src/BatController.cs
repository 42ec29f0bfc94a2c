/*
 * Drives a bat enemy that sleeps until the player comes within wakeUpDistance, then chases the
 * player every frame with a small random change in speed and turns to face them. When the assigned
 * rigidbody reference turns null, it shows the body-part pieces, spawns a particle blast and
 * sometimes a coin. The active flag turns on inside wakeUpDistance but only turns off beyond 17
 * units.
 */
using UnityEngine;

public class BatController : MonoBehaviour
{

    public float moveSpeed;
    public float wakeUpDistance;
    public bool active;
    public bool awake = false;
    private bool hasBurst;
    private bool hasPlayedSound;
    public Animator batToMoveAnim;
    public Rigidbody2D batToMoveRigidBody;
    private PlayerController thePlayer;

    private float randomNumber;

    public GameObject[] bodyParts;
    public GameObject batHolder;
    public GameObject particleBlast;
    public GameObject coin;
    private AudioSource bats;


    // Use this for initialization
    void Start()
    {
        thePlayer = FindObjectOfType<PlayerController>();
        bats = GetComponent<AudioSource>();

    }

    // Update is called once per frame
    void Update()
    {
        // A null rigidbody is the sign that the bat has been destroyed. Unity's null check also
        // counts a destroyed object as null.
        if(batToMoveRigidBody)
        {
            float dist = Vector2.Distance(batToMoveRigidBody.position, thePlayer.transform.position);
            if (dist < wakeUpDistance)
            {
                active = true;
                if (!hasPlayedSound)
                {
                    // The int overload of Random.Range excludes its upper bound, so it returns 0
                    // or 1 and the sound plays half the time. hasPlayedSound limits this to one
                    // roll per bat, even if it wakes again.
                    int createsound = Random.Range(0, 2);
                    if (createsound == 0)
                    {
                        bats.Play();
                    }
                    hasPlayedSound = true;
                }
            }
            else if (dist > 17f)
            {
                active = false;
            }

            if (active)
            {
                // Speed is scaled by a factor between 0.9 and 1.1 on each frame. With moveSpeed 5,
                // the bat moves at 4.5 to 5.5 units per second.
                randomNumber = Random.Range(0.9f, 1.1f);
                batToMoveRigidBody.transform.position = Vector3.MoveTowards(batToMoveRigidBody.transform.position, thePlayer.transform.position, moveSpeed * randomNumber * Time.deltaTime);
                batHolder.transform.position = batToMoveRigidBody.transform.position;
            }


            if (active && !awake)
            {
                batToMoveAnim.SetBool("Awake", true);
                awake = true;
            }


            if (thePlayer.transform.position.x > batToMoveRigidBody.transform.position.x)
            {
                batToMoveRigidBody.transform.localScale = new Vector3(1f, 1f, 1f);
            }
            else
            {
                batToMoveRigidBody.transform.localScale = new Vector3(-1f, 1f, 1f);
            }
        }
        else
        {
            if (!hasBurst)
            {
                EnableBodyParts();
            }
        }

    }

    void EnableBodyParts()
    {
        hasBurst = true;
        for (int i = 0; i < bodyParts.Length; i++)
        {
            bodyParts[i].gameObject.SetActive(true);
        }
        Instantiate(particleBlast, batHolder.transform.position, batHolder.transform.rotation);
        // The roll is 0 to 9, and only 0 or 1 spawns a coin, which is a 20% chance.
        int spawnCoin = Random.Range(0, 10);
        if (spawnCoin < 2)
        {
            Instantiate(coin, batHolder.transform.position, batHolder.transform.rotation);
        }
    }

}
