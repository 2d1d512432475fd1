/*
 * Plays the assigned Animation each time Attack is called.
 */
using UnityEngine;

public class ColtController : MonoBehaviour
{
    public GameObject ShootEffect;
    public Animation Animation;

	// Use this for initialization
	void Start ()
	{
	    

	}

    public void Attack()
    {
        Animation.Play();
    }
}
