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
        // Integer division: 25 lives give 2, which is added as bonus percentage points.
        coefficient = PlayerPrefs.GetInt("Lives")/10;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void CalculatePercentage()
    {
        // gamePercentage is a field and keeps its value between calls.
        for(int levelIndex = 0; levelIndex < numberOfLevels; levelIndex++)

        {
            int singleLevel = PlayerPrefs.GetInt("Level"+levelIndex+"SigiBonus");
            gamePercentage = gamePercentage + singleLevel;
            Debug.Log(gamePercentage);
        }

        // Example: bonuses in 3 of 4 levels give 3 / 4 * 100 = 75.
        float percentagePercentage = Mathf.RoundToInt(((float)gamePercentage/(float)numberOfLevels*100f));
        Debug.Log(percentagePercentage + " %");
        Debug.Log("Number of Levels = "+numberOfLevels);
        percentagePercentage = percentagePercentage + coefficient;
       // The lives bonus can push the total past 100, hence the clamp.
       if(percentagePercentage > 100f)

       {
            percentagePercentage = 100f;
       }



        
        percentageText.text = percentagePercentage+"%";
    }

}
