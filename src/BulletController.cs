/*
 * Moves a player bullet and decides what it does on contact. Start sets its direction from the
 * player's facing, a random speed and a vertical spray, Update keeps the horizontal speed fixed
 * each frame, and OnTriggerEnter2D destroys it, or for weapon 3 lets it pass through enemies and
 * destructibles with reduced speed and an upward kick.
 */
using UnityEngine;

public class BulletController : MonoBehaviour
{

    public float bulletSpeed;
    private float bulletSpeedVariation;
    public float sprayRange;
    private Rigidbody2D myRigidBody;
    private PlayerController thePlayer;
    public int damageToGive;

    public GameObject particlesBlast;
    public GameObject waterSplash;

    // Start is called before the first frame update
    void Start()
    {
        myRigidBody = GetComponent<Rigidbody2D>();
        thePlayer = FindObjectOfType<PlayerController>();
        if(thePlayer != null)
        {
            if(thePlayer.transform.localScale.x < 0f)
        {
                bulletSpeed = -bulletSpeed;
                transform.localScale  = new Vector3(-1f,1f,1f);
        }
        
        bulletSpeed = bulletSpeed * Random.Range(0.8f,1.2f);
          // Weapons 1, 3 and 4 get an upward component between 10 and sprayRange; the rest spray
          // evenly above and below.
          if(thePlayer.activeWeapon != 1 && thePlayer.activeWeapon != 3 && thePlayer.activeWeapon != 4)
        {
                sprayRange = Random.Range(-sprayRange,sprayRange);

        }else{

                sprayRange = Random.Range(10f,sprayRange);
        }
        }
        
    myRigidBody.velocity = new Vector3(bulletSpeed,sprayRange,0f);
    }

    // Update is called once per frame
    void Update()
    {
        // Reapplying bulletSpeed keeps x constant while y follows gravity and AddForce.
        myRigidBody.velocity = new Vector3(bulletSpeed,myRigidBody.velocity.y,0f);
    }

    void OnTriggerEnter2D(Collider2D other)

    {
        if(other.tag=="Enemy" && thePlayer!=null)

        {   
            if(thePlayer.activeWeapon != 3)
            {
            Destroy(gameObject);
            } else{

                // Weapon 3 pierces: a speed of 10 drops to 4 after an enemy, or to about 7.7 after
                // a destructible.
                bulletSpeed = bulletSpeed/2.5f;
                myRigidBody.AddForce(new Vector2(0f,700f));
            }
        } else if(other.tag=="Destructible" && thePlayer!=null)

        {   
             Instantiate(particlesBlast,transform.position,transform.rotation);
            if(thePlayer.activeWeapon != 3)
            {
            
            Destroy(gameObject);

            } else{

                bulletSpeed = bulletSpeed/1.3f;
                myRigidBody.AddForce(new Vector2(0f,150f));
            }
        } else if(other.tag=="Water")
        {
            Instantiate(waterSplash,transform.position,Quaternion.Euler(new Vector3(0f,0f,0f)));
            Destroy(gameObject);
        } else{
            Instantiate(particlesBlast,transform.position,transform.rotation);
            Destroy(gameObject);
        }

        
    }
}
