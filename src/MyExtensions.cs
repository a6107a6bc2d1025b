/*
 * Helpers for lists and arrays: uniform random element picks using Unity's Random, and an in-place
 * Fisher-Yates shuffle driven by cryptographic random bytes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using System.Security.Cryptography;

public static class MyExtensions
{
    public static T GetRandom<T>(this List<T> list)
    {
        return list[Random.Range(0, list.Count)];
    }

    public static T GetRandom<T>(this T[] list)
    {
        return list[Random.Range(0, list.Length)];
    }

    public static void Shuffle<T>(this IList<T> list)
    {
        using var provider = new RNGCryptoServiceProvider();
        int n = list.Count;
        while (n > 1)
        {
            byte[] box;
            do
            {
                box = new byte[1];
                provider.GetBytes(box);
            } while (!(box[0] < n * (byte.MaxValue / n)));
            int k = (box[0] % n);
            n--;
            T value = list[k];
            list[k] = list[n];
            list[n] = value;
        }
    }
    
}
