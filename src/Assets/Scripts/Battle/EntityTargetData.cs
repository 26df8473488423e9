/*
 * Unity component that stores targeting rules: ranges, an auto-attack flag, a repeat flag, int
 * filter lists and a dictionary of current targets keyed by int.
 */
using UnityEngine;
using System.Collections.Generic;

namespace WELRINOR
{
    [DisallowMultipleComponent]
    public class EntityTargetData : MonoBehaviour
    {
        public bool NoTargetAttack = false;
        public float RangeX = 0f;
        public float RangeZ = 0f;
        /// <summary>
        /// Keys must be unique, because Dictionary.Add throws on a duplicate key, while the indexer
        /// overwrites the old value.
        /// </summary>
        public Dictionary<int, BattleTargetData> Target_Dic = new Dictionary<int, BattleTargetData>();
        /// <summary>
        /// AutoAttack and Repeat both start true, and NoTargetAttack starts false.
        /// </summary>
        public bool AutoAttack = true;
        public List<int> Carp_List = new List<int>();
        public List<int> Type_List = new List<int>();
        public List<int> Id_Need = new List<int>();
        public List<int> Id_Not = new List<int>();
        public bool Repeat = true;
    }
}
