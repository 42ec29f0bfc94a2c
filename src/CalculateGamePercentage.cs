/*
 * Turns saved level bonuses into a completion percentage shown in percentageText, adding a small
 * bonus from saved lives.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CalculateGamePercentage : MonoBehaviour
{
    public float numberOfLevels;
    private int gamePercentage;
    public Text percentageText;
    private float coefficient;

    // Start is called before the first frame update
    void Start()
    {
        // Integer division: 27 lives gives 2, and fewer than 10 gives 0.
        coefficient = PlayerPrefs.GetInt("Lives")/10;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void CalculatePercentage()
    {
        for(int levelIndex = 0; levelIndex < numberOfLevels; levelIndex++)

        {
            int singleLevel = PlayerPrefs.GetInt("Level"+levelIndex+"SigiBonus");
            gamePercentage = gamePercentage + singleLevel;
            Debug.Log(gamePercentage);
        }

        // With 3 of 12 levels flagged, 3/12*100 rounds to 25; the lives bonus is added afterwards
        // and the total is capped at 100.
        float percentage = Mathf.RoundToInt(gamePercentage/numberOfLevels*100f);
        Debug.Log(percentage + " %");
        Debug.Log("Number of Levels = "+numberOfLevels);
        percentage = percentage + coefficient;
       if(percentage > 100f)

       {
            percentage = 100f;
       }



        
        percentageText.text = percentage+"%";
    }

}
