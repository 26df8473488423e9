/*
 * Ends a move order when a moving unit arrives. It checks the head of the MoveTarget queue, and
 * once the unit is within 0.1 units of it, removes that point and sets the unit back to Normal
 * with an Idle animation. It does not steer the unit.
 */
using UnityEngine;
using Unity.Entities;

namespace WELRINOR
{
    /// <summary>
    /// 移动脚本
    /// </summary>
    public class MoveOrderSystem : ComponentSystem
    {
        protected override void OnUpdate()
        {
            if (Game.C_TempData == null)
            { return; }
            if (Game.C_TempData.Battle.Pause)
            { return; }
            foreach (var item in GetEntities<Components>())
            {
                if (item.entityBase.State != Enum_UnitBattle.Move)
                { continue; }
                if (item.entityMoveOrder.MoveTarget.Count == 0)
                { continue; }

                // The distance is measured in local coordinates, so MoveTarget entries must be in
                // the same space as localPosition.
                if ((item.transform.localPosition - item.entityMoveOrder.MoveTarget.Peek()).magnitude < 0.1f)
                {
                    // Only the reached point is dequeued. Later points stay queued, but the unit
                    // stops, and this system skips it until its state is Move again.
                    item.entityMoveOrder.MoveTarget.Dequeue();
                    if (item.entityBase.State == Enum_UnitBattle.Move)
                    {
                        item.entityBase.AnimState = Enum_UnitAnim.Idle;
                        item.entityBase.State = Enum_UnitBattle.Normal;
                    }
                }
            }
        }

        private struct Components
        {
            public EntityBaseData entityBase;
            public EntityMoveOrderData entityMoveOrder;
            public Transform transform;
        }
    }
}
