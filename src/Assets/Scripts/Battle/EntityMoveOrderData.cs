/*
 * Unity component whose queue hands out move target positions first in, first out, and starts
 * empty for each component.
 */
using UnityEngine;
using System.Collections.Generic;

namespace WELRINOR
{
    [DisallowMultipleComponent]
    public class EntityMoveOrderData : MonoBehaviour
    {
        public Queue<Vector3> MoveTarget = new Queue<Vector3>();
    }
}
