using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Hides the bonus entrance and its holder on load, and hides the background planes on the
/// LevelSelect scene.
/// </summary>
public class HideSigiBonus : MonoBehaviour
{
    private GameObject sigiBonusHolder;
    private GameObject bonusEnter;
    private GameObject backGroundsPlanes;

    // Awake is called before start, and is used so that it can be called before the other states of the scene loading
    void Awake()
    {
        // Find only returns active objects, so this runs in Awake before other scripts can change
        // them; if either is missing the next line throws.
        sigiBonusHolder = (GameObject.Find("SigiHolder"));
        sigiBonusHolder.SetActive(false);

        bonusEnter = GameObject.Find("BonusLevelEnter");
        bonusEnter.SetActive(false);
    }

    void Start()
    {
        if(SceneManager.GetActiveScene().name == "LevelSelect")
        {
            // The planes are optional, so their absence is checked here, unlike the bonus objects
            // above.
            if((GameObject.Find("BackgroundPlanes")) != null)
            {
                backGroundsPlanes = (GameObject.Find("BackgroundPlanes"));
                backGroundsPlanes.SetActive(false);
            }
            
        }
    }
}
