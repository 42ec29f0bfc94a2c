/*
 * Lobs a spinning chip toward the player's side and bursts it on the player, ground or a wall.
 */
using UnityEngine;

public class ChipSingleBullet : MonoBehaviour
{

    public float moveSpeed;
    private PlayerController thePlayer;
    private Rigidbody2D myRigidBody;
    private float rotationForce = 720f;
    public GameObject particlesBlast;

    // Start is called before the first frame update
    void Start()
    {
        myRigidBody = GetComponent<Rigidbody2D>();
        thePlayer = FindObjectOfType<PlayerController>();
        // About 4 percent jitter; the vertical speed is always twice the horizontal, e.g. 5 gives
        // a velocity of plus or minus 5 across and 10 up.
        moveSpeed = moveSpeed * Random.Range(0.96f,1.04f);
       if(thePlayer != null)
       {
         if(thePlayer.transform.position.x < transform.position.x)
         
        {
            myRigidBody.velocity = new Vector3(-moveSpeed, moveSpeed*2f, 0f);
            // The spin sign flips with direction so the chip turns the same way relative to its
            // travel.
            myRigidBody.angularVelocity = rotationForce; 

        } else{
       
        myRigidBody.velocity = new Vector3(moveSpeed, moveSpeed*2f, 0f);
         myRigidBody.angularVelocity = -rotationForce;

        }
        } else{
            // Without a player the chip is thrown left by default.
            myRigidBody.velocity = new Vector3(-moveSpeed,moveSpeed * 2f, 0f);
            myRigidBody.angularVelocity = rotationForce; 
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D other)

    {
        if(other.tag=="Player" || other.tag=="Ground" || other.tag=="Wall")

        {  Instantiate(particlesBlast,transform.position,transform.rotation);

            Destroy(gameObject);
        }
    }
}
