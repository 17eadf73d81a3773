// Stand-in for the Unity engine's scene manager.
using System;

namespace UnityEngine.SceneManagement;

public struct Scene
{
    public string name;
    public int buildIndex;
}

public static class SceneManager
{
    // The levels by build index, and the one asked for (-1: none), built at the end of the frame.
    public static string[] build;
    public static int loading = -1;
    public static Scene active;

    public static Scene GetActiveScene() => active;

    public static void LoadScene(int sceneBuildIndex) => loading = sceneBuildIndex;

    public static void LoadScene(string sceneName)
    {
        loading = Array.IndexOf(build, sceneName);
        if (loading < 0)
        {
            Debug.Log("Error: " + sceneName + " is not in the build, so it is not loaded");
        }
    }
}
