/*
 * Runs one level's player state: health, lives, coins, the collectible bonus counter, respawning
 * and short speech lines. Coins, lives and bonus flags carry between scenes through PlayerPrefs.
 * Awake reads how the scene was entered and picks the day time before Start clears the bonus-level
 * flags, so that order matters. Update watches health and calls Respawn once it reaches zero.
 * Respawn either ends the game or starts the RespawnTimer coroutine, which resets ResetOnRespawn
 * objects, moves the player back and plays a timed thunder sequence. Other scripts call the add,
 * hurt and speech methods, which refresh the UI as they change values.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using InControl;

public class LevelManager : MonoBehaviour
{
    private CameraController theCamera;
    private TouchManager touchControls;

    public GameObject fadeInScreen, fadeOutScreen;
    public float waitToRespawn;
    private PlayerController thePlayer;
    private MusicController theMusicController;

    public int coinCount;
    public Text coinText;
    public AudioSource coinSound;
    public ScaleEffect scaleCoinsText;

    public Image heart1, heart2, heart3;
    public Sprite heartFull, heartEmpty;

    /// <summary>
    /// UpdateHeartMeter draws three heart images for values 1 to 3, so this value stays in step
    /// with those three images.
    /// </summary>
    [HideInInspector]
    public int maxHealth = 3;
    public int currentHealth;

    public AudioSource hurtPlayerSound, healthUpSound;

    public int minLevelWeapon, maxLevelWeapon;

    /// <summary>
    /// Loaded from the BonusCount key in Start; a value of 4 or more counts as the full set of
    /// collectibles.
    /// </summary>
    public int addBonusLife;
    private SigiBonusUI[] sigiBonus;
    public AudioSource collected4Sigis, bonusEnter;

    private ResetOnRespawn[] objectsToReset;

    private bool gameOver;

    public Text livesText;
    public int startingLives;
    public int currentLives;
    public AudioSource livesSound;
    public GameObject  livesTextPosition;
    public ScaleEffect scaleLivesText;

    public AudioSource killPlaneDeathSound;

    public GameObject thunderPanel, gameOverScreen;

    public bool fromBonusLevel;
    public Transform bonusLevelExitPoint;
    public GameObject bonusLevelEnter, textOnceDone;
    private GameObject caveEnterLeft, caveEnterRight;

    /// <summary>
    /// Read from the Language key; values 0 to 3 pick the pouletText entry and the block of 20 in
    /// respawnTexts.
    /// </summary>
    public int activeLanguage;
    public Text speechText;
    public string textToDisplay;
    private string[] pouletText;
    /// <summary>
    /// Set to 2.8 seconds in Start; UpdateSpeechText copies it into textTimer each time a line is
    /// shown.
    /// </summary>
    private float timeToShowText;
    public float textTimer;
    private string[] respawnTexts;
    private int randomText;

    /// <summary>
    /// Holds 0, 1 or 2 from SetDayTime, the stored value after a bonus level, or 2 in Level0.
    /// </summary>
    public int dayTime;
    public bool isBonusLevel;

    void Awake()
    {
        // Time.timeScale is global and survives scene loads, so it is set back to normal speed
        // here.
        Time.timeScale = 1f;

        thePlayer = FindObjectOfType<PlayerController>();

        if (GameObject.Find("CaveBonusEntranceLeft") != null)
        {
            caveEnterLeft = GameObject.Find("CaveBonusEntranceLeft");
        }
        if (GameObject.Find("CaveBonusEntranceRight") != null)
        {
            caveEnterRight = GameObject.Find("CaveBonusEntranceRight");
        }
        // A stored FromBonusLevel of 1 means the player is coming back from a bonus level, so the
        // player is placed at the exit point and the stored day time is kept instead of rolling a
        // new one.
        if (PlayerPrefs.HasKey("FromBonusLevel"))
        {
            if (PlayerPrefs.GetInt("FromBonusLevel") == 1)
            {
                thePlayer.transform.position = bonusLevelExitPoint.position;
                dayTime = PlayerPrefs.GetInt("CurrentDaytime");

                if (caveEnterLeft != null)
                {
                    // The textOnceDone object goes one unit to the right of a left entrance, or
                    // one unit to the left of a right one.
                    Instantiate(textOnceDone, new Vector3(caveEnterLeft.transform.position.x + 1,
                    caveEnterLeft.transform.position.y, 0f), transform.rotation);
                }
                if (caveEnterRight != null)
                {
                    Instantiate(textOnceDone, new Vector3(caveEnterRight.transform.position.x - 1,
                    caveEnterRight.transform.position.y, 0f), transform.rotation);
                }

                // The bonus entrance is removed for this visit, since the bonus level has just
                // been played.
                Destroy(bonusLevelEnter);
            }
            else
            {
                // Rolls a day time different from the one stored under CurrentDaytime.
                SetDayTime();
            }
        }
        else
        {
            SetDayTime();
        }

        // Level0 always uses day time 2, overriding any value chosen above.
        if (SceneManager.GetActiveScene().name == "Level0")
        {
            dayTime = 2;
        }

        // Clears the game-over flag that Respawn sets when the last life is lost.
        PlayerPrefs.SetInt("GameOver", 0);

        activeLanguage = PlayerPrefs.GetInt("Language");
    }

    void Start()
    {
        timeToShowText = 2.8f;

        touchControls = FindObjectOfType<TouchManager>();

        if (Input.touchSupported) 
        {
            touchControls.controlsEnabled = true;
        }
        else
        {
            touchControls.controlsEnabled = false;
        }

        fadeInScreen.SetActive(true);

        currentHealth = maxHealth;

        // Without a saved Coins key, the Inspector value of coinCount is kept.
        if (PlayerPrefs.HasKey("Coins"))
        {
            coinCount = PlayerPrefs.GetInt("Coins");
        }

        coinText.text = "" + coinCount;

        if (PlayerPrefs.HasKey("Lives"))
        {
            currentLives = PlayerPrefs.GetInt("Lives");
        }
        else
        {
            currentLives = startingLives;
        }

        livesText.text = "x" + currentLives;
        
        // The SigiBonusUI objects are collected once here; UpdateSigiBonus walks this array.
        sigiBonus = FindObjectsOfType<SigiBonusUI>();
        UpdateSigiBonus();
        
        addBonusLife = PlayerPrefs.GetInt("BonusCount");
        // With all four collected, the counter icons are hidden and a per-scene key, scene name
        // plus SigiBonus, records the bonus.
        if (addBonusLife == 4)
        {
            for (int i = 0; i < sigiBonus.Length; i++)
            {
                sigiBonus[i].gameObject.SetActive(false);
            }

            PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "SigiBonus", 1);
        }

        // Both bonus flags are cleared only after Awake has read FromBonusLevel, so a later load
        // of this scene starts normally unless something sets them again.
        PlayerPrefs.SetInt("IsBonusLevel", 0);
        PlayerPrefs.SetInt("FromBonusLevel", 0);

        if (bonusLevelEnter != null)
        {
            // The left entrance wins when both exist; the entrance object sits one unit inside
            // whichever one is used.
            if (caveEnterLeft != null)
            {
                bonusLevelEnter.transform.position = new Vector3(caveEnterLeft.transform.position.x + 1,
                caveEnterLeft.transform.position.y, 0f);
            }
            else if (caveEnterRight != null)
            {
                bonusLevelEnter.transform.position = new Vector3(caveEnterRight.transform.position.x - 1,
                caveEnterRight.transform.position.y, 0f);
            }
        }

        // Holds four blocks of 20 lines, one block per activeLanguage value, filled by
        // SetRespawnTexts.
        respawnTexts = new string[80]; 
        SetRespawnTexts();
        // Allocated empty; SetPouletText fills it when called.
        pouletText = new string[4];

        theCamera = FindObjectOfType<CameraController>();
        // The LevelSelect scene drives its own movement, so the camera follows the player only in
        // other scenes.
        if (SceneManager.GetActiveScene().name != "LevelSelect")
        {
            theCamera.followTarget = true;
        }

        // The music controller is optional; every use checks it for null.
        if (FindObjectOfType<MusicController>() != null)
        {
            theMusicController = FindObjectOfType<MusicController>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Respawn either refills health or sets gameOver, so this runs once per death and not
        // every frame.
        if (currentHealth <= 0 && !gameOver)
        {
            Respawn();
        }

        // The speech line stays while the timer runs; once it reaches zero the text is cleared
        // every frame.
        if (textTimer > 0)
        {
            textTimer -= Time.deltaTime;
        }
        else
        {
            speechText.text = string.Empty;
        }
    }

    public void Respawn()
    {
        // One life is spent before the check, so a player on 1 life reaches 0 and gets the
        // game-over branch.
        currentLives--;
        livesText.text = "x" + currentLives;

        if (currentLives <= 0)
        {
            gameOver = true;
            thePlayer.gameObject.SetActive(false);
            PlayerPrefs.SetInt("GameOver", 1);

            if (theMusicController != null)
            {
                theMusicController.StopLevelMusic();
            }

            gameOverScreen.SetActive(true);
        }
        else
        {
            // Health is refilled here, before the delay, which stops Update from calling Respawn
            // again on the next frame.
            thePlayer.canMove = false;

            currentHealth = maxHealth;
            // The player is detached from any moving platform it had been parented to.
            thePlayer.transform.parent = null;
            thePlayer.onPlatform = false;
            StartCoroutine(RespawnTimer());
        }
    }

    public IEnumerator RespawnTimer()
    {
        thePlayer.gameObject.SetActive(false);

        if (theMusicController != null)
        {
            theMusicController.PauseLevelMusic();
        }

        // The player stays hidden and the music paused for waitToRespawn seconds.
        yield return new WaitForSeconds(waitToRespawn);

        // Health was already reset to maxHealth in Respawn, so the hearts now show full.
        UpdateHeartMeter();

        // The search runs on each respawn, so objects present at that moment are the ones reset.
        objectsToReset = FindObjectsOfType<ResetOnRespawn>();
        for (int i = 0; i < objectsToReset.Length; i++)
        {
            objectsToReset[i].ResetGameObject();
        }

        thePlayer.transform.position = thePlayer.respawnPosition;
        thePlayer.gameObject.SetActive(true);
        thePlayer.myRigidBody.velocity = Vector3.zero;
        thePlayer.transform.parent = null;
        thePlayer.flashActive = true;
        // The camera uses a fixed smoothing of 8.8 while hasDied is set, then returns to
        // initialSmoothing 1.5 seconds later.
        theCamera.hasDied = true;
        theCamera.smoothing = 8.8f;

        yield return new WaitForSeconds(0.5f);

        thePlayer.flashActive = false;
        // Flashing ends here and the sprite is set back to opaque white.
        thePlayer.playerSprite.color = new Color(1f, 1f, 1f, 1f);
        thunderPanel.SetActive(true);
        thePlayer.myAnimator.SetTrigger("Thunder");
        thePlayer.thunder.SetActive(true);

        yield return new WaitForSeconds(0.5f);

        thePlayer.thunder.SetActive(false);
        thunderPanel.SetActive(false);

        if (theMusicController != null)
        {
            theMusicController.UnPauseLevelMusic();
        }

        // Control returns after about 1 second of flash and thunder; invincibility lasts one more
        // second.
        thePlayer.isRespawning = false;
        thePlayer.canMove = true;

        yield return new WaitForSeconds(1f);

        theCamera.hasDied = false;
        theCamera.smoothing = theCamera.initialSmoothing;
        thePlayer.invincible = false;

        // An integer range excludes its upper bound, so this gives 0 to 3 and a line is shown on
        // one respawn in four.
        int randomNumber = Random.Range(0, 4);
        if (randomNumber == 0)
        {
            // Each language uses its own block; for example activeLanguage 2 picks an index from
            // 40 to 59, and any value above 2 uses 60 to 79.
            if (activeLanguage == 0)
            {
                randomText = Random.Range(0, 20);
            }
            else if (activeLanguage == 1)
            {
                randomText = Random.Range(20, 40);
            }
            else if (activeLanguage == 2)
            {
                randomText = Random.Range(40, 60);
            }
            else 
            {
                randomText = Random.Range(60, 80);
            }
            textToDisplay = respawnTexts[randomText];
            UpdateSpeechText();
        }
    }

    /// <summary>
    /// A total of 100 or more trades 100 coins for a life; the coins past 100 are kept.
    /// </summary>
    public void AddCoins(int coinsToAdd)
    {
        // The coin text pulses on every pickup, even when the total drops back after a life is
        // awarded.
        coinCount += coinsToAdd;
        scaleCoinsText.ScaleUIText();

        // 100 is taken once per call: 95 coins plus 10 makes 105, gives one life and leaves 5.
        if (coinCount >= 100)
        {
            AddLives(1);
            coinCount -= 100;
        }

        coinText.text = "" + coinCount;
    }

    public void AddHealth(int healthToAdd)
    {
        // A pickup at full health changes nothing. Otherwise the sum is capped: health 2 plus 2
        // gives 4, clamped to 3.
        if (currentHealth < maxHealth)
        {
            currentHealth += healthToAdd;
            if (currentHealth > maxHealth)
            {
                currentHealth = maxHealth;
            }
            UpdateHeartMeter();
        }
    }
    /// <summary>
    /// The pitch is random between 1.1 and 1.8, so repeated pickups sound slightly different.
    /// </summary>
    public void HealthUpSound()
    {
        healthUpSound.pitch = Random.Range(1.1f, 1.8f);
        healthUpSound.Play();
    }

    public void AddLives(int livesToAdd)
    {
        // Lives stop growing once they reach 999, and then no sound, text update or heal happens
        // either.
        if (currentLives < 999)
        {
            currentLives += livesToAdd;
            livesSound.Play();
            livesText.text = "x" + currentLives;
            scaleLivesText.ScaleUIText();
            // Gaining a life also refills health.
            currentHealth = maxHealth;
            UpdateHeartMeter();
        }
    }

    public void HurtPlayer(int damageToTake)
    {
        // While the player is invincible, for example during the respawn sequence, damage,
        // knockback and the hurt sound are all skipped.
        if (!thePlayer.invincible)
        {
            // Health may go below zero; Update handles the death on its next frame.
            currentHealth -= damageToTake;

            UpdateHeartMeter();
            thePlayer.KnockBack();
            hurtPlayerSound.Play();
            
            // When this hit leaves health at zero or below, the player's dead-body effect is
            // spawned.
            if (currentHealth <= 0)
            {
                thePlayer.SpawnDeadSigi();
            }
        }   
    }

    /// <summary>
    /// Every counter icon redraws itself first, and the full-set reward plays only when
    /// addBonusLife is 4 or more.
    /// </summary>
    public void UpdateSigiBonus()
    {
        for (int i = 0; i < sigiBonus.Length; i++)
        {
            sigiBonus[i].UpdateMySprite();
        }

        if (addBonusLife >= 4)
        {
            collected4Sigis.Play();

            for (int i = 0; i < sigiBonus.Length; i++)
            {
                sigiBonus[i].ActivateSigiFound();
            }

            PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "SigiBonus", 1);
        }
    }

    /// <summary>
    /// Values 1 to 3 fill that many hearts from the left; any other value shows three empty hearts.
    /// </summary>
    public void UpdateHeartMeter()
    {
        switch (currentHealth)
        {
            case 3:
                heart1.sprite = heartFull;
                heart2.sprite = heartFull;
                heart3.sprite = heartFull;
                return;

            case 2:
                heart1.sprite = heartFull;
                heart2.sprite = heartFull;
                heart3.sprite = heartEmpty;
                return;

            case 1:
                heart1.sprite = heartFull;
                heart2.sprite = heartEmpty;
                heart3.sprite = heartEmpty;
                return;

            default:
                heart1.sprite = heartEmpty;
                heart2.sprite = heartEmpty;
                heart3.sprite = heartEmpty;
                return;
        }
    }

    public void LevelCompleted()
    {
        // The fade-out screen object takes over the end of the level from here.
        fadeOutScreen.SetActive(true);
    }

    /// <summary>
    /// Restarts the display timer, so a new line replaces any line still showing and gets the full
    /// time.
    /// </summary>
    public void UpdateSpeechText()
    {
        textTimer = timeToShowText;
        speechText.text = textToDisplay;
    }

    /// <summary>
    /// Index 0 to 19, 20 to 39, 40 to 59 and 60 to 79 form the four language blocks that
    /// RespawnTimer picks from.
    /// </summary>
    private void SetRespawnTexts()
    {
        respawnTexts[0] = "Did I just fluff?";
        respawnTexts[1] = "Those zombies are off their trolley.";
        respawnTexts[2] = "Hunky-dory, let’s get those zombies.";
        respawnTexts[3] = "Let’s go, I’m full of beans.";
        respawnTexts[4] = "Crikey, that tickles my toes.";
        respawnTexts[5] = "Time to give them a bunch of fives!";
        respawnTexts[6] = "Aye, I’m totally cack-handed.";
        respawnTexts[7] = "Those zombies are such plonkers.";
        respawnTexts[8] = "Don’t get your knickers in a twist now!";
        respawnTexts[9] = "Now that was a right bodge job!";
        respawnTexts[10] = "Let’s get these farty pants moving again.";
        respawnTexts[11] = "Oh bloomin ‘eck, let’s try again.";
        respawnTexts[12] = "Stop making a sausage of it.";
        respawnTexts[13] = "Feeling peckish. Where’s the chippy?";
        respawnTexts[14] = "Let me catch my breath...";
        respawnTexts[15] = "I feel like I haven’t eaten for donkey’s years.";
        respawnTexts[16] = "At this rate, we’ll make it when pigs fly.";
        respawnTexts[17] = "It’s time to do a runner.";
        respawnTexts[18] = "Dog's bollocks!";
        respawnTexts[19] = "Pardon me.";
        respawnTexts[20] = "Ça sue grave dans le boubou.";
        respawnTexts[21] = "On pet plus loin les doigts dans le nez.";
        respawnTexts[22] = "J’aimerai vraiment retrouver cette fille.";
        respawnTexts[23] = "Allez, on se remet en selle.";
        respawnTexts[24] = "On va laisser cuire les zombies dans leur jus.";
        respawnTexts[25] = "J’avais une idée derrière la tête.";
        respawnTexts[26] = "Chaque pet compte, même un petit.";
        respawnTexts[27] = "Une haleine de chacal, ces zombies.";
        respawnTexts[28] = "Argh, des bigoudis sous les orteils.";
        respawnTexts[29] = "Là j’ai des gazouillis de toutes les odeurs.";
        respawnTexts[30] = "Un peu chauve des neurones ou quoi?";
        respawnTexts[31] = "Non, je ne suis pas un zizi-cui-cui!";
        respawnTexts[32] = "Oups, j’ai failli faire dans mon froc.";
        respawnTexts[33] = "C’est la semaine des quatre jeudis ou quoi?";
        respawnTexts[34] = "Pff, j’avais la tête dans le guidon.";
        respawnTexts[35] = "Direction baraque à frittes!";
        respawnTexts[36] = "Ça me fait friser sous le casque.";
        respawnTexts[37] = "J’ai des glouglous dans la tête.";
        respawnTexts[38] = "On y va, pour femme et frites...";
        respawnTexts[39] = "Une bonne grillade vaut deux cuissons.";
        respawnTexts[40] = "Keine Panik, oder vielleicht doch!";
        respawnTexts[41] = "Eine angebissene Fritte hält sich nicht!";
        respawnTexts[42] = "Das kitzelt bis in die Nasenlöcher!";
        respawnTexts[43] = "Frisch aufgeladen und hinten gegen!";
        respawnTexts[44] = "Noch glüht die Kohle!";
        respawnTexts[45] = "Wie das Brötchen, so die Wurst!";
        respawnTexts[46] = "Ein kleiner Pups ist auch ein Pups!";
        respawnTexts[47] = "Eine Scheibe Speck sind zwei zu wenig!";
        respawnTexts[48] = "Zombies vergeben, und sie vergessen auch.";
        respawnTexts[49] = "Der Wandel, den die Wurst sich wünschst!";
        respawnTexts[50] = "Mit Zombies überwindet die Liebe alles.";
        respawnTexts[51] = "Meine Liebe, bist du mein, dann bist du mein.";
        respawnTexts[52] = "Bereue nichts, was dir Blähungen gibt.";
        respawnTexts[53] = "Der Mensch lebt nicht vom Brot allein. Wurst gehört dazu!";
        respawnTexts[54] = "Besser zu viel gegrillt als zu wenig gekocht!";
        respawnTexts[55] = "Bleibt der Darm stumm, biete ihr noch eine Fritte an.";
        respawnTexts[56] = "Es gibt überall Zombies für den, der sie sehen will.";
        respawnTexts[57] = "Der Mensch soll ehrlich sein, selbst zu Zombies. ";
        respawnTexts[58] = "Immer weiter, für Frau und Fritten!";
        respawnTexts[59] = "Zwei mal gekocht ist nur halb gegrillt!";
        respawnTexts[60] = "Keng Panik, mir packen dat schonn!";
        respawnTexts[61] = "Mir kacht de Kéis an der Box!";
        respawnTexts[62] = "Dat kribbelt bis an d‘Nueslächer!";
        respawnTexts[63] = "Deem zéien ech nach de Wiermchen!";
        respawnTexts[64] = "Frësch opgelueden an hanne widder!";
        respawnTexts[65] = "Se solle mol all de Krinni bäizéien!";
        respawnTexts[66] = "Net opginn soulaang de Grill nach dämpt!";
        respawnTexts[67] = "Wa manner am Kapp, da méi an der Zoossiss.";
        respawnTexts[68] = "Ëmmer weider, fir Lëpsen a Mëpsen!";
        respawnTexts[69] = "Ei, dovunner kréien ech ni genuch!";
        respawnTexts[70] = "Eng ugebass Fritt hält sech net!";
        respawnTexts[71] = "Wéi d‘Bréitchen, sou och d‘Zoossiss!";
        respawnTexts[72] = "Mir schmëlzt gläich den Helm!";
        respawnTexts[73] = "Déi läscht Fritt ass nach net giess!";
        respawnTexts[74] = "Fir Moss an Heemescht an esou.";
        respawnTexts[75] = "Ee klenge Fuerz ass och ee Fuerz.";
        respawnTexts[76] = "De Blëtz fält ni wäit vum Bam.";
        respawnTexts[77] = "Eng Tranche Speck sinn der zwou ze mann!";
        respawnTexts[78] = "Mir wëlle grille wat mer hunn!";
        respawnTexts[79] = "Zwee mol gekacht ass hallef gegrillt.";
    }

    /// <summary>
    /// The entry is chosen by activeLanguage directly, so the valid values are 0 to 3.
    /// </summary>
    public void SetPouletText()
    {
        pouletText[0] = "Momma always says, don't throw your chicken!";
        pouletText[1] = "Maman dit toujours, ne jette pas ton poulet!";
        pouletText[2] = "Muddi sagt immer, wirf nicht mit dem Hänhchen!";
        pouletText[3] = "D'Mamma seet ëmmer, gehei net mam Poulet!";

        textToDisplay = pouletText[activeLanguage];
        UpdateSpeechText();
    }

    /// <summary>
    /// Rerolls until the result differs from the stored CurrentDaytime: with 1 stored, a roll of 1
    /// repeats and a roll of 2 ends. With no stored key the first roll is kept.
    /// </summary>
    private void SetDayTime()
    {
        dayTime = Random.Range(0, 3);
        if (PlayerPrefs.HasKey("CurrentDaytime") && dayTime == PlayerPrefs.GetInt("CurrentDaytime"))
        {
            SetDayTime();
        }
    }
}
