/*
 * Makes a fish wander at random inside a horizontal disc around its spawn point. It swims toward a
 * target at a speed drawn from SpeedRand. When it gets close, it picks a new target and speed. A
 * collision moves the target along the contact normal.
 */
using UnityEngine;

public class FishMovements : MonoBehaviour {

    public Vector3 startingPoint;//centre point of AI

    public float maxDist;//distance from centre point

    public Vector3 rndShift;//random point

    private float _speed;
    public Vector2 SpeedRand = new Vector2(1.0f, 3.0f);

    // Use this for initialization
    void Start()
    {
        startingPoint = transform.position;
        rndShift = startingPoint + maxDist * Random.insideUnitSphere;//generate random shift
        // Flattening y keeps the fish at its starting depth, so a target lies within maxDist
        // horizontally.
        rndShift.y = startingPoint.y;

        // This is float Random.Range, so with the default (1, 3) the fish moves 1 to 3 units per
        // second.
        _speed = UnityEngine.Random.Range(SpeedRand.x, SpeedRand.y);
    }

    void Update()
    {
        // The 0.1 tolerance prevents jitter around the exact target point before a new target is
        // chosen.
        if (Vector3.Distance(transform.position, rndShift) > 0.1f)
        {
            transform.position = Vector3.MoveTowards(transform.position, rndShift, Time.deltaTime * _speed);
            Quaternion rotation = Quaternion.LookRotation(rndShift - transform.position);
            // Lerp with t equal to deltaTime turns the fish by about 1/60 of the remaining angle
            // per frame at 60 fps, so it curves gradually.
            transform.rotation = Quaternion.Lerp(transform.rotation, rotation, Time.deltaTime * 1.0f);
        }
        else
        {
            rndShift = startingPoint + maxDist * Random.insideUnitSphere;
            rndShift.y = startingPoint.y;

            _speed = UnityEngine.Random.Range(SpeedRand.x, SpeedRand.y);
        }
        
    }

    void OnCollisionEnter(Collision collision)
    {
        foreach (ContactPoint contact in collision.contacts)
        {
            // Each contact overwrites the target, so the last contact normal decides the new
            // heading.
            rndShift = startingPoint + maxDist * contact.normal;
            rndShift.y = startingPoint.y;
        }
    }
}
