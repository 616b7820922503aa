/*
 * Handles menu and result-screen buttons: Start initializes the ad manager found by name and shows
 * a small bottom banner, and each handler loads a scene, mapping the level name in Tags.levelNames
 * (Level1 to Level4) to scene names Level01 to Level04.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour {

    private AdMobUIManager adMobUIManager;

	// Use this for initialization
	void Start () {
        adMobUIManager = GameObject.Find("AdMobUIManager").GetComponent<AdMobUIManager>();
        adMobUIManager.Init();
        adMobUIManager.CreateSmallBottomCenterBanner();
    }

    // Load level 1
    public void OnStartGameBtnClick()
    {
        Application.LoadLevel("Level01");
    }

    // Go to the SelectLevel Scene
    public void OnSelectLevelBtnClick()
    {
        adMobUIManager.DisplayInterstital();
        Application.LoadLevel("SelectLevel");
    }

    // Reload the Victory level again
    public void OnRetryBtnClick()
    {
        // If Tags.levelNames holds none of the four names, including null, no branch matches and
        // nothing loads.
        if (Tags.levelNames == "Level1")
        {
            Application.LoadLevel("Level01");
        }
        else if (Tags.levelNames == "Level2")
        {
            Application.LoadLevel("Level02");
        }
        else if (Tags.levelNames == "Level3")
        {
            Application.LoadLevel("Level03");
        }
        else if (Tags.levelNames == "Level4")
        {
            Application.LoadLevel("Level04");
        }
    }

    // Go to the next Victory level
    public void OnNextBtnClick()
    {
        // Each level leads to the next, for example Level2 loads scene Level03; Level4 instead
        // shows an interstitial and returns to SelectLevel.
        if (Tags.levelNames == "Level1")
        {
            Application.LoadLevel("Level02");
        }
        else if (Tags.levelNames == "Level2")
        {
            Application.LoadLevel("Level03");
        }
        else if (Tags.levelNames == "Level3")
        {
            Application.LoadLevel("Level04");
        }
        else if (Tags.levelNames == "Level4")
        {
            // Back to select level scene
            adMobUIManager.DisplayInterstital();
            Application.LoadLevel("SelectLevel");
        }
    }
}
