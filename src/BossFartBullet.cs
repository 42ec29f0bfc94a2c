/*
 * Launches a spinning boss projectile and bursts it on contact: Start sets velocity and spin once,
 * and OnTriggerEnter2D spawns particlesBlast and destroys the object when it touches the player,
 * ground or a wall.
 */
using UnityEngine;

public class BossFartBullet : MonoBehaviour
{
    public float moveSpeedX;
    public float moveSpeedY;
    private float rotationForce;
    private HulkController theBoss;
    private Rigidbody2D myRigidBody;
    public GameObject particlesBlast;
    
    // Start is called before the first frame update
    void Start()
    {
        myRigidBody = GetComponent<Rigidbody2D>();
        theBoss = FindObjectOfType<HulkController>();
        rotationForce = Random.Range(-360f,360f);
        moveSpeedY = moveSpeedY * Random.Range(0.9f,1.1f);
        // The boss's x scale sets both sign and size, e.g. speed 5 at scale -1 gives about -5, so
        // the shot flies the way the boss faces.
        moveSpeedX = moveSpeedX * theBoss.transform.localScale.x * Random.Range(0.9f,1.1f);
        myRigidBody.velocity = new Vector3(moveSpeedX,moveSpeedY,0f);
        myRigidBody.angularVelocity = rotationForce;

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Player" || other.tag == "Ground" || other.tag == "Wall")

        {
            Instantiate(particlesBlast,transform.position,transform.rotation);
            Destroy(gameObject);
        }
    }
}
