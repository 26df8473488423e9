/*
 * Unity component that holds movement buff state as plain public fields: move, frozen and fly
 * flags with their remaining times.
 */
using UnityEngine;

namespace WELRINOR
{
    public class BuffMoveData : MonoBehaviour
    {
        public bool IsMove = false;
        public float Delta_Speed = 0;
        public float MoveLeftTime = 0;
        public bool IsFrozen = false;
        public bool IsFly = false;
        public float FrozenLeftTime = 0;
        public float FlyLeftTime = 0;
        public Enum_UnitBattle Delta_State;
    }
}
