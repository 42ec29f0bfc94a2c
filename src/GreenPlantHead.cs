/*
 * Turns into a timed blast after a collision: it beeps, waits a second, moves to the Bullets layer
 * and widens its collider to radius 2.4, then 0.1 s later shakes the camera, spawns particles and
 * removes itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GreenPlantHead : MonoBehaviour
{
    public GameObject deathParticle;
    public GameObject greenParticle;
    private ShakeCameraController theCameraShaker;
    public CircleCollider2D myCollider;

    private bool beeping;
    public AudioSource beepSound;

    // Start is called before the first frame update
    void Start()
    {
        theCameraShaker = GetComponent<ShakeCameraController>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Every collision starts another Destroy coroutine and restarts the beep.
    /// </summary>
    void OnCollisionEnter2D(Collision2D other)
    {
        Instantiate(greenParticle, transform.position, transform.rotation);
        StartCoroutine(Destroy());
        beepSound.Play();

    }

    IEnumerator Destroy()
    {
        yield return new WaitForSeconds(1f);

        this.gameObject.layer = LayerMask.NameToLayer("Bullets");

        myCollider.radius = 2.4f;
        yield return new WaitForSeconds(0.1f);

        theCameraShaker.ShakeCamera();
        Instantiate(deathParticle, this.transform.position, this.transform.rotation);
        Instantiate(greenParticle, this.transform.position, this.transform.rotation);
        beepSound.Stop();
        // With an argument this call resolves to UnityEngine.Object.Destroy, not to the coroutine
        // of the same name.
        Destroy(this.gameObject);
    }
}
