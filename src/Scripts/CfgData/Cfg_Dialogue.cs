/*
 * One dialogue-table row of four integer fields.
 */
using UnityEngine;

namespace WELRINOR
{
    /// <summary>
    /// Cfg_Dialogue所有字段;
    /// 对话表;
    /// </summary>
    public class Cfg_Dialogue
    {
        public int Id { get; set; }
        public int Carp { get; set; }
        public int Pause { get; set; }
        public int Des { get; set; }
    }
}
