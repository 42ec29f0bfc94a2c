/*
 * Moves a map marker between the Transforms in theLevels and loads the chosen level scene. A
 * PlayerPrefs key Level plus an index, set to 1, unlocks that node. SetTargets recomputes the left
 * and right neighbours after every index change, and Update lerps the marker toward the current
 * target each frame. On arrival from a finished level, Start detects an unlocked next node and a
 * coroutine makes one automatic step forward after a second. Awake clears the collectible and
 * bonus counters each time this scene loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using InControl;

public class LevelSelectController : MonoBehaviour
{
    private PlayerActions playerActions;

    /// <summary>
    /// Element i is the node for the scene named Level plus i.
    /// </summary>
    public Transform[] theLevels;

    private PlayerController thePlayer;
    private CameraController theCamera;

    private int lastPlayedLevel;
    private int currentLevelPosition;
    private Transform startPosition;
    private Transform target;
    private Transform nextTarget, previousTarget;
    /// <summary>
    /// Set by StartMovingCo and consumed once by Update to step the marker forward.
    /// </summary>
    private bool moveAtStart; 
    private bool canMove;
    private bool moveToTarget;
    private bool moveToNextTarget;
    public float smoothing;
    /// <summary>
    /// Holds the last measured distance and keeps that value while target is null.
    /// </summary>
    public float distanceToTarget;

    public GameObject tunnel;

    public GameObject pausePanel;

    void Awake()
    {
        Time.timeScale = 1f;

        theCamera = FindObjectOfType<CameraController>();
        theCamera.followTarget = false;

        // The four collectible flags and the bonus counter start from zero for the next level.
        PlayerPrefs.SetInt("Sigi0", 0);
        PlayerPrefs.SetInt("Sigi1", 0);
        PlayerPrefs.SetInt("Sigi2", 0);
        PlayerPrefs.SetInt("Sigi3", 0);

        PlayerPrefs.SetInt("BonusCount", 0);
    }

    // Start is called before the first frame update
    void Start()
    {
        thePlayer = FindObjectOfType<PlayerController>();
        thePlayer.gameObject.SetActive(false);

        // Each action gets keyboard, left stick and D-pad bindings; Pause is bound only to Escape.
        playerActions = new PlayerActions();
        playerActions.Up.AddDefaultBinding(Key.UpArrow);
        playerActions.Down.AddDefaultBinding(Key.DownArrow);
        playerActions.Left.AddDefaultBinding(Key.LeftArrow);
        playerActions.Right.AddDefaultBinding(Key.RightArrow);

        playerActions.Left.AddDefaultBinding(InputControlType.LeftStickLeft);
        playerActions.Right.AddDefaultBinding(InputControlType.LeftStickRight);
        playerActions.Up.AddDefaultBinding(InputControlType.LeftStickUp);
        playerActions.Down.AddDefaultBinding(InputControlType.LeftStickDown);

        playerActions.Left.AddDefaultBinding(InputControlType.DPadLeft);
        playerActions.Right.AddDefaultBinding(InputControlType.DPadRight);
        playerActions.Up.AddDefaultBinding(InputControlType.DPadUp);
        playerActions.Down.AddDefaultBinding(InputControlType.DPadDown);

        playerActions.Fire.AddDefaultBinding(Key.LeftControl);
        playerActions.Fire.AddDefaultBinding(Key.LeftCommand);
        playerActions.Fire.AddDefaultBinding(InputControlType.Action1);

        playerActions.Jump.AddDefaultBinding(Key.Space);
        playerActions.Jump.AddDefaultBinding(InputControlType.Action2);

        playerActions.Pause.AddDefaultBinding(Key.Escape);

        // Without the key, GetInt returns 0, so the marker starts on the first node.
        lastPlayedLevel = PlayerPrefs.GetInt("LastPlayedLevel");
        currentLevelPosition = lastPlayedLevel;
        transform.position = theLevels[lastPlayedLevel].position;
        // startPosition is the current node. It matches nextTarget when SetTargets picks the
        // current node.
        startPosition = theLevels[lastPlayedLevel];

        SetTargets();

        // The two differ only when the next node is unlocked; only then does the automatic move
        // run.
        if (nextTarget != startPosition)
        {
            StartCoroutine(StartMovingCo());
        }
        else
        {
            canMove = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Targets the unlocked next node and advances the index so the new neighbours come from
        // there.
        if (moveAtStart)
        {
            target = nextTarget;
            moveToTarget = true;
            if (PlayerPrefs.GetInt("Level" + (currentLevelPosition + 1)) == 1)
            {
                currentLevelPosition++;
            }
            SetTargets();
            moveAtStart = false;
            canMove = true;
        }

        if (canMove && !pausePanel.activeSelf)
        {
            if (playerActions.Left.WasPressed)
            {
                transform.localScale = new Vector3(-1f, 1f, 1f);
                target = previousTarget;
                moveToTarget = true;
                // At index 0 previousTarget is the node itself, so pressing Left leaves the marker
                // in place.
                if (currentLevelPosition != 0)
                {
                    currentLevelPosition--;
                }
                SetTargets();
            }

            if (playerActions.Right.WasPressed)
            {
                transform.localScale = new Vector3(1f, 1f, 1f);
                target = nextTarget;
                moveToTarget = true;
                // The index moves only when the next level is unlocked and this is not the last
                // node, matching the choice SetTargets made for nextTarget.
                if (PlayerPrefs.GetInt("Level" + (currentLevelPosition + 1)) == 1 && 
                currentLevelPosition < theLevels.Length - 1)
                {
                    currentLevelPosition++;
                }
                SetTargets();
            }

            if (target != null)
            {
                distanceToTarget = Vector2.Distance(transform.position, target.position);
            }
        
            // Lerp only approaches its target, so a 0.1 distance counts as arrived and allows a
            // level to be picked.
            if (distanceToTarget < 0.1f && !pausePanel.activeSelf)
            {    
                if (playerActions.Fire.IsPressed || playerActions.Jump.IsPressed)
                {
                    GetComponent<AudioSource>().Play();
                    // The input actions are destroyed before leaving the scene.
                    DestroyActions();
                    SceneManager.LoadScene("Level" + currentLevelPosition);
                }
            }  
        }
        

        if (moveToTarget)
        {
            // Each frame covers the fraction smoothing times deltaTime of the remaining gap;
            // smoothing 5 at 60 frames a second closes about 8 percent per frame.
            transform.position = Vector3.Lerp(transform.position, target.position, smoothing * Time.deltaTime);
        }

        // At exactly 14 neither branch runs, so the tunnel keeps its previous state.
        if (currentLevelPosition > 14)
        {
            tunnel.SetActive(true);
        }
        else if (currentLevelPosition < 14)
        {
            tunnel.SetActive(false);
        }
    }


    /// <summary>
    /// previousTarget falls back to the current node at index 0.
    /// </summary>
    private void SetTargets()
    {
        Debug.Log(currentLevelPosition);

        if (currentLevelPosition != 0)
        {
            previousTarget = theLevels[currentLevelPosition - 1];
        }
        else
        {
            previousTarget = theLevels[currentLevelPosition];
        }

        // When the next level is locked, or this is the last node, nextTarget is the current node,
        // so pressing Right stays put.
        if (PlayerPrefs.GetInt("Level" + (currentLevelPosition + 1)) == 1 &&
            currentLevelPosition <  theLevels.Length - 1)
        {
            nextTarget = theLevels[currentLevelPosition + 1];
        }
        else
        {
            nextTarget = theLevels[currentLevelPosition];
        }

        Debug.Log(currentLevelPosition);
        Debug.Log(previousTarget);
        Debug.Log(nextTarget);
        Debug.Log(PlayerPrefs.GetInt("Level" + (currentLevelPosition + 1)));
    }
    private IEnumerator StartMovingCo()
    {
        // The marker waits one second on the last played node before the automatic step.
        yield return new WaitForSeconds(1f);

        moveAtStart = true;
    }

    public void DestroyActions()
    {
        playerActions.Destroy();
    }
}
