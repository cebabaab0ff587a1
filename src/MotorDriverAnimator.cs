using UnityEngine;

/// <summary>
/// The rider of the player's bike. The rider's place on the bike is where it sits at start.
/// </summary>
public class MotorDriverAnimator : MonoBehaviour
{
    public GameObject driver;
    public DriverGetOnControl driverGetOnControl;

    Vector3 seatPosition;
    Quaternion seatRotation;

    void Start()
    {
        seatPosition = driver.transform.localPosition;
        seatRotation = driver.transform.localRotation;
    }

    public void SitOnMotor()
    {
        driver.transform.localPosition = seatPosition;
        driver.transform.localRotation = seatRotation;
    }
}
