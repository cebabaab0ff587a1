using UnityEngine;
using System.Collections;

public class GoUpTriger : MonoBehaviour {

    public GameObject car;

    public bool havePeople;

    
    // Use this for initialization
    void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
        // V and C keys trigger ride and unride; riding needs someone inside the trigger. The named
        // methods are called back by FadeEffect, so their names must match.
        if (havePeople && Input.GetKeyDown(KeyCode.V))
        {
            FadeEffect.DoFade(1, gameObject, "DoRide");
            MasterAudio.PlaySound("Ride");
        }
        if (Input.GetKeyDown(KeyCode.C))
        {
            FadeEffect.DoFade(1, gameObject, "DoUnRide");
            MasterAudio.PlaySound("Ride");
        }
	}

    void DoUnRide()
    {
        Hashtable table = new Hashtable();
        table.Add("RideCar", this);
        // The car is disabled before the notification is posted, so listeners already see it as
        // unusable.
        car.GetComponent<VehicleController>().isCanUse = false;
        NotificationCenter.DefaultCenter.PostNotification(this, "UnRideCar", table);
    }
    void DoRide()
    {
        car.GetComponent<VehicleController>().isCanUse = true; 
        Hashtable table = new Hashtable();
        table.Add("RideCar", this);
        NotificationCenter.DefaultCenter.PostNotification(this, "RideCar", table);
    }

    /// <summary>
    /// Any collider sets or clears the flag; overlapping colliders can clear it while another is
    /// still inside.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        havePeople = true;
    }

    void OnTriggerExit(Collider other)
    {
        havePeople = false;
    }
}
