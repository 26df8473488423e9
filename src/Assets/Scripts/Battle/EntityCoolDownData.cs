/*
 * Unity component that holds recover, cooldown and cooldown maximum values as floats.
 */
using UnityEngine;

namespace WELRINOR
{
    [DisallowMultipleComponent]
    public class EntityCoolDownData : MonoBehaviour
    {
        public float RecoverVal = 0;
        public float CoolDownVal = 0;
        public float CoolDownMax = 0;

    }
}
