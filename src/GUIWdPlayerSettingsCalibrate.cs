/*
 * Drives a tilt calibration popup: OpenCalibrate shows the prompt and buttons, Calibrate swaps
 * them for a progress view with a fill tween and, after half a second, stores the device's x
 * acceleration as the calibration value, and CalibrateEnd closes the popup.
 */
using System.Collections;
using UnityEngine;

public class GUIWdPlayerSettingsCalibrate : MonoBehaviour
{
    [Header("Widgets")] public UIWidget wdCalibrate;
    public UIWidget wdCalibrating;
    public UIWidget wdButtons;

    [Header("Tween FX")] public TweenFill tweenFill;

    [Header("Close")] public ClosePopUp wdClosePopUp;

    public void OpenCalibrate()
    {
        NGUITools.SetActive(wdCalibrate.gameObject, true);
        NGUITools.SetActive(wdButtons.gameObject, true);
        NGUITools.SetActive(wdCalibrating.gameObject, false);
        NGUITools.SetActive(gameObject, true);
    }

    public void Calibrate()
    {
        NGUITools.SetActive(wdCalibrate.gameObject, false);
        NGUITools.SetActive(wdButtons.gameObject, false);
        NGUITools.SetActive(wdCalibrating.gameObject, true);
        tweenFill.PlayForward();

        StartCoroutine(CalibrateCoroutine());
    }

    public void CalibrateEnd()
    {
        wdClosePopUp.CloseThisPopUp();
    }

    private IEnumerator CalibrateCoroutine()
    {
        // If this GameObject is deactivated during the wait, Unity stops the coroutine and
        // calibrate is never written.
        yield return CoroutineUtil.WaitForUnscaledSeconds(0.5f);
        Singleton<ManagerPlayerSettigns>.instance.calibrate = Input.acceleration.x;
    }
}
