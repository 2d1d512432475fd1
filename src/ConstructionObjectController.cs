/*
 * Tags a GameObject with a ConstructionObjectType value, settable in the Unity inspector.
 */
using Assets.Scripts.Models.Items;
using UnityEngine;

public class ConstructionObjectController : MonoBehaviour
{
    public ConstructionObjectType ConstrObjType;
}
