using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Brings out a random person at this point (a receiver or a passenger).
/// </summary>
public class PassagerLoader : MonoBehaviour
{
    public List<GameObject> peoplePrefabs = new List<GameObject>();

    public GameObject loaderPeople()
    {
        GameObject people = Instantiate(peoplePrefabs[Random.Range(0, peoplePrefabs.Count)]);
        people.transform.parent = transform;
        people.transform.position = transform.position;
        people.transform.rotation = transform.rotation;
        return people;
    }
}
