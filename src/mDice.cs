/*
 * Performs weighted random picking over AllT, where mAllInt holds one integer weight per item and
 * GetAInt draws an index with probability proportional to its weight. RandomNotRepeatingInts draws
 * without replacement by removing each chosen item and its weight from copies. Shuffle does the
 * same with equal weights over a whole array, and Rest resets every weight to 1 for the current
 * AllT.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class mDice<T> : MonoBehaviour
{
    public T[] AllT;
    public int[] mAllInt = new int[] { 1, 1, 1, 1, 1 };


    public int[] LoadAllInt(int[] ints)
    {
        // Running totals: weights 2, 3, 5 give 2, 5, 10.
        int[] sums = new int[ints.Length];
        int total = 0;
        for (int i = 0; i < sums.Length; i++)
        {
            total += ints[i];
            sums[i] = total;
        }
        return sums;
    }

    public int[] LoadAllInt(List<int> Ns)
    {
        int[] NInt = new int[Ns.Count];
        for (int i = 0; i < NInt.Length; i++)
        {
            NInt[i] = Ns[i];
        }
        return LoadAllInt(NInt);
    }

    public int GetAInt()
    {
        return GetAInt(mAllInt);
    }

    public int GetAInt(int[] Ns)
    {
        int total = 0;
        foreach (var i in Ns)
        {
            total += i;
        }
        // The int overload of Range excludes total; with weights 2, 3, 5 a draw of 6 passes index
        // 0 (leaving 4), passes index 1 (leaving 1) and returns index 2.
        int RandomInt = UnityEngine.Random.Range(0, total);
        for (int i = 0; i < Ns.Length; i++)
        {
            if (RandomInt < Ns[i])
            {
                return i;
            }
            else
            {
                RandomInt -= Ns[i];
            }
        }
        // Reached for an empty array or when all weights are zero.
        return -1;
    }

    public T GetT()
    {
        return AllT[GetAInt()];
    }

    public T[] RandomNotRepeatingInts(int Size)
    {
        return RandomNotRepeatingInts(Size, AllT, mAllInt);
    }

    public T[] RandomNotRepeatingInts(int Size, T[] thisAllT, int[] thisAllInt)
    {
        // Working on copies leaves the caller's arrays unchanged while chosen entries are removed,
        // so Size must not exceed the item count.
        List<T> AllT1 = new List<T>(thisAllT);
        List<int> AllInt2 = new List<int>(thisAllInt);
        T[] Back = new T[Size];
        for (int i = 0; i < Size; i++)
        {
            int mN = GetAInt(AllInt2.ToArray());
            Back[i] = AllT1[mN];
            AllT1.RemoveAt(mN);
            AllInt2.RemoveAt(mN);
        }
        return Back;
    }

    public T[] Shuffle(T[] Ts)
    {
        int[] NInt = new int[Ts.Length];
        for (int i = 0; i < Ts.Length; i++)
        {
            NInt[i] = 1;
        }
        return RandomNotRepeatingInts(Ts.Length, Ts, NInt);
    }

    public void Rest()
    {
        mAllInt = new int[AllT.Length];
        for (int i = 0; i < mAllInt.Length; i++)
        {
            mAllInt[i] = 1;
        }
    }

    [ContextMenu("test")]
    void Test()
    {
        for (int i = 0; i < 1000; i++)
        {
            print(GetAInt());
        }
    }
}
