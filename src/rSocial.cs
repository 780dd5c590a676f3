/*
 * Component exposing one AnimateLeftRight reference as a public field.
 */
using UnityEngine;

public class rSocial : MonoBehaviour
{
    public AnimateLeftRight animator;
}
