/*
 * Wraps UnityEngine.Random and adds a permutation, a shuffle built on it, and a probability test.
 */
using UnityEngine;

public static class Rand {
    
    /// <summary>
    /// The int overload of Random.Range excludes pMax, so Int(0, 3) yields 0, 1 or 2.
    /// </summary>
    public static int Int(int pMin, int pMax) {
        return Random.Range(pMin, pMax);
    }
    
    public static bool Bool() {
        return (Random.Range(0, 2) == 1) ? true : false;
    }
    
    public static float Float() {
        return Random.value;
    }
    
    public static float Float(float pMax) {
        return Float() * pMax;
    }
    
    public static int[] Permutation(int length) {
        int[] permutation = new int[length];
        for (int i = 0; i < length; i++) {
            // Slots start at -1, which no draw can equal; with the default 0, value 0 would look
            // taken and never be placed.
            permutation[i] = -1;
        }
        int rnd = 0;
        bool isUnique = false;
        for (int i = 0; i < length; i++) {
            isUnique = false;
            // Redraws until an unused value comes up, so later slots need more tries; length 0
            // returns an empty array.
            while (!isUnique) {
                rnd = Int(0, length);
                isUnique = true;
                foreach (int it in permutation) {
                    if (it == rnd) {
                        isUnique = false;
                        break;
                    }
                }
                if (isUnique) {
                    permutation[i] = rnd;
                }
            }
        }
        return permutation;
    }
    
    public static T[] ShuffleArray<T>(T[] pArray) {
        int length = pArray.Length;
        T[] shuffled = new T[length];
        int[] permutation = Permutation(length);
        for (int i = 0; i < length; i ++) {
            shuffled[i] = pArray[permutation[i]];
        }
        return shuffled;
    }
    
    public static bool IsItProbable(float pProbability) {
        if (pProbability < 0) {
            return false;
        }
        if (pProbability > 1) {
            return true;
        }
        // True when the draw is at least 1 - p less a small tolerance: p = 0.3 passes for draws of
        // about 0.7 or more.
        return (1 - pProbability) <= Float() + 0.0000001f;
    }

}
