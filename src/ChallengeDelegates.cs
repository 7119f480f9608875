/// <summary>
/// Two callback types: one takes no arguments, the other receives a CountDownTimer.
/// </summary>
public delegate void ChallengeCompletedCallBack();

public delegate void CountDownEnd(CountDownTimer timer);
