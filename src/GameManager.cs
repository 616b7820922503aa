/*
 * Runs a level's win and loss checks. Start looks up scene objects by name and resets the static
 * killCount, which ATKAndDamage raises on each enemy death and which would otherwise carry across
 * scene loads. It then picks the enemy total from levelName. Each frame, Update shows how many
 * enemies remain. Once all are killed, or the player's Health falls to 1 or less, it stores the
 * level in Tags.levelNames, darkens the Bg sprite and starts a coroutine that shows an
 * interstitial and loads Win or Lost three seconds later.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour
{
    public string levelName;
    public UILabel enemyNum;
    private int enemyNumber;
    public static int killCount;
    private MSPFps mspf;
    private AdMobUIManager adMobUIManager;
    private AudioSource endSound;
    private UISprite endScene;
    private bool isEndSound;
    float endSceneAlpha;

    /// <summary>
    /// The end sound is stopped in Awake so it stays silent until a loss starts it.
    /// </summary>
    void Awake()
    {
        endSound = GameObject.Find("EndSound").audio;
        endSound.Stop();
    }

    void Start()
    {
        endScene = GameObject.Find("Bg").GetComponent<UISprite>();
        adMobUIManager = GameObject.Find("AdMobUIManager").GetComponent<AdMobUIManager>();
        mspf = GameObject.Find("Player").GetComponent<MSPFps>();
        killCount = 0;
        // Any other levelName leaves enemyNumber at 0, so the win branch runs from the first
        // frame.
        if (levelName == "Level1")
        {
            enemyNumber = 15;
        }
        if (levelName == "Level2")
        {
            enemyNumber = 25;
        }
        if (levelName == "Level3")
        {
            enemyNumber = 27;
        }
        if(levelName == "Level4")
        {
            enemyNumber = 27;
        }
    }
	void Update ()
	{
        if (levelName == "Level1")
        {
           // For example, 15 enemies with 4 kills shows "11 | 15".
           enemyNum.text = (enemyNumber - killCount) + " | " + enemyNumber;
        }
        if (levelName == "Level2")
        {
            enemyNum.text = (enemyNumber - killCount) + " | " + enemyNumber;
        }
        if (levelName == "Level3" || levelName == "Level4")
        {
            enemyNum.text = (enemyNumber - killCount) + " | " + enemyNumber;
        }
        if (enemyNumber - killCount <= 0)
        {
            if (levelName == "Level1")
            {
                Tags.levelNames = "Level1";
            }
            if (levelName == "Level2")
            {
                Tags.levelNames = "Level2";
            }
            if (levelName == "Level3")
            {
                Tags.levelNames = "Level3";
            }
            if (levelName == "Level4")
            {
                Tags.levelNames = "Level4";
            }
            // Alpha grows by 0.01 per frame, so the sprite turns fully black after 100 frames.
            endSceneAlpha += 0.01f;
            endScene.color = new Color(0, 0, 0, endSceneAlpha);
            StartCoroutine("WaitAndLoadWin");
        }
        // The loss check runs on its own, apart from the win check, so both can apply in the same
        // frame.
        if (mspf.Health <= 1)
        {
            if (levelName == "Level1")
            {
                Tags.levelNames = "Level1";
            }
            if (levelName == "Level2")
            {
                Tags.levelNames = "Level2";
            }
            if (levelName == "Level3")
            {
                Tags.levelNames = "Level3";
            }
            if (levelName == "Level4")
            {
                Tags.levelNames = "Level4";
            }
            // The end sound starts once, on the first frame of the loss.
            if (!isEndSound)
            {
                StartCoroutine("WaitForEndSound");
            }
            isEndSound = true;
             endSceneAlpha += 0.01f;
             endScene.color = new Color(0, 0, 0, endSceneAlpha);
             StartCoroutine("WaitAndLoadLost");
        }
	}

    IEnumerator WaitAndLoadWin()
    {
        yield return new WaitForSeconds(3);
        adMobUIManager.DisplayInterstital();
        Application.LoadLevel("Win");
    }
    IEnumerator WaitAndLoadLost()
    {
        yield return new WaitForSeconds(3);
        adMobUIManager.DisplayInterstital();
        Application.LoadLevel("Lost");
    }

    /// <summary>
    /// Plays the end sound if it is idle and stops it 1.1 seconds later.
    /// </summary>
    IEnumerator WaitForEndSound()
    {
        if (!endSound.isPlaying)
        {
            endSound.Play();
        }
        yield return new WaitForSeconds(1.1f);
        if (endSound.isPlaying)
        {
            endSound.Stop();
        }
    }
}
