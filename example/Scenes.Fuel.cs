// The fuel part of "ingame": the HUD's oil gauge (OiShowlPanel) with its refill button, and the player's money.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static partial void BuildIngameFuel(Transform canvas, CarParkGameRule rule)
    {
        OiShowlPanel oil = Add<OiShowlPanel>("Oil", rule.gameUI.transform);
        oil.pesentText = Txt("Percent", oil.transform);
        oil.pesentImage = Add<Image>("Fill", oil.transform);
        oil.remainText = Txt("Remain", oil.transform);
        oil.clickBtn = Btn("Add", oil.transform, oil.OnBuyOil).gameObject;
        oil.warningFlag = Go("Warning", oil.transform, false);
        oil.warningSoundName = "OilWarning";
        Coins coins = Add<Coins>("Coins", rule.gameUI.transform);
        coins.text = Txt("Text", coins.transform);
    }
}
