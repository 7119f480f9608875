using UnityEngine;

/// <summary>
/// Random helpers over UnityEngine.Random.
/// </summary>
public static class AxesRandom
{
    /// <summary>
    /// An int from min (inclusive) to max (exclusive), like UnityEngine.Random.Range.
    /// </summary>
    public static int Range(int min, int max)
    {
        return Random.Range(min, max);
    }

    /// <summary>
    /// Picks an index with a chance proportional to its weight: {70, 30} gives 0 about 70% of the
    /// time. Entries of weight 0 or less are never picked unless every weight is, then 0.
    /// </summary>
    public static int RandomByFrecuency(float[] frequencies)
    {
        float total = 0f;
        int lastPositive = 0;
        for (int i = 0; i < frequencies.Length; i++)
        {
            if (frequencies[i] > 0f)
            {
                total += frequencies[i];
                lastPositive = i;
            }
        }

        float pick = Random.value * total;
        float accumulated = 0f;
        for (int i = 0; i < frequencies.Length; i++)
        {
            if (frequencies[i] <= 0f)
            {
                continue;
            }
            accumulated += frequencies[i];
            if (pick < accumulated)
            {
                return i;
            }
        }
        return lastPositive;
    }

    public static int RandomByFrecuency(int[] frequencies)
    {
        float[] weights = new float[frequencies.Length];
        for (int i = 0; i < frequencies.Length; i++)
        {
            weights[i] = frequencies[i];
        }
        return RandomByFrecuency(weights);
    }
}
