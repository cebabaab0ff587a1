/// <summary>
/// Calls FinishStation, then loads Garage through the loading scene.
/// </summary>
public class GoGarageBehavior : StationBehavior
{
    public void GoGarage()
    {
        FinishStation();
        Loading.LoadScene("Garage");
    }
}
