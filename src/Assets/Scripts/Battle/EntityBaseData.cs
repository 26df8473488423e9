/*
 * Unity component that stores an entity's identity and config ids, unit type, anim and battle
 * state, and bonus values, including a per-attribute hero bonus map.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace WELRINOR
{
    [DisallowMultipleComponent]
    public class EntityBaseData : MonoBehaviour
    {
        public int UnitId = 0;
        public int CfgId = 0;
        public int Carp = 0;
        public Enum_UnitType Type;
        public int Class = 0;
        public int Size = 0;
        public EntityUnderFireData PantUnderFire = null;
        /// <summary>
        /// AnimState starts at Enter, while Type and State hold their enum default until set.
        /// </summary>
        public Enum_UnitAnim AnimState = Enum_UnitAnim.Enter;
        public int TreaId = 0;
        public bool DeadUp = false;
        public Enum_UnitBattle State;
        public int AddAttack = 0;
        public int AddHpMax = 0;
        public int AddSteal = 0;
        public int AddCrit = 0;
        public int AddUnitSub = 0;
        public int AddRandType = 0;
        public int AddRandVal = 0;
        /// <summary>
        /// No initializer, so AddAttHero is null until assigned, and reading through it before then
        /// throws NullReferenceException.
        /// </summary>
        public Dictionary<Enum_HeroBattleAtt, int> AddAttHero;
    }
}
