/*
 * Fires a boss fist straight along x in the boss's facing direction with a fixed spin; unlike the
 * fart shot it ignores ground and only bursts on the player or a wall.
 */
using UnityEngine;

public class BossFistBullet : MonoBehaviour
{
    public float moveSpeedX;
    private float rotationForce;
    private HulkController theBoss;
    private Rigidbody2D myRigidBody;
    public GameObject particlesBlast;
    
    // Start is called before the first frame update
    void Start()
    {
        myRigidBody = GetComponent<Rigidbody2D>();
        theBoss = FindObjectOfType<HulkController>();
        // 480 degrees per second, signed by the boss's x scale so the fist rolls the way it
        // travels.
        rotationForce = 480f * theBoss.transform.localScale.x;
        moveSpeedX = moveSpeedX * theBoss.transform.localScale.x * Random.Range(0.9f,1.1f);
        myRigidBody.velocity = new Vector3(moveSpeedX,0,0f);
        myRigidBody.angularVelocity = rotationForce;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Player" || other.tag == "Wall")

        {
            Instantiate(particlesBlast,transform.position,transform.rotation);
            Destroy(gameObject);
        }
    }
}
