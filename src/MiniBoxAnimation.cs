/*
 * While enabled, loops a sprite-frame animation forward through the frames and then back. It waits
 * for the start delay before each forward pass, and OnDisable stops the loop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MiniBoxAnimation : MonoBehaviour
{
	public UISprite spBox;
	public float delayStart;
	public float duration;
	public int sprites;

	private void OnEnable()
	{
		StartCoroutine(StartAnimationCoroutine());
	}

	private void OnDisable()
	{
		StopAllCoroutines();
	}

	private IEnumerator StartAnimationCoroutine()
	{
        yield return CoroutineUtil.WaitForUnscaledSeconds(delayStart);
        float currentTime = 0;
        float currentPoint;
		while(currentTime < duration)
		{
			currentPoint = currentTime/duration;
            // The frame index is the Lerp result truncated. For example, with sprites 5 at the
            // halfway point, Lerp(0, 4, 0.5) is 2, giving Tapa_2.
            spBox.spriteName = "Tapa_" + (int)Mathf.Lerp(0, sprites - 1, currentPoint);
            yield return null;

            // Unscaled time keeps the animation advancing even when Time.timeScale is zero.
            currentTime += Time.unscaledDeltaTime;
		}

        spBox.spriteName = "Tapa_" + (sprites - 1);

        StartCoroutine(StartCloseCoroutine());
	}

	private IEnumerator StartCloseCoroutine()
	{
		float currentTime = 0;
		float currentPoint;
		while(currentTime < duration)
		{
			currentPoint = currentTime/duration;
            spBox.spriteName = "Tapa_" + (int)Mathf.Lerp(sprites - 1, 0, currentPoint);
			yield return null;

            currentTime += Time.unscaledDeltaTime;
		}

        spBox.spriteName = "Tapa_" + 0;
        // Each pass starts the next one, so the loop continues until OnDisable stops all
        // coroutines.
        StartCoroutine(StartAnimationCoroutine());
	}
}
