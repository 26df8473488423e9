/*
 * Unity component that holds a single float value for an entity's HP bar.
 */
using UnityEngine;

namespace WELRINOR
{
    [DisallowMultipleComponent]
    public class EntityHpBarData : MonoBehaviour
    {
        public float Val = 0;
    }
}
