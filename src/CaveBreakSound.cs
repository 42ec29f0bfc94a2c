using UnityEngine;

public class CaveBreakSound : MonoBehaviour
{
    public AudioSource caveBreakSound;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Plays for any collider entering, with no tag check.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)

    {
        caveBreakSound.Play();
    }
}
