/*
 * Serializable session and gameplay counters. LoadDefault zeroes every numeric field but leaves
 * lastDayPlayed as it was.
 */
using UnityEngine;

[System.Serializable]
public class _ManagerAnalitycs
{
    public int consecutiveDaysPlaying;
    public int sessionNumber;
    public int dailySessionNumber;
	public float sessionTime;
	public float gameplayTime;
	public int gameplayPlayed;

	public string lastDayPlayed;

	public void LoadDefault()
	{
        consecutiveDaysPlaying = 0;
		sessionNumber = 0;
        dailySessionNumber = 0;
        sessionTime = 0;
		gameplayTime = 0;
		gameplayPlayed = 0;
	}
}
