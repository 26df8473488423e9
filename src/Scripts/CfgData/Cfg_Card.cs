/*
 * One row of the card table, all integers except the two float plane values, with int arrays for
 * ShowTip, Entity and DiscardEntity.
 */
using UnityEngine;

namespace WELRINOR
{
    /// <summary>
    /// Cfg_Card所有字段;
    /// 卡牌表;
    /// </summary>
    public class Cfg_Card
    {
        public int Id { get; set; }
        public int Icon { get; set; }
        public int Name { get; set; }
        public int Des { get; set; }
        public int UpDes { get; set; }
        public int[] ShowTip { get; set; }
        public int Cost { get; set; }
        public int AreaAtt { get; set; }
        public int Lock { get; set; }
        /// <summary>
        /// Holds an Enum_CardType value, 1 for Spell up to 6 for Resource, per the summary on that
        /// enum.
        /// </summary>
        public int Type { get; set; }
        public int Level { get; set; }
        public int UpCard { get; set; }
        public int Class { get; set; }
        public int Price { get; set; }
        public int Attack { get; set; }
        public int Hp { get; set; }
        public int[] Entity { get; set; }
        public int[] DiscardEntity { get; set; }
        public int AICarp { get; set; }
        public int AIHero { get; set; }
        public int AIWait { get; set; }
        public int PlaneMove_Z { get; set; }
        public int PlaneMove_X { get; set; }
        public float Plane_X { get; set; }
        public float Plane_Z { get; set; }
    }
}
