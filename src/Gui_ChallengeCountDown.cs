/*
 * Shows a whole-second countdown on a label and, when it reaches zero, starts the challenge panel
 * matching the stored challenge type. SetChallengeType must be called before the countdown ends,
 * and the parent GUI_ChallengeController found in Awake supplies the four panels StopCountDown can
 * start.
 */
using UnityEngine;
using System.Collections;

public class Gui_ChallengeCountDown : MonoBehaviour
{
    public UILabel countDownLabel;
    public double countDownMax = 3;
    public Gui_Challenge challenge;

    private double secondsRemaining;
    private ChallengeType challengeType;
    private GUI_ChallengeController guiChallangeController;

    private void OnEnable()
    {
        Singleton<GUIAudioController>.instance.PlayAudioClip(GUIAudioClip.challengeCountDown);
    }

    private void Awake()
    {
    	guiChallangeController = GetComponentInParent<GUI_ChallengeController>();
    }

    // Use this for initialization
    void Start()
    {
        countDownLabel.text = countDownMax.ToString();    
    }

    public void SetChallengeType(ChallengeType type)
    {
        challengeType = type;
    }

    public void StartCountDown()
    {
        // Stops any earlier countdown so a restart never leaves two coroutines decrementing the
        // same counter.
        StopAllCoroutines();

        countDownLabel.text = countDownMax.ToString();
        secondsRemaining = countDownMax;
        StartCoroutine("CountDown");
    }

    public void StopCountDown()
    {
        StopAllCoroutines();
        // A type outside these four cases starts nothing.
        switch (challengeType)
        {
            case ChallengeType.Sprint:
                guiChallangeController.guiChallengeSprint.StartChallenge();
                break;
            case ChallengeType.Gymkhana:
                guiChallangeController.guiChallengeGymkana.StartChallenge();
                break;
            case ChallengeType.Search:
                guiChallangeController.guiChallengeSearch.StartChallenge();
                break;
            case ChallengeType.Radar:
                guiChallangeController.guiChallengeRadar.StartChallenge();
                break;
        }
    }

    IEnumerator CountDown()
    {
        while (true)
        {
            // WaitForSeconds uses scaled time, so while Scene2GameLogic.Pause holds Time.timeScale
            // at 0 the countdown does not advance.
            yield return new WaitForSeconds(1);
            secondsRemaining--;
            countDownLabel.text = secondsRemaining.ToString();

            // With countDownMax 3 the label reads 2, 1, 0 over three seconds; a fractional max
            // such as 2.5 reads 1.5, 0.5, then -0.5, which is clamped to 0 before the challenge
            // starts. StopCountDown stops this coroutine, which ends the loop.
            if (secondsRemaining <= 0)
            {
                secondsRemaining = 0;
                countDownLabel.text = secondsRemaining.ToString();
                StopCountDown();
            }
        }
    }
}
