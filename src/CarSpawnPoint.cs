using UnityEngine;

public class CarSpawnPoint : MonoBehaviour
{
    /// <summary>
    /// Puts the player's bike here, at rest.
    /// </summary>
    public void init()
    {
        RMCRealisticMotorcycleController car = CarParkGameRule.instanse.userCar;
        car.transform.position = transform.position;
        car.transform.rotation = transform.rotation;
        car.forceStopMotor();
        car.GetRigid.velocity = Vector3.zero;
    }
}
