/*
 * Unity component that holds one float lifetime value, starting at zero.
 */
using UnityEngine;

namespace WELRINOR
{
    [DisallowMultipleComponent]
    public class EntityLifeTimeData : MonoBehaviour
    {
        public float LifeTime = 0;

    }
}
