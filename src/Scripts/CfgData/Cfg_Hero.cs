/*
 * One row of the hero table: wall settings, the AddHp, AddAttack and AddMagic values, starting
 * gold, and the IniTreasure and IniCard id arrays.
 */
using UnityEngine;

namespace WELRINOR
{
    /// <summary>
    /// Cfg_Hero所有字段;
    /// 英雄表;
    /// </summary>
    public class Cfg_Hero
    {
        public int Id { get; set; }
        public int Name { get; set; }
        public int Des { get; set; }
        public int Icon { get; set; }
        public int Class { get; set; }
        public int WallId { get; set; }
        public int WallHp { get; set; }
        public int AddHp { get; set; }
        public int AddAttack { get; set; }
        public int AddMagic { get; set; }
        public int BaseCard { get; set; }
        public int IniGold { get; set; }
        public int[] IniTreasure { get; set; }
        public int[] IniCard { get; set; }
    }
}
