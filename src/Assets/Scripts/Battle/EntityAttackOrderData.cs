/*
 * First-in, first-out queue of attack target positions, one per GameObject.
 */
using System.Collections.Generic;
using UnityEngine;

namespace WELRINOR
{
    [DisallowMultipleComponent]
    public class EntityAttackOrderData : MonoBehaviour
    {
        public Queue<Vector3> AttackTarget = new Queue<Vector3>();


    }
}
