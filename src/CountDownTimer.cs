/*
 * Counts time down each frame while running, pushing remaining and elapsed seconds to a
 * GUI_ChallengeController and raising a static end event at zero. StopCountDown zeroes it without
 * raising the event.
 */
using UnityEngine;

public class CountDownTimer : MonoBehaviour
{
    float time = 60f;
    float timeLeft;
    float timePassed;
    GUI_ChallengeController guiChallengeController;
    bool play;
    public static event CountDownEnd OnCronometerCountDownEnd;

    void CountDownFinished()
    {
        if (OnCronometerCountDownEnd != null)
        {
            OnCronometerCountDownEnd(this);
        }
    }

    public void Initialize(float time, GUI_ChallengeController guiController)
    {
        this.time = time;
        guiChallengeController = guiController;
    }
    
    public void StartCountDown(float time)
    {
        this.time = time;
        // Initialize only stores the limit. timeLeft is first set here, so a timer that was never
        // started stays at zero and cannot be resumed.
        timeLeft = time;
        timePassed = 0;
        play = true;
    }


    public void PauseCountDown()
    {
        play = false;
    }

    public void ResumeCountDown()
    {
        if (timeLeft > 0)
        {
            play = true;
        }
    }

    public void StopCountDown()
    {
        timeLeft = 0;
        play = false;
    }

    public float GetRemainingTime()
    {
        return timeLeft;
    }

    public float GetPassedTime()
    {
        return timePassed;
    }

    // Update is called once per frame
    void Update()
    {
        if (play)
        {
            timeLeft -= Time.deltaTime;
            timePassed += Time.deltaTime;
            guiChallengeController.UpdateChronometer(timeLeft);
            guiChallengeController.UpdateChronometerTotalTime(timePassed);
            // deltaTime can overshoot. With 0.01 s left and a 0.02 s frame, -0.01 is shown first,
            // then the display and timeLeft are clamped to 0 before the event fires.
            if (timeLeft <= 0)
            {
                guiChallengeController.UpdateChronometer(0);
                timeLeft = 0;
                play = false;
                CountDownFinished();
            }
        }
    }
}
