using UnityEngine;

namespace WELRINOR
{
    /// <summary>
    /// Cfg_MazeMap所有字段;
    /// 场景区域表;
    /// </summary>
    public class Cfg_MazeMap
    {
        public int Id { get; set; }
        /// <summary>
        /// Y层;
        /// Y层;
        /// </summary>
        public int MapMaxYLayer { get; set; }
        /// <summary>
        /// 怪物血量;
        /// 怪物血量;
        /// </summary>
        public int[] MonterHp { get; set; }
        /// <summary>
        /// X行;
        /// X行;
        /// </summary>
        public int MapMaxXRow { get; set; }
        /// <summary>
        /// 路线数量;
        /// 路线数量;
        /// </summary>
        public int PathNum { get; set; }
        /// <summary>
        /// 随机区域组;
        /// 随机区域组;
        /// </summary>
        public int[] Areas { get; set; }
        /// <summary>
        /// 每层的随机区域组;
        /// 每层的随机区域组;
        /// </summary>
        public string[] LayerAreas { get; set; }
    }
}
