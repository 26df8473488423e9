using UnityEngine;

namespace WELRINOR
{
    /// <summary>
    /// Cfg_Teams所有字段;
    /// 队伍表;
    /// </summary>
    public class Cfg_Teams
    {
        public int Id { get; set; }
        /// <summary>
        /// n;
        /// n;
        /// </summary>
        public int Name { get; set; }
        /// <summary>
        /// dec;
        /// dec;
        /// </summary>
        public string Des { get; set; }
        /// <summary>
        /// 对话;
        /// 对话;
        /// </summary>
        public int[] Dialogue { get; set; }
        /// <summary>
        /// 必出宝物;
        /// 必出宝物;
        /// </summary>
        public int[] Treasure_0 { get; set; }
        /// <summary>
        /// 可随机宝物;
        /// 可随机宝物;
        /// </summary>
        public int[] Treasure_1 { get; set; }
        /// <summary>
        /// 掉落牌;
        /// 掉落牌;
        /// </summary>
        public int[] Scroll_1 { get; set; }
        /// <summary>
        /// 掉落消耗品;
        /// 掉落消耗品;
        /// </summary>
        public int[] Scroll_2 { get; set; }
        /// <summary>
        /// 掉落起手牌;
        /// 掉落起手牌;
        /// </summary>
        public int[] Scroll_3 { get; set; }
        /// <summary>
        /// 职业;
        /// 职业;
        /// </summary>
        public int Class { get; set; }
        /// <summary>
        /// 加成等级;
        /// 加成等级;
        /// </summary>
        public int BaseCardLevel { get; set; }
        /// <summary>
        /// 加成牌;
        /// 加成牌;
        /// </summary>
        public int BaseCard { get; set; }
        /// <summary>
        /// 升级加成牌;
        /// 升级加成牌;
        /// </summary>
        public int BaseCardUp { get; set; }
        /// <summary>
        /// 防御墙;
        /// 防御墙;
        /// </summary>
        public int WallId { get; set; }
        /// <summary>
        /// 玩家阵容;
        /// 玩家阵容;
        /// </summary>
        public int[] Player { get; set; }
        /// <summary>
        /// 怪物阵容;
        /// 怪物阵容;
        /// </summary>
        public int[] Monster { get; set; }
    }
}
