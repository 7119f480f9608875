/*
 * Rewinds the TweenAlpha, hides the object, then restores full alpha for its next showing.
 */
using UnityEngine;

public class HideNotificationPopup : MonoBehaviour
{
    public void Reset()
    {
        this.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
        NGUITools.SetActive(this.gameObject, false);
        this.gameObject.GetComponent<UIWidget>().alpha = 1;
    }
}
