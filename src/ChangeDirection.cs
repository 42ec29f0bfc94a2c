using UnityEngine;

public class ChangeDirection : MonoBehaviour
{
    public SpiderController myParent;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D other)

    {
        if(other.tag == "Wall")

        {
            // The trigger's facing and the spider's speed flip together, so each wall contact
            // reverses the spider exactly once.
            transform.localScale = new Vector3(transform.localScale.x * -1f,transform.localScale.y,transform.localScale.z);
            myParent.moveSpeed = myParent.moveSpeed * -1f;
        }
    }
}
