/*
 * Weighted random picker. Items and their weights sit in two parallel lists kept at matching
 * indexes, and GetResult draws an item with probability proportional to its weight. Adding an item
 * that is already present overwrites its weight instead of duplicating it, and removal deletes
 * from both lists together.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class Lottery<T>
{
    private List<T> itens;
    private List<float> chances;

    public Lottery()
    {
        itens = new List<T>();
        chances = new List<float>();
    }

    public List<T> Itens => itens;

    public List<float> Chances => chances;

    /// <summary>
    /// A null item is logged and ignored. The default weight of 1 gives equal odds to items added
    /// without a weight.
    /// </summary>
    public void AddToPool(T item, float chance = 1)
    {
        if (item == null)
        {
            Error();
            return;
        }

        if (!Itens.Contains(item))
        {
            Itens.Add(item);
            Chances.Add(chance);
        }
        else
        {
            var index = Itens.IndexOf(item);
            Chances[index] = chance;
        }
    }

    public void AddToPool(Tuple<T, float> tuple)
    {
        AddToPool(tuple.Item1, tuple.Item2);
    }

    public void AddToPool(List<Tuple<T, float>> list)
    {
        foreach (var item in list)
        {
            AddToPool(item);
        }
    }

    public void AddToPool(List<T> list)
    {
        foreach (var item in list)
        {
            AddToPool(item);
        }
    }

    public void RemoveFromPool(T itemToRemove)
    {
        var index = itens.IndexOf(itemToRemove);
        if (index == -1)
        {
            return;
        }

        itens.RemoveAt(index);
        Chances.RemoveAt(index);
    }

    public void RemoveByIndex(int index)
    {
        if (index >= itens.Count)
        {
            return;
        }

        itens.RemoveAt(index);
        Chances.RemoveAt(index);
    }

    public T GetResult()
    {
        if (Itens == null)
        {
            Error();
        }

        if (Itens.Count == 1)
        {
            return Itens[0];
        }

        // Draws a point along the summed weights and returns the first item whose running total
        // exceeds it. With weights 1 and 3 the sum is 4: a draw below 1 picks the first item
        // (25%), and any other draw picks the second (75%). A draw equal to the sum is possible
        // because Random.Range includes its float maximum, and it falls through to the last item.
        var maxChance = GetChancesSum();
        var randomChance = Random.Range(0f, maxChance);
        for (var i = 0; i < Itens.Count; i++)
        {
            if (randomChance < GetChancesSum(i))
            {
                return Itens[i];
            }
        }

        return Itens[Itens.Count - 1];
    }

    /// <summary>
    /// Inclusive prefix sum up to maxIndex. An index past the end yields 0.
    /// </summary>
    float GetChancesSum(int maxIndex)
    {
        var sum = 0f;
        if (Chances == null)
        {
            return 0;
        }

        if (maxIndex >= Chances.Count)
        {
            return 0;
        }

        for (var i = 0; i <= maxIndex; i++)
        {
            sum += Chances[i];
        }

        return sum;
    }

    float GetChancesSum()
    {
        return GetChancesSum(Chances.Count - 1);
    }

    public float GetItemChance(T itemInput)
    {
        if (!itens.Contains(itemInput))
        {
            return -1f;
        }

        var index = itens.IndexOf(itemInput);
        return Chances[index];
    }

    /// <summary>
    /// Returns the weight divided by the total, so a weight of 3 out of 4 gives 0.75.
    /// </summary>
    public float GetItemChanceNormalized(T itemInput)
    {
        return GetItemChance(itemInput) / GetChancesSum();
    }

    public float GetItemChanceNormalized(int index)
    {
        return GetItemChanceByIndex(index) / GetChancesSum();
    }

    public float GetItemChanceByIndex(int index)
    {
        if (index > Chances.Count - 1)
        {
            return -1;
        }

        return Chances[index];
    }

    private void Error()
    {
        Debug.LogError("Lottery error");
    }
}
