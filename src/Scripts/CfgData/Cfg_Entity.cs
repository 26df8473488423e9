/*
 * One row of the entity table: combat stats, trigger settings, targets, ammo and sub-entity id
 * arrays. Unlike the card and hero rows, Name and Des are strings here, and CoolDown, Life, Crit,
 * LifeSteal, Speed and the ranges are floats.
 */
using UnityEngine;

namespace WELRINOR
{
    /// <summary>
    /// Cfg_Entity所有字段;
    /// 实体表;
    /// </summary>
    public class Cfg_Entity
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Des { get; set; }
        public int Prefab { get; set; }
        public int AreaAtt { get; set; }
        public int Type { get; set; }
        public int Class { get; set; }
        public int Size { get; set; }
        public int[] TriggerTrea { get; set; }
        public int[] TriggerDialogue { get; set; }
        public int DeadUp { get; set; }
        public int TriggerCont { get; set; }
        public int[] TriggerMask { get; set; }
        /// <summary>
        /// Holds Enum_Even codes, such as 2 for PlayCard, per the summary on Enum_Even.
        /// </summary>
        public int[] Trigger { get; set; }
        public int[] Target { get; set; }
        public float CoolDown { get; set; }
        public float Life { get; set; }
        public int[] Ammo { get; set; }
        public int Attack { get; set; }
        public int HP { get; set; }
        public float Crit { get; set; }
        public float LifeSteal { get; set; }
        public int[] Att_Type { get; set; }
        public int[] Att_Val { get; set; }
        public float Speed { get; set; }
        public float RangeX { get; set; }
        public float RangeZ { get; set; }
        public int[] SubEntity { get; set; }
        public int Effect { get; set; }
        public int AttackType { get; set; }
        public int Attack_Val_1 { get; set; }
        public int Attack_Val_2 { get; set; }
        public int Attack_Val_3 { get; set; }
    }
}
