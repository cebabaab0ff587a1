using UnityEngine;

/// <summary>
/// The Garage's entry to the daily bonus: opens the panel on the first visit of each day, and shows a
/// red point while today's rewards are not all claimed (redrawn when the panel posts FreshCheckState).
/// </summary>
public class DailyBonusButton : MonoBehaviour
{
    public GameObject dailyPanel;
    public GameObject redPoint;

    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "FreshCheckState");
        FreshCheckState();
        if (DailyBonusControl.TodayIsFirstEnterGame()) dailyPanel.SetActive(true);
    }

    void FreshCheckState()
    {
        redPoint.SetActive(DailyBonusControl.CheckDailyCanUse());
    }
}
