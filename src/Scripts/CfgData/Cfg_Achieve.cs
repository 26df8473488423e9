/*
 * One row of the achievement table; every field, Name and Des included, is an int.
 */
using UnityEngine;

namespace WELRINOR
{
    /// <summary>
    /// Cfg_Achieve所有字段;
    /// 成就表;
    /// </summary>
    public class Cfg_Achieve
    {
        public int Id { get; set; }
        public int Icon { get; set; }
        public int Val { get; set; }
        public int CardAward { get; set; }
        public int Name { get; set; }
        public int Des { get; set; }
    }
}
