/*
 * Resets the objective bar for reuse: it clears the text and the completed flag, then after 0.1
 * seconds moves the text back to a fixed position with no rotation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class objectiveTextRecover : MonoBehaviour
{
    public Text objectiveText;
    public Animator objectiveTextAnimator;

    public void recoverTextBox(){
        objectiveText.text = "";
        objectiveTextAnimator.SetBool("objectiveCompleted", false);
        StartCoroutine("delayAfterComeBack");
    }
    IEnumerator delayAfterComeBack(){
        yield return new WaitForSeconds(0.1f);
        objectiveText.rectTransform.SetPositionAndRotation(new Vector3(7, -9.37f, 0), Quaternion.Euler(0,0,0));
    }
}
