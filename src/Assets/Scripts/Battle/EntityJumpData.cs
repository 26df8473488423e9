using UnityEngine;

namespace WELRINOR
{
    public class EntitJumpData : MonoBehaviour
    {
        public float Speed = 0;
    }
}
