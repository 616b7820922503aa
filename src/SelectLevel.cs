using UnityEngine;
using UnityEngine.UI;

public class SelectLevel : MonoBehaviour {

    // script for show the AdMob ad on the screen
    private AdMobUIManager adMobUIManager;

    // Use this for initialization
    void Start () {
        // Needs an object named "AdMobUIManager" in this scene with that component.
        adMobUIManager = GameObject.Find("AdMobUIManager").GetComponent<AdMobUIManager>();
        adMobUIManager.Init();
        // Init comes first so the banner is created on an initialised manager.
        adMobUIManager.CreateSmallBottomCenterBanner();
        
    }

    // Button Function
    // Load Level 1
    public void OnSelectLevelOneBtnClick()
    {
        // Scene names are "Level01" to "Level04", unlike the "Level1" style names used by game
        // logic.
        Application.LoadLevel("Level01");
    }

    // Load Level 2
    public void OnSelectLevelTwoBtnClick()
    {
        Application.LoadLevel("Level02");
    }

    // Load Level 3
    public void OnSelectLevelThreeBtnClick()
    {
        Application.LoadLevel("Level03");
    }

    // Load Level 4
    public void OnSelectLevelFourBtnClick()
    {
        Application.LoadLevel("Level04");
    }
}
