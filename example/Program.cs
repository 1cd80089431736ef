// The start: plays Unity's part at launch. It builds the first scene's objects as the scene holds
// them, runs a few seconds of frames, and quits.
using UnityEngine;

static class Program
{
    static void Main()
    {
        GameObject playerData = new GameObject("PlayerData");
        playerData.SetActive(false);
        mePlayerData data = playerData.AddComponent<mePlayerData>();
        data.googleanalytic = playerData.AddComponent<GoogleAnalyticsV3>();
        playerData.SetActive(true);

        new GameObject("AdmobController").AddComponent<meAdmobController>();
        meDebugButton music = new GameObject("BackgroundMusic").AddComponent<meDebugButton>();
        music.backGroundMusicClip = new AudioClip();
        // Its Awake runs here, since the object is active: it survives scene loads and adds its
        // own AudioSource with playOnAwake off.
        new GameObject("ButtonAudio").AddComponent<meButtonAudioHandler>();

        GameObject menu = new GameObject("MainMenu");
        // Kept inactive for the same reason, so meRateMeController and meMainMenu wake with their
        // window, layout, button and controller references set.
        menu.SetActive(false);
        meRateMeController rateMe = menu.AddComponent<meRateMeController>();
        rateMe.rateMeWindow = new GameObject("RateMeWindow");
        rateMe.rateMeWindow.SetActive(false);
        rateMe.menuLayout = new GameObject("MenuLayout");
        rateMe.buyButton = new GameObject("BuyButton");
        menu.AddComponent<meMainMenu>().rateMeController = rateMe;
        menu.SetActive(true);

        Host.Frames(150);
        AudioSource source = music.GetComponent<AudioSource>();
        Debug.Log("Music playing: " + source.isPlaying + ", muted: " + source.mute);
        Host.Quit();
    }
}
