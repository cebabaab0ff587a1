using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The loading screen. LoadScene shows the loading scene; its Loading component loads the target
/// scene after showTime seconds (unscaled).
/// </summary>
public class Loading : MonoBehaviour
{
    public static string nextScene;

    public float showTime = 1;

    float timer;

    public static void LoadScene(string scene, string loadingScene = "Loading")
    {
        nextScene = scene;
        ChangeScene.lastSceneName = SceneManager.GetActiveScene().name;
        SceneManager.LoadScene(loadingScene);
    }

    void Update()
    {
        timer += Time.unscaledDeltaTime;
        if (timer >= showTime)
        {
            SceneManager.LoadScene(nextScene);
        }
    }
}
