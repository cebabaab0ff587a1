using UnityEngine;

/// <summary>
/// A person who turns to the rider and greets him.
/// </summary>
public class PassagerSoundEffectTrigger : MonoBehaviour
{
    public string greetSound;

    public void SetFaceToMotorDriver(MotorDriverAnimator motorDriver)
    {
        Vector3 driverPosition = motorDriver.driver.transform.position;
        transform.LookAt(new Vector3(driverPosition.x, transform.position.y, driverPosition.z));
        MasterAudio.PlaySound(greetSound);
    }
}
