/*
 * Unity component that keeps ammo counts, card setup entries and an auto-destroy flag as public
 * fields, with no methods.
 */
using UnityEngine;
using System.Collections.Generic;
namespace WELRINOR
{
    /// <summary>
    /// Unity allows at most one of this component on a GameObject.
    /// </summary>
    [DisallowMultipleComponent]
    public class EntityAmmoData : MonoBehaviour
    {
        public int Num = 0;
        public int NumRe = 0;
        public int NumNeed = 0;
        public int ShakeCamera = 0;
        public int TreaClose = 0;
        public List<BattleCardIniData> _CardIniData = new List<BattleCardIniData>();
        public bool AutoDestroy = true;
    }
}
