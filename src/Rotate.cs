using UnityEngine;

public class Rotate : MonoBehaviour {
    Vector3 angle;
    // Use this for initialization
    void Start () {
        angle = transform.eulerAngles;
    }
	
    // Update is called once per frame
    void Update () {
        // Spins about the y axis at 100 degrees per second, independent of frame rate.
        angle.y += Time.deltaTime * 100;
        transform.eulerAngles = angle;
    }
}
