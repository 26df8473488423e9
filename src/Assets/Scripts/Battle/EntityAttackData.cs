/*
 * Unity component that stores one entity's attack settings: the current target, energy and ammo
 * flags, attack type values, range, damage, crit and life steal.
 */
using UnityEngine;

namespace WELRINOR
{
    [DisallowMultipleComponent]
    public class EntityAttackData : MonoBehaviour
    {
        /// <summary>
        /// The field initializer gives each component its own BattleTargetData instance, so
        /// entities never share one target object.
        /// </summary>
        public BattleTargetData TargetNow = new BattleTargetData();
        public bool OwnEnergy = false;
        /// <summary>
        /// OwnAmmo starts true, and the other energy and ammo flags start false.
        /// </summary>
        public bool OwnAmmo = true;
        public bool FireEnergy = false;
        public bool FireAmmo = false;
        public int AttackType = 0;
        public int AttackEffect = 0;
        public int Attack_Val_1 = 0;
        public int Attack_Val_2 = 0;
        public int Attack_Val_3 = 0;
        public float RangeX = 0;
        public float RangeZ = 0;
        public int Damage = 0;
        public float Crit = 0;
        public float LifeSteal = 0;
    }
}
