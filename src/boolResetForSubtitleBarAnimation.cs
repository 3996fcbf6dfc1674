/*
 * Clears the monologueStart and monologueEnd animator bools that the monologue scripts set on the
 * subtitle bar, so each acts as a one-time signal.
 */
using UnityEngine;

public class boolResetForSubtitleBarAnimation : MonoBehaviour
{
    public Animator subtitleBarAnimator;

    public void resetStartBool()
    {
        subtitleBarAnimator.SetBool("monologueStart", false);
    }

    public void resetEndBool()
    {
        subtitleBarAnimator.SetBool("monologueEnd", false);
    }
}
