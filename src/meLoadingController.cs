/*
 * Static fields hand the next scene and its level numbers to the loading scene, which LoadLevel
 * opens.
 */
using UnityEngine;
public static class meLoadingController
{
    public static string levelTobeLoaded;
    public static int levelNumberTobeLoaded;
    public static int subLevelNumberTobeLoaded;

    public static void LoadLevel()
    {
         
        Application.LoadLevel("LoadingScreen");
    }
}
