/*
 * Plays a box-opening animation on the attached sprite by stepping through numbered "Tapa_" frames
 * in unscaled time, fading in the flare after about a third of the duration, then asks the gacha
 * controller to show cards and, one second later, to reset the box. A delayed start and an
 * immediate tap start run the same coroutine. A tap works only once until the object is disabled,
 * which also restores the first frame.
 */
using UnityEngine;
using System.Collections;

public class BoxAnimation : MonoBehaviour 
{
    private UISprite spBox;

    public UISprite spBody, spFlare;
    public GachaController gachaController;

    public float delayStart, delayFinish, duration;
    public int tapaSprites, bodySprites;

    private bool canTapToOpen = true;

    void OnEnable()
    {
        spBox = GetComponent<UISprite>();
    }

    void OnDisable()
    {
        spBox.spriteName = "Tapa_0";
        canTapToOpen = true;
    }

    public void StartAnimation()
    {
        StartCoroutine(StartAnimationCoroutine());
    }

    public void StartAnimationByClic()
    {
        if (canTapToOpen)
        {
            canTapToOpen = false;
            // Cancels a delayed run already in progress, so the tap-started run does not play
            // alongside it.
            StopAllCoroutines();
            StartCoroutine(StartAnimationCoroutine(false));
        }
    }

    IEnumerator StartAnimationCoroutine(bool wait = true)
    {
        if(wait)
            yield return CoroutineUtil.WaitForUnscaledSeconds(delayStart);

        Singleton<GUIAudioController>.instance.PlayAudioClip(GUIAudioClip.gachaReward);

        for (float t = 0.0f; t < duration;t += Time.unscaledDeltaTime)
        {
            float t1 = t / duration;
            // The int cast truncates. With tapaSprites 5 and t1 0.6, Lerp gives 2.4 and the frame
            // is "Tapa_2", so the last frame is set only after the loop.
            spBox.spriteName = "Tapa_" + (int)Mathf.Lerp(0.0f, tapaSprites - 1, t1);

            if(t1 > 0.35f)
                spFlare.GetComponent<TweenAlpha>().PlayForward();

            yield return null;
        }

        spBox.spriteName = "Tapa_" + (tapaSprites - 1);

        yield return CoroutineUtil.WaitForUnscaledSeconds(delayFinish);

        gachaController.BoxToCards();

        yield return CoroutineUtil.WaitForUnscaledSeconds(1.0f);

        gachaController.ResetBox();
    }
}
