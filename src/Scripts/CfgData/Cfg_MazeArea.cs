/*
 * One maze-area row: type, weight, team and event id arrays, and the HP, gold, card and treasure
 * awards.
 */
using UnityEngine;

namespace WELRINOR
{
    /// <summary>
    /// Cfg_MazeArea所有字段;
    /// 区域表;
    /// </summary>
    public class Cfg_MazeArea
    {
        public int Id { get; set; }
        public int AreaType { get; set; }
        public int AreaWeight { get; set; }
        public int[] Teams { get; set; }
        public int[] MazeEven { get; set; }
        public int HpAward { get; set; }
        public int[] GoldAward { get; set; }
        public int[] CardsAward { get; set; }
        public int[] TreasureAward { get; set; }
    }
}
