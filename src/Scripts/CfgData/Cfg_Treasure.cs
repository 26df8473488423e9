using UnityEngine;

namespace WELRINOR
{
    /// <summary>
    /// Cfg_Treasure所有字段;
    /// 宝物表;
    /// </summary>
    public class Cfg_Treasure
    {
        public int Id { get; set; }
        /// <summary>
        /// 名字;
        /// 名字;
        /// </summary>
        public int Name { get; set; }
        /// <summary>
        /// 描述;
        /// 描述;
        /// </summary>
        public int Des { get; set; }
        /// <summary>
        /// 是否未解锁;
        /// 是否未解锁;
        /// </summary>
        public int Lock { get; set; }
        public int Icon { get; set; }
        /// <summary>
        /// 程度;
        /// 程度;
        /// </summary>
        public int Level { get; set; }
        /// <summary>
        /// 升级宝物;
        /// 升级宝物;
        /// </summary>
        public int UpTrea { get; set; }
        /// <summary>
        /// 特性职业;
        /// 特性职业;
        /// </summary>
        public int Class { get; set; }
        /// <summary>
        /// 出售价格;
        /// 出售价格;
        /// </summary>
        public int Price { get; set; }
        /// <summary>
        /// 触发副效果;
        /// 触发副效果;
        /// </summary>
        public int[] Entity { get; set; }
        /// <summary>
        /// 生命上限;
        /// 生命上限;
        /// </summary>
        public int[] AttType { get; set; }
        /// <summary>
        /// 生命上限;
        /// 生命上限;
        /// </summary>
        public int[] AttVal { get; set; }
        /// <summary>
        /// 战斗属性;
        /// 战斗属性;
        /// </summary>
        public int[] BattleAttType { get; set; }
        /// <summary>
        /// 战斗属性;
        /// 战斗属性;
        /// </summary>
        public int[] BattleAttVal { get; set; }
        /// <summary>
        /// 触发类型;
        /// 触发类型;
        /// </summary>
        public int TriggerType { get; set; }
        /// <summary>
        /// 触发参数;
        /// 触发参数;
        /// </summary>
        public int TriggerVal { get; set; }
    }
}
