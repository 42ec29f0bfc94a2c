/*
 * Marks a checkpoint as reached when the player touches it. Each touch sets the active sprite and
 * activeCheckpoint and destroys idleParticles, while the sound and a colour flash play only on the
 * first touch, guarded by particleHasBurst. Flash steps the sprite's tint once per frame through
 * red, green and blue with clear frames between, and ends on opaque white, the untinted colour.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CheckpointController : MonoBehaviour
{
   public Sprite checkpointActive;
   private SpriteRenderer theSpriteRenderer;
   private AudioSource checkPointSound;
   public bool activeCheckpoint;
   public GameObject idleParticles;
   
   
   /// <summary>
   /// Stays true once set, so re-entering the checkpoint never replays the sound or flash.
   /// </summary>
   private bool particleHasBurst;

    // Start is called before the first frame update
    void Start()
    {
        theSpriteRenderer = GetComponent<SpriteRenderer>();
        checkPointSound = GetComponent<AudioSource>();
        
    }

    void OnTriggerEnter2D(Collider2D other)

    {

        if(other.tag=="Player")
        {
         // Runs on every player touch, not only the first.
         theSpriteRenderer.sprite = checkpointActive;
         activeCheckpoint = true;
         Destroy(idleParticles);
         
         if(!particleHasBurst)
         {
             checkPointSound.Play();
             StartCoroutine(Flash());
             particleHasBurst = true;
         }
        }

    }

    IEnumerator Flash ()

    {
        // Each WaitForEndOfFrame holds a colour for one rendered frame, so the 25 steps last about
        // 0.4 seconds at 60 frames per second.
        yield return new WaitForEndOfFrame();
        theSpriteRenderer.color = new Color(1f,0f,0f,1f);

        yield return new WaitForEndOfFrame();
        theSpriteRenderer.color = new Color(1f,1f,1f,0f);

        yield return new WaitForEndOfFrame();
        theSpriteRenderer.color = new Color(0f,1f,0f,1f);

        yield return new WaitForEndOfFrame();
        theSpriteRenderer.color = new Color(1f,1f,1f,0f);

        yield return new WaitForEndOfFrame();
        theSpriteRenderer.color = new Color(0f,0f,1f,1f);

        yield return new WaitForEndOfFrame();
        theSpriteRenderer.color = new Color(1f,1f,1f,0f);

        yield return new WaitForEndOfFrame();
        // One cycle is red, clear, green, clear, blue, clear, white; it runs three times before a
        // shorter closing sequence.
        theSpriteRenderer.color = new Color(1f,1f,1f,1f);

        yield return new WaitForEndOfFrame();
        theSpriteRenderer.color = new Color(1f,0f,0f,1f);

        yield return new WaitForEndOfFrame();
        theSpriteRenderer.color = new Color(1f,1f,1f,0f);

        yield return new WaitForEndOfFrame();
        theSpriteRenderer.color = new Color(0f,1f,0f,1f);

        yield return new WaitForEndOfFrame();
        theSpriteRenderer.color = new Color(1f,1f,1f,0f);

        yield return new WaitForEndOfFrame();
        theSpriteRenderer.color = new Color(0f,0f,1f,1f);

        yield return new WaitForEndOfFrame();
        theSpriteRenderer.color = new Color(1f,1f,1f,0f);

        yield return new WaitForEndOfFrame();
        theSpriteRenderer.color = new Color(1f,1f,1f,1f);

        yield return new WaitForEndOfFrame();
        theSpriteRenderer.color = new Color(1f,0f,0f,1f);

        yield return new WaitForEndOfFrame();
        theSpriteRenderer.color = new Color(1f,1f,1f,0f);

        yield return new WaitForEndOfFrame();
        theSpriteRenderer.color = new Color(0f,1f,0f,1f);

        yield return new WaitForEndOfFrame();
        theSpriteRenderer.color = new Color(1f,1f,1f,0f);

        yield return new WaitForEndOfFrame();
        theSpriteRenderer.color = new Color(0f,0f,1f,1f);

        yield return new WaitForEndOfFrame();
        theSpriteRenderer.color = new Color(1f,1f,1f,0f);

        yield return new WaitForEndOfFrame();
        theSpriteRenderer.color = new Color(1f,1f,1f,1f);

        yield return new WaitForEndOfFrame();
        theSpriteRenderer.color = new Color(1f,1f,1f,0f);

        yield return new WaitForEndOfFrame();
        theSpriteRenderer.color = new Color(0f,0f,1f,1f);

        yield return new WaitForEndOfFrame();
        theSpriteRenderer.color = new Color(1f,1f,1f,0f);

        yield return new WaitForEndOfFrame();
        // Ending on opaque white leaves the sprite drawn in its own colours; any other final value
        // would leave it tinted or invisible.
        theSpriteRenderer.color = new Color(1f,1f,1f,1f);

    }

}
