/*
 * Returns true with probability about equal to chance, so 0.3 succeeds about 30% of the time.
 */
using UnityEngine;

public static class QDice
{
    public static bool QuickPercentage(float chance)
    {
        var result = Random.Range(0f, 1f);
        return chance > result;
    }
}
