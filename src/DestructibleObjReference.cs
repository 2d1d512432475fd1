/*
 * Stores a link from this GameObject to another one, held in DestructibleObj.
 */
using UnityEngine;

public class DestructibleObjReference : MonoBehaviour
{
    public GameObject DestructibleObj;
}
