/*
 * Waits timer seconds after the scene starts, then fades to the scene named by levelToLoad using
 * GameManager's blue fade settings.
 */
using UnityEngine;
using System.Collections;

public class LoadLevel : MonoBehaviour {
    public float timer = 2.0f;
    public string levelToLoad = "TestingScene";
    public void Start () {
        StartCoroutine ("DisplayScene");
    }

    public void Update () {
    }

    IEnumerator DisplayScene () {
        // .. preview screen is appearing
        yield return new WaitForSeconds (timer);

        GameManager.Instance.LoadSceneWithFade(levelToLoad, GameManager.BLUE_COLOR, GameManager.FADE_TIME);
    }
}
