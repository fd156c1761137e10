using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class WinSceneScript : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        StartCoroutine(QuitApp());
    }

    IEnumerator QuitApp()
    {

        // WaitForSeconds uses scaled time, so a timeScale of zero stalls the quit.
        // Application.Quit does nothing in the editor.
        yield return new WaitForSeconds(6);
        Application.Quit();
    }
    // Update is called once per frame
    void Update()
    {
    }
}
