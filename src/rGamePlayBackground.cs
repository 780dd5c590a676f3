/*
 * Declares no members; it only adds a component type that can be placed on a GameObject.
 */
using UnityEngine;

public class rGamePlayBackground : MonoBehaviour
{
}
