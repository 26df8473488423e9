using UnityEngine;

namespace WELRINOR
{
    /// <summary>
    /// Cfg_MazeEven所有字段;
    /// 牌堆表;
    /// </summary>
    public class Cfg_MazeEven
    {
        public int Id { get; set; }
        /// <summary>
        /// 图标;
        /// 图标;
        /// </summary>
        public int Icon { get; set; }
        /// <summary>
        /// 名字;
        /// 名字;
        /// </summary>
        public int Name { get; set; }
        /// <summary>
        /// 职业;
        /// 职业;
        /// </summary>
        public int Class { get; set; }
        /// <summary>
        /// 描述;
        /// 描述;
        /// </summary>
        public int Des { get; set; }
        /// <summary>
        /// 选择描述1;
        /// 选择描述1;
        /// </summary>
        public int SeletDes_1 { get; set; }
        /// <summary>
        /// 消耗金币;
        /// 消耗金币;
        /// </summary>
        public int[] ContGold_1 { get; set; }
        /// <summary>
        /// 随机次数;
        /// 随机次数;
        /// </summary>
        public int Rand_1 { get; set; }
        /// <summary>
        /// 第一类类型;
        /// 第一类类型;
        /// </summary>
        public int[] SeletType_1 { get; set; }
        /// <summary>
        /// 第一类值;
        /// 第一类值;
        /// </summary>
        public int[] SeletVal_1 { get; set; }
        /// <summary>
        /// 第二类类型;
        /// 第二类类型;
        /// </summary>
        public int[] SeletRandType_1 { get; set; }
        /// <summary>
        /// 第二类值;
        /// 第二类值;
        /// </summary>
        public int[] SeletRandVal_1 { get; set; }
        /// <summary>
        /// 选择描述2;
        /// 选择描述2;
        /// </summary>
        public int SeletDes_2 { get; set; }
        /// <summary>
        /// 消耗金币;
        /// 消耗金币;
        /// </summary>
        public int[] ContGold_2 { get; set; }
        /// <summary>
        /// 随机次数;
        /// 随机次数;
        /// </summary>
        public int Rand_2 { get; set; }
        /// <summary>
        /// 第一类类型;
        /// 第一类类型;
        /// </summary>
        public int[] SeletType_2 { get; set; }
        /// <summary>
        /// 第一类值;
        /// 第一类值;
        /// </summary>
        public int[] SeletVal_2 { get; set; }
        /// <summary>
        /// 第二类类型;
        /// 第二类类型;
        /// </summary>
        public int[] SeletRandType_2 { get; set; }
        /// <summary>
        /// 第二类值;
        /// 第二类值;
        /// </summary>
        public int[] SeletRandVal_2 { get; set; }
        /// <summary>
        /// 选择描述3;
        /// 选择描述3;
        /// </summary>
        public int SeletDes_3 { get; set; }
        /// <summary>
        /// 消耗金币;
        /// 消耗金币;
        /// </summary>
        public int[] ContGold_3 { get; set; }
        /// <summary>
        /// 随机次数;
        /// 随机次数;
        /// </summary>
        public int Rand_3 { get; set; }
        /// <summary>
        /// 第一类类型;
        /// 第一类类型;
        /// </summary>
        public int[] SeletType_3 { get; set; }
        /// <summary>
        /// 第一类值;
        /// 第一类值;
        /// </summary>
        public int[] SeletVal_3 { get; set; }
        /// <summary>
        /// 第二类类型;
        /// 第二类类型;
        /// </summary>
        public int[] SeletRandType_3 { get; set; }
        /// <summary>
        /// 第二类值;
        /// 第二类值;
        /// </summary>
        public int[] SeletRandVal_3 { get; set; }
        /// <summary>
        /// 选择描述4;
        /// 选择描述4;
        /// </summary>
        public int SeletDes_4 { get; set; }
        /// <summary>
        /// 消耗金币;
        /// 消耗金币;
        /// </summary>
        public int[] ContGold_4 { get; set; }
        /// <summary>
        /// 随机次数;
        /// 随机次数;
        /// </summary>
        public int Rand_4 { get; set; }
        /// <summary>
        /// 第一类类型;
        /// 第一类类型;
        /// </summary>
        public int[] SeletType_4 { get; set; }
        /// <summary>
        /// 第一类值;
        /// 第一类值;
        /// </summary>
        public int[] SeletVal_4 { get; set; }
        /// <summary>
        /// 第二类类型;
        /// 第二类类型;
        /// </summary>
        public int[] SeletRandType_4 { get; set; }
        /// <summary>
        /// 第二类值;
        /// 第二类值;
        /// </summary>
        public int[] SeletRandVal_4 { get; set; }
    }
}
