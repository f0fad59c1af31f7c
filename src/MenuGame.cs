/*
 * Handles the menu buttons. A new game shows one raw image, plays the movie texture on it, and
 * loads the scene at indexScene after a delay set by the caller. Credits play a second movie
 * without changing scene, and exit quits the application.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuGame : MonoBehaviour
{
    public RawImage rawVideo, rawVideoCredits;
    public int indexScene;
    // Use this for initialization
    void Start()
    {
        
    }
    
    // Update is called once per frame
    void Update ()
    {
        
    }

    public void NewPlay(float timeWait)
    {
        rawVideo.gameObject.SetActive(true);
        // The cast throws an InvalidCastException unless the image's texture is a MovieTexture.
        MovieTexture movTexture = (MovieTexture)rawVideo.mainTexture;
        movTexture.Play();
        StartCoroutine(waitVideo(timeWait));
    }

    public IEnumerator waitVideo(float timeWait)
    {
        // The scene loads after timeWait seconds, whether or not the video has ended.
        yield return new WaitForSeconds(timeWait);
        SceneManager.LoadScene(indexScene);
    }
    
    public void OpenCredits()
    {
        rawVideoCredits.gameObject.SetActive(true);
        MovieTexture movTexture = (MovieTexture)rawVideoCredits.mainTexture;
        movTexture.Play();
    }
    
    public void ExitGame()
    {
        Application.Quit();
    }
}
