/*
 * Unity component that holds max HP, current HP, shield and a reference to its HP bar item, which
 * is null until assigned.
 */
using UnityEngine;

namespace WELRINOR
{
    [DisallowMultipleComponent]
    public class EntityUnderFireData : MonoBehaviour
    {
        public int HpMax = 0;
        public int Hp = 0;
        public int Shield = 0;
        public HpBarItem HPBar = null;
    }
}
