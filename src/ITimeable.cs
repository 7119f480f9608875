/// <summary>
/// Something that counts time: ManagerTime hands it the seconds that have passed.
/// </summary>
public interface ITimeable
{
    void AddTime(double timeAmount);
}
