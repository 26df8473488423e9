using UnityEngine;

namespace WELRINOR
{
    /// <summary>
    /// Cfg_Setting所有字段;
    /// 游戏设置;
    /// </summary>
    public class Cfg_Setting
    {
        public int Id { get; set; }
        /// <summary>
        /// 名字;
        /// 名字;
        /// </summary>
        public int[] Name { get; set; }
        /// <summary>
        /// 值;
        /// 值;
        /// </summary>
        public int[] ValArray { get; set; }
    }
}
