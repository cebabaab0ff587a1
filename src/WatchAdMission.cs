using UnityEngine;

public class WatchAdMission : StationMission
{
    // The station's 3D screen; its Level3DUI is the menu.
    public GameObject watchADUI;
}
