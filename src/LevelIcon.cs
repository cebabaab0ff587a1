/*
 * A level-select icon showing either a lock or the level's stars. Clicking an unlocked icon posts
 * SetUnChoosed to every observing icon and marks itself chosen. It then stores its level as the
 * user's current level and loads the "ingame" scene through the loading scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelIcon : MonoBehaviour {

    public Text levelText;
    public GameObject lockimage;

    public int level;

    public int starCount;
    public bool islock;
    public Transform starImage;
    public Image star_Main;
    public Image star_Task1;
    public Image star_Task2;

    public Sprite[] starSprites;
    public GameObject choosedImage;
    public Sprite choosedbgSprite;
    public Sprite nomalbgSprite;
    public Image bgImage;

    bool choosed;

    public Image[] Stars;

    public Sprite lockSp;
    public Sprite unlockSp;


    void Start () {
	    SetUnChoosed ();
        // The notification name matches the SetUnChoosed method below, so each registered icon
        // clears its own choice when any icon posts it.
        NotificationCenter.DefaultCenter.AddObserver(this, "SetUnChoosed");
	}

    public void SetLock()
    {
        islock = true;
        lockimage.SetActive(true);
        // Stars are hidden by zero scale rather than by deactivation, and SetUnLock restores the
        // scale.
        starImage.transform.localScale = Vector3.zero;
        levelText.enabled = true;
        levelText.text = "" + level;
    }
    public void SetUnLock()
    {
        islock = false;
        lockimage.SetActive(false);
        starImage.transform.localScale = Vector3.one;
        levelText.enabled = true;
        levelText.text = "" + level;

        // starCount selects how many of the three star images show: 0 or less shows none, 2 shows
        // the first two, and 3 or more shows all three. Stars needs at least three entries.
        if (starCount <= 0)
        {
            Stars[0].enabled = false;
            Stars[1].enabled = false;
            Stars[2].enabled = false;
        }
        else if (starCount == 1)
        {
            Stars[0].enabled = true;
            Stars[1].enabled = false;
            Stars[2].enabled = false;
        }
        else if (starCount == 2)
        {
            Stars[0].enabled = true;
            Stars[1].enabled = true;
            Stars[2].enabled = false;
        }
        else
        {
            Stars[0].enabled = true;
            Stars[1].enabled = true;
            Stars[2].enabled = true;
        }
    }

    public void SetChoosed()
    {
        choosed = true;
    }
    public void SetUnChoosed()
    {
        choosed = false;
    }

    public void OnClick()
    {
        MasterAudio.PlaySound("Menu_Click01");
        if (!islock)
        {
            // The broadcast also reaches this icon, so its choice is cleared first and then set
            // again.
            NotificationCenter.DefaultCenter.PostNotification(this, "SetUnChoosed");
            SetChoosed();

            Main.Sington().GetUserData().nowlevel = level;
            Loading.LoadScene("ingame", "Loading");
        }

    }
}
