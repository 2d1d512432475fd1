/*
 * Each frame moves this object to the X and Z of the object named God while keeping its own
 * height.
 */
using UnityEngine;

public class SurroundClouds : MonoBehaviour
{
    private GameObject theGod;
	
    void Start ()
    {
        theGod = GameObject.Find("God");
    }
	
	void Update ()
	{
        transform.position = new Vector3(theGod.transform.position.x, transform.position.y, theGod.transform.position.z);
	}
}
