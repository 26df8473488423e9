/*
 * Unity component that holds an entity's ground speed and fly speed.
 */
using UnityEngine;

namespace WELRINOR
{
    [DisallowMultipleComponent]
    public class EntityMoveData : MonoBehaviour
    {
        public float Speed = 0;
        public float FlySpeed = 0;
    }
}
