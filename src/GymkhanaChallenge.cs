/// <summary>
/// Stunt challenge: drifts, jumps and stunts score points with a multiplier until the time runs
/// out.
/// </summary>
public class GymkhanaChallenge : Challenge
{
    public override void InitializeChallenge(ChallengeInfo ch_info)
    {
        throw new System.NotImplementedException("challenges, issue 7");
    }
}
