using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuScript : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        // GetButton is true on every held frame, so the click sound and the scene load repeat
        // while the button is held.
        if(Input.GetButton("Fire2"))
        {
            FindObjectOfType<AudioManagerScript>().PlayClip("ButtonClick");
            LoadLevel();
        }
        
        if(Input.GetButton("Fire3"))
        {
            FindObjectOfType<AudioManagerScript>().PlayClip("ButtonClick");
            QuitGame();
        }
    }

    public void LoadLevel()
    {
        SceneManager.LoadScene("Level");
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}
