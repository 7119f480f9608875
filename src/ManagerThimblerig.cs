/// <summary>
/// Opens the thimblerig card game.
/// </summary>
public class ManagerThimblerig : Singleton<ManagerThimblerig>
{
    public void LaunchThimblerig()
    {
        throw new System.NotImplementedException("challenges, issue 7");
    }
}
