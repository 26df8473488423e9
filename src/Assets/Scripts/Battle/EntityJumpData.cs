/*
 * Component holding an entity's jump speed, zero until set.
 */
using UnityEngine;

namespace WELRINOR
{
    public class EntityJumpData : MonoBehaviour
    {
        public float Speed = 0;
    }
}
