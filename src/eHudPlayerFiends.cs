/*
 * Triggers fiend gesture animations on the cFiendGestures singleton, either for the fiend named by
 * this object's grandparent or as a timed sequence on the enemy.
 */
using UnityEngine;
using System.Collections;

public class eHudPlayerFiends : MonoBehaviour
{
    public void PlayerFiendAnimationCompleted()
    {
        Singleton<cFiendGestures>.Instance.PlayFiendAnimation(0, this.gameObject.transform.parent.parent.name.ToLower());
    }

    public void PlayAnimationFiend()
    {
        StartCoroutine(PlayAll());
    }

    IEnumerator PlayAll()
    {
        for (int i = 1; i < 14; i++)
        {
            Singleton<cFiendGestures>.Instance.PlayFiendAnimation(i, "enemy");
            // Bumping i here makes the loop skip 3, so it plays 1, 2, then 4 to 13: twelve
            // animations, five seconds apart.
            if (i == 2)
            {
                i++;
            }
            yield return new WaitForSeconds(5);
        }
    }
}
