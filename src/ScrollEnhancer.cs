/*
 * Replaces each new vertical scroll motion with a fixed-speed kick of MaxVelocity in the same
 * direction, then after a short delay lowers the deceleration rate to stop it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScrollEnhancer : MonoBehaviour
{
    public ScrollRect rect;

    private int currentVelocity;
    /// <summary>
    /// Latch that keeps Update from re-kicking every frame while scrolling continues; cleared only
    /// when velocity.y is exactly zero.
    /// </summary>
    private bool speedStopper;
    public int MaxVelocity = 2500;

    // Use this for initialization
    public void Start()
    {
        currentVelocity = MaxVelocity;
    }

    // Update is called once per frame
    public void Update()
    {
        if(rect.velocity.y!=0 && speedStopper==false)
        {
            if (rect.velocity.y > 0)
            {
                currentVelocity = MaxVelocity;
            }
            else
            {
                // Downward motion gets -2500 with the default MaxVelocity.
                currentVelocity = -MaxVelocity;
            }
  
            speedStopper = true;
            rect.velocity = new Vector2(0, currentVelocity);
            StartCoroutine(ScrollDeacelerator());
        }
        else if(rect.velocity.y==0)
        {
            speedStopper = false;
            rect.decelerationRate = 50;
        }
    }

    public IEnumerator ScrollDeacelerator()
    {
        // Scaled-time delay.
        yield return new WaitForSeconds(0.16f);
        rect.decelerationRate = 0.003f;
    }

}
