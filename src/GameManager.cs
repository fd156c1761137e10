/*
 * Each frame, reads the player's health to update the heart icons, toggles pause on the Menu
 * button, and runs game over. When health reaches zero or below, it plays the death clip once,
 * hides every heart, shows the game-over panel and quits the application after three seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public List<GameObject> healthUI;
    public PlayerControllerScript playerScript;
    public Button retry;
    [SerializeField] protected GameObject gameOver;
    [SerializeField] protected GameObject pauseMenu;

    enum GameState {Playing, Paused, GameOver};

    GameState currentState;
    GameState previousState;
    public GameObject heart1;
    public GameObject heart2;
    public GameObject heart3;
    bool soundCheck;

    void Start()
    {
        currentState = GameState.Playing;
        heart1.SetActive(true);
        heart2.SetActive(true);
        heart3.SetActive(true);
    }

    void Update()
    {
        HealthUpdate();

        //Pause game
        if(Input.GetButtonDown("Menu"))
        {
            // Any state other than Playing, game over included, takes the unpause path.
            if(currentState == GameState.Playing)
                PauseGame();
                
            else
                UnPauseGame();

        }

        //Game over
        if (playerScript.health <= 0)
        {
            // This block runs every frame once health is gone, so the flag keeps the death clip to
            // one play.
            if(soundCheck == false)
            {
                FindObjectOfType<AudioManagerScript>().PlayClip("PlayerDeath");
                soundCheck = true;
            }
            
            //turns off all health
            for (int i = 0; i < healthUI.Count; i++)
            {
                healthUI[i].SetActive(false);
            }
            // A new QuitGame timer is started on each such frame, and the first to finish ends the
            // application.
            StartCoroutine(QuitGame());
            ChangeState(GameState.GameOver);
            gameOver.SetActive(true);
        }
    }

    void HealthUpdate()
    {
        // Only 1 and 2 change hearts. At 3 they stay as Start left them, and at 0 Update hides
        // them all.
        switch((int)playerScript.health)
        {
            //no health
            case 0: break;
            //1 heart of health
            case 1:
            {
                heart1.SetActive(true);
                heart2.SetActive(false);
                heart3.SetActive(false);
                break;
            }
            //2 hearts
            case 2:
            {
                heart1.SetActive(true);
                heart2.SetActive(true);
                heart3.SetActive(false);
                break;
            }
            case 3: break;
        }
    }

    void Cameralerp()
    {
    }

    IEnumerator Lerp(GameObject lerpObject, Vector3 finalPos, float timeTaken)
    {
        float elapsedTime;
        elapsedTime = 0;
        while (elapsedTime < timeTaken)
        {
            elapsedTime += Time.deltaTime;
            // Lerp starts from the current position, so each step closes a growing share of the
            // remaining gap. Once elapsedTime passes timeTaken, the ratio exceeds 1, which
            // Vector3.Lerp clamps, so the last step lands exactly on finalPos.
            lerpObject.transform.position = Vector3.Lerp(lerpObject.transform.position, finalPos, elapsedTime/timeTaken);
            yield return 0;
        }
    }

    void PauseGame()
    {
        // A zero time scale stops physics steps and scaled timers, but Update still runs, so the
        // Menu button can unpause.
        Time.timeScale = 0;
        pauseMenu.SetActive(true);
        ChangeState(GameState.Paused);
    }

    void UnPauseGame()
    {
        Time.timeScale = 1;
        pauseMenu.SetActive(false );
        ChangeState(GameState.Playing);
    }

    void ChangeState(GameState newState)
    {
        previousState = currentState;
        currentState = newState;
    }
    
    public void LoadMainMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }

    IEnumerator QuitGame()
    {
        print("cunt");
        yield return new WaitForSeconds(3);
        Application.Quit();
    }
}
