using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Made by GameManager.LoadSceneWithFade. Once start is set it covers the screen in fadeColor,
/// loads fadeScene when the screen is covered, fades back to clear and destroys itself.
/// </summary>
public class Fader : MonoBehaviour {
    public bool start = false;
    public float fadeDamp = 0.0f;
    public string fadeScene;
    public Color fadeColor;

    private float alpha = 0.0f;
    private bool isFadeIn = false;

    public void OnGUI () {
        if (!start)
            return;

        fadeColor.a = alpha;
        GUI.color = fadeColor;
        GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), Texture2D.whiteTexture);

        // Lerps a little past 1 and 0 so the ends are reached.
        if (isFadeIn)
            alpha = Mathf.Lerp (alpha, -0.1f, fadeDamp * Time.deltaTime);
        else
            alpha = Mathf.Lerp (alpha, 1.1f, fadeDamp * Time.deltaTime);

        if (alpha >= 1 && !isFadeIn) {
            // Stays across the load so it can fade the new scene in.
            DontDestroyOnLoad (gameObject);
            SceneManager.LoadScene (fadeScene);
            isFadeIn = true;
        } else if (alpha <= 0 && isFadeIn) {
            Destroy (gameObject);
        }
    }
}
