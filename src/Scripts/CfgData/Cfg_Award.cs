/*
 * Holds one row of the award table: an id, an icon number, title and type strings, then eight
 * numbered slots. Each slot is a rand value, an award id and a count that share the same suffix.
 * All are plain auto-properties with no checks.
 */
using UnityEngine;

namespace WELRINOR
{
    /// <summary>
    /// Cfg_Award所有字段;
    /// 奖励表;
    /// </summary>
    public class Cfg_Award
    {
        public int Id { get; set; }
        public int icon { get; set; }
        public string tile { get; set; }
        public string Type { get; set; }
        public int rand1 { get; set; }
        public int award_id1 { get; set; }
        public int num1 { get; set; }
        public int rand2 { get; set; }
        public int award_id2 { get; set; }
        public int num2 { get; set; }
        public int rand3 { get; set; }
        public int award_id3 { get; set; }
        public int num3 { get; set; }
        public int rand4 { get; set; }
        public int award_id4 { get; set; }
        public int num4 { get; set; }
        public int rand5 { get; set; }
        public int award_id5 { get; set; }
        public int num5 { get; set; }
        public int rand6 { get; set; }
        public int award_id6 { get; set; }
        public int num6 { get; set; }
        public int rand7 { get; set; }
        public int award_id7 { get; set; }
        public int num7 { get; set; }
        public int rand8 { get; set; }
        public int award_id8 { get; set; }
        public int num8 { get; set; }
    }
}
