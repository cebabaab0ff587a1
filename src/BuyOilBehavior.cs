using UnityEngine;

/// <summary>
/// The oil station: opens the oil shop; buying completes the job, closing it drives on.
/// </summary>
public class BuyOilBehavior : StationBehavior
{
    public void BuyOil()
    {
        OilAddCanvas canvas = ((GameObject)Instantiate(Resources.Load("OilAddCanvas"))).GetComponent<OilAddCanvas>();
        canvas.addOilAction = FinishStation;
        canvas.closeAction = BackToDrive;
    }
}
