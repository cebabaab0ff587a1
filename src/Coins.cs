/*
 * Shows the user's money and polls for changes every checkTime seconds of real time. A change is
 * animated through a TextChangeAnimation that is added to the text object the first time it is
 * needed and then reused.
 */
using UnityEngine;
using UnityEngine.UI;

public class Coins : MonoBehaviour
{
    public Text text;
    float nowTime;

    public float checkTime = 0.5f;

    int nowMoney;

    void Start()
    {
        nowTime = Time.realtimeSinceStartup;
    }

    void OnEnable()
    {
        // Reading the money on each enable keeps the text current after the object was hidden,
        // without animating that jump.
        nowMoney = Main.Sington().GetUserData().money;
        text.text = "" + nowMoney;
    }

    void FreashCoins()
    {
        int newMoney = Main.Sington().GetUserData().money;
        if (newMoney == nowMoney)
        {
            return;
        }
        nowMoney = newMoney;
        if (!textAnim)
        {
            textAnim = text.gameObject.AddComponent<TextChangeAnimation>();
        }
        textAnim.ChangeNum(nowMoney, null);
    }

    TextChangeAnimation textAnim;

    // Update is called once per frame
    void Update()
    {
        // realtimeSinceStartup keeps the polling running even when timeScale is zero.
        if (nowTime + checkTime < Time.realtimeSinceStartup)
        {
            nowTime = Time.realtimeSinceStartup;
            FreashCoins();
        }
    }
}
