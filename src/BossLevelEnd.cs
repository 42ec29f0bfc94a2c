/*
 * Plays the boss level's ending when the player touches this trigger. Start caches the player,
 * pause screen, camera, level manager and, if present, the thunder panel and music controller,
 * then snaps this object onto the player. LevelEndCo then runs a timed sequence: freeze and
 * protect the player, save progress to PlayerPrefs, switch music, dance and fart, walk the player
 * out, and finally hand off to LevelEndSettings.EndLevel on the same object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;
using UnityEngine.SceneManagement;

public class BossLevelEnd : MonoBehaviour
{
   private PlayerController thePlayer;
   private PauseScreen thePauseScreen;
   private CameraController theCamera;
   private LevelManager theLevelManager;
   private GameObject thunderPanel;
    public float waitToMove;

   private bool movePlayer;

   public float waitToFart;
   
    public float waitToLoad;
    private MusicController theMusicController;
   
    // Start is called before the first frame update
    void Start()
    {
        thePlayer = FindObjectOfType<PlayerController>();
        thePauseScreen = FindObjectOfType<PauseScreen>();
        theCamera = FindObjectOfType<CameraController>();
        theLevelManager = FindObjectOfType<LevelManager>();
        if(GameObject.Find("ThunderPanel") != null)
        {
            thunderPanel = GameObject.Find("ThunderPanel");
        }

        if(FindObjectOfType<MusicController>() != null)

        {
            theMusicController = FindObjectOfType<MusicController>();

        }

        transform.position = thePlayer.transform.position;

        
    }

    // Update is called once per frame
    void Update()
    {
        // Set late in LevelEndCo; from then on the player is pushed along x at its own moveSpeed
        // every frame.
        if(movePlayer)

        {
            thePlayer.myRigidBody.velocity = new Vector3(thePlayer.moveSpeed,0f,0f);
        }
    }

    void OnTriggerEnter2D(Collider2D other)
   {
       if(other.tag=="Player")

       {   
           StartCoroutine(LevelEndCo());
       }
   }

   public IEnumerator LevelEndCo()

   {
        thePlayer.canMove = false;
        theCamera.followTarget = false;
        thePlayer.invincible = true;
        thePlayer.myRigidBody.velocity = Vector3.zero;
        yield return new WaitForSeconds(0.5f);
        if(thunderPanel != null)
        {
            thunderPanel.SetActive(false);
        }
        //Add Sigi Bonus
        string levelNumber = Regex.Replace(SceneManager.GetActiveScene().name, "[^0-9]", string.Empty);
        // Only the digits of the scene name are kept, so a scene named Level12 gives 12; the
        // Level12SigiBonus key set here is what CalculateGamePercentage counts.
        int levelNumberInt = int.Parse(levelNumber); 
        PlayerPrefs.SetInt("Level"+levelNumberInt+"SigiBonus",1);
        PlayerPrefs.SetInt("LastPlayedLevel",levelNumberInt);
        if(theMusicController != null)

        {
            theMusicController.PlayStingerMusic();
            theMusicController.StopLevelMusic();

        }
        yield return new WaitForSeconds(0.1f);
        thePlayer.myAnimator.SetBool("Dance",true);
        yield return new WaitForSeconds(waitToFart);
        thePlayer.myAnimator.SetBool("Dance",false);
        thePlayer.Fart();



        // LevelCompleted runs only after the fart and waitToMove, and the scene ends waitToLoad
        // seconds after that.
        yield return new WaitForSeconds(waitToMove);
        movePlayer = true;
        theLevelManager.LevelCompleted();
        yield return new WaitForSeconds(waitToLoad);
        thePlayer.DestroyActions();
        thePauseScreen.DestroyActions();
        GetComponent<LevelEndSettings>().EndLevel();
   }
}
