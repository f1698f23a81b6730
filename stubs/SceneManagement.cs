// Stand-in for Unity's engine (UnityEngine.SceneManagement): scene loading through the frame loop.
namespace UnityEngine.SceneManagement;

/// <summary>
/// Asks the frame loop for another scene, which it loads at the end of the frame.
/// </summary>
public static class SceneManager
{
    public static void LoadScene(string sceneName)
    {
        Engine.nextScene = sceneName;
    }
}
