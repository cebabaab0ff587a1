using UnityEngine;

public class GoGarageMission : StationMission
{
    // The station's 3D screen; its Level3DUI is the menu.
    public GameObject goGarageUI;
}
