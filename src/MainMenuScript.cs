using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuScript : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        // GetButtonDown is true only on the frame of the press, so each press clicks once.
        if(Input.GetButtonDown("Fire2"))
        {
            FindObjectOfType<AudioManagerScript>().PlayClip("ButtonClick");
            LoadLevel();
        }
        
        if(Input.GetButtonDown("Fire3"))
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
