/*
 * One row of the level table, five integer fields including MapId and Layer.
 */
using UnityEngine;

namespace WELRINOR
{
    /// <summary>
    /// Cfg_Level所有字段;
    /// 关卡表;
    /// </summary>
    public class Cfg_Level
    {
        public int Id { get; set; }
        public int Name { get; set; }
        public int Icon { get; set; }
        public int MapId { get; set; }
        public int Layer { get; set; }
    }
}
