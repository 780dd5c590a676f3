/*
 * Inspector links to the fiend Animator array and an rFiendProp reference.
 */
using UnityEngine;

public class rFiendsGesture : MonoBehaviour {

    public Animator[] animators;
    public rFiendProp props;
}
