/*
 * Moves a fired arrow in a straight line and removes it after three seconds. Shoot supplies the
 * direction, starts the per-frame motion and schedules the destruction.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ArrowController : MonoBehaviour
{
    public Rigidbody Rb;
    private bool _isShoot;
    private Vector3 _direction;

    void Start()
    {

    }

    void Update()
    {
        if (_isShoot) {
            transform.position += _direction * 0.05f;
        }
    }

    public void Shoot(Vector3 direction) {
        _direction = direction;
        _isShoot = true;
        StartCoroutine(DelayDestroy());
    }

    IEnumerator DelayDestroy() {
        yield return new WaitForSeconds(3f);
        Destroy(gameObject);
    }

}
