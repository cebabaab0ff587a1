using UnityEngine;

public class BuyOilMission : StationMission
{
    // The station's 3D screen; its Level3DUI is the menu.
    public GameObject buyOilUI;
}
