/*
 * One row of the item table; Name and Des are strings here.
 */
using UnityEngine;

namespace WELRINOR
{
    /// <summary>
    /// Cfg_Item所有字段;
    /// 物品表;
    /// </summary>
    public class Cfg_Item
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Des { get; set; }
        public int Type { get; set; }
        public int Class { get; set; }
    }
}
