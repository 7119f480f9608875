using System;

/// <summary>
/// A car's upgrade level, with the price of each level and the level-up event.
/// </summary>
[Serializable]
public class CarProgressController
{
    public delegate void CarProgressLevelUpCallBack(CarInfo carInfo);
    public static event CarProgressLevelUpCallBack OnCarProgressLevelUp;

    /// <summary>
    /// Every level in ascending order; the prices of a level are what reaching it costs.
    /// </summary>
    public CarProgress[] levels;

    [NonSerialized]
    private CarInfo carInfo;

    private int index;

    public int level
    {
        get { return progress.level; }
    }

    /// <summary>
    /// The entry of the current level.
    /// </summary>
    public CarProgress progress
    {
        get { return levels[index]; }
    }

    /// <summary>
    /// Puts the car at the saved level.
    /// </summary>
    public void Load(CarInfo carInfo, int level)
    {
        this.carInfo = carInfo;
        index = Array.FindIndex(levels, x => x.level == level);
    }

    public int GetHighLevel()
    {
        return levels[levels.Length - 1].level;
    }

    public bool isHighLevel()
    {
        return index == levels.Length - 1;
    }

    /// <summary>
    /// The level after the current one; the high level is its own next.
    /// </summary>
    public CarProgress GetNextLevel()
    {
        return levels[Math.Min(index + 1, levels.Length - 1)];
    }

    /// <summary>
    /// Moves to the next level, saves the car and raises OnCarProgressLevelUp.
    /// </summary>
    public void IncreaseLevel()
    {
        index = Math.Min(index + 1, levels.Length - 1);
        carInfo.Save();
        if (OnCarProgressLevelUp != null)
        {
            OnCarProgressLevelUp(carInfo);
        }
    }
}
