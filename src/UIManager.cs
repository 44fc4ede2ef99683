using System; // Std import for system library.
using System.Collections; // Std import for c# collections library.
using System.Collections.Generic; // Std import for c# collections library.
using UnityEngine; // Std import for unity libraries
using UnityEngine.SceneManagement; // Std import for Scene management.

// Our UI Manager for our complete project...
public class UIManager : MonoBehaviour
{
    public static UIManager instance;

    void Awake()
    {
        // Singleton...
        instance = this;
    }

    // On Load Level Selection Scene...
    public void LoadLevelSelectionScene()
    {
        // Scenes load by build index (1 main menu, 2 level selection, 3 game over), so the build
        // order must stay fixed.
        SceneManager.LoadScene(2);
    }

    // On Load StartScene...
    public void LoadMainMenuScene()
    {
        AdManager.instance.DestroyAd();
        AdManager.instance.ShowBannerAd();
        SceneManager.LoadScene(1);
    }

    // On Load Game Over Scene...
    public void LoadGameOverScene()
    {
        GameManager.instance.gameOver = false;
        // The string must match the coroutine's method name exactly.
        StartCoroutine("WaitAndLoad");
    }

    public void ShowVideoAd()
    {
        AdManager.instance.ShowRewardInterstitialAd();
        GameState.Save();
    }

    IEnumerator WaitAndLoad()
    {
        // Spawning stops and the banner is removed for a 3-second pause before the game over
        // scene.
        WordsController.instance.StopAllAlphabetsController();
        AdManager.instance.DestroyAd();
        yield return new WaitForSeconds(3f);
        AdManager.instance.ShowBannerAd();
        SceneManager.LoadScene(3);
        // LoadScene takes effect at the end of the frame, so this call still runs on this object.
        AdManager.instance.ShowAdmobInterstitial();
    }

}
