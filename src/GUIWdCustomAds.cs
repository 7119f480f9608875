/*
 * Ad window that runs the callback passed to Init when closed, then destroys itself. Close invokes
 * the delegate unchecked, so Init must set it first.
 */
using UnityEngine;

public class GUIWdCustomAds : MonoBehaviour {
    public DoSomethingOnCloseAds doSomethingOnCloseAds;

    public void Close() {
        doSomethingOnCloseAds();
        Destroy(gameObject);
    }

    public void Init(DoSomethingOnCloseAds doSomethingOnCloseAds) {
        this.doSomethingOnCloseAds = doSomethingOnCloseAds;
    }
}
