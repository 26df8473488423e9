using UnityEngine;

namespace WELRINOR
{
    /// <summary>
    /// Cfg_Talent所有字段;
    /// 牌特效表;
    /// </summary>
    public class Cfg_Talent
    {
        public int Id { get; set; }
        /// <summary>
        /// 名字;
        /// 名字;
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 描述;
        /// 描述;
        /// </summary>
        public string Des { get; set; }
        /// <summary>
        /// 图标;
        /// 图标;
        /// </summary>
        public int Icon { get; set; }
        /// <summary>
        /// 是否可关闭;
        /// 是否可关闭;
        /// </summary>
        public int Close { get; set; }
        /// <summary>
        /// 能否打开;
        /// 能否打开;
        /// </summary>
        public int Open { get; set; }
        /// <summary>
        /// 属性类型;
        /// 属性类型;
        /// </summary>
        public int[] AttType { get; set; }
        /// <summary>
        /// 属性值;
        /// 属性值;
        /// </summary>
        public int[] AttVal { get; set; }
        /// <summary>
        /// 触发类型;
        /// 触发类型;
        /// </summary>
        public int TriggerType { get; set; }
        /// <summary>
        /// 触发参数;
        /// 触发参数;
        /// </summary>
        public int[] TriggerVal { get; set; }
    }
}
