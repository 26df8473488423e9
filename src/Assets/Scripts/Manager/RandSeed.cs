/*
 * A seeded splitmix64 generator: each draw advances Seed by one step, so the same starting Seed
 * and the same sequence of calls repeat the same results. UesSeed is the core step; the float,
 * range, pick and shuffle helpers are all built on it.
 */
using System;
using System.Collections.Generic;

namespace WELRINOR
{
    /// <summary>
    /// 种子随机 (同一种子得到同一局游戏)
    /// </summary>
    public class RandSeed
    {
        public ulong Seed { get; set; }

        /// <summary>
        /// 随机种子
        /// </summary>
        public void iniSeed()
        {
            // Seeds from the clock's ticks; assigning Seed directly instead replays a known run.
            Seed = (ulong)DateTime.Now.Ticks;
        }

        /// <summary>
        /// 下一个随机数 (splitmix64)
        /// </summary>
        public ulong UesSeed()
        {
            // Seed is the whole state; the ulong additions and products wrap on overflow in C#'s
            // default unchecked context, which the mixing relies on.
            Seed += 0x9E3779B97F4A7C15UL;
            ulong z = Seed;
            z = (z ^ (z >> 30)) * 0xBF58476D1CE4E5B9UL;
            z = (z ^ (z >> 27)) * 0x94D049BB133111EBUL;
            return z ^ (z >> 31);
        }

        /// <summary>
        /// 0到1
        /// </summary>
        public float RandUesSeed()
        {
            // Keeps the top 24 bits and divides by 2^24 (16777216), giving 0 up to
            // 16777215/16777216; 1 itself never comes out.
            return (UesSeed() >> 40) / (float)(1UL << 24);
        }

        /// <summary>
        /// min到max-1
        /// </summary>
        public int RandUesSeed(int min, int max)
        {
            // Example: min 3, max 7 takes the draw mod 4 and returns 3 to 6. Needs max greater
            // than min; equal bounds divide by zero and throw.
            return min + (int)(UesSeed() % (ulong)(max - min));
        }

        public T RandUesSeedArray<T>(T[] array)
        {
            // An empty array or list reaches RandUesSeed(0, 0), which divides by zero.
            return array[RandUesSeed(0, array.Length)];
        }

        public T RandUesSeedList<T>(List<T> list)
        {
            return list[RandUesSeed(0, list.Count)];
        }

        /// <summary>
        /// 打乱0到n-1的序列
        /// </summary>
        public List<int> RandomIniList(int n)
        {
            List<int> list = new List<int>();
            for (int i = 0; i < n; i++)
            {
                list.Add(i);
            }
            return RandomList(list);
        }

        /// <summary>
        /// 打乱的副本
        /// </summary>
        public List<T> RandomList<T>(List<T> list)
        {
            List<T> result = new List<T>(list);
            // Backward Fisher-Yates on a copy, so the caller's list is untouched; n elements use
            // n-1 draws, e.g. 3 elements use two.
            for (int i = result.Count - 1; i > 0; i--)
            {
                int j = RandUesSeed(0, i + 1);
                T temp = result[i];
                result[i] = result[j];
                result[j] = temp;
            }
            return result;
        }
    }
}
