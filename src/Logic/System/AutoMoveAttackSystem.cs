/*
 * Switches each unit between attacking and moving or idling once per frame, based on whether its
 * target dictionary has any entries. Nothing happens while battle data is missing or the battle is
 * paused. A unit with targets and AutoAttack enabled is put into Attack, and a Move animation is
 * reset to Idle. A unit that has lost all targets leaves Attack: it goes to Move if it carries
 * movement data, or to Normal with an Idle animation if it does not.
 */
using UnityEngine;
using Unity.Entities;

namespace WELRINOR
{
    /// <summary>
    /// 自动移动/攻击
    /// </summary>
    public class AutoMoveAttackSystem : ComponentSystem
    {
        protected override void OnUpdate()
        {
            if (Game.C_TempData == null)
            { return; }
            if (Game.C_TempData.Battle.Pause)
            { return; }

            foreach (var item in GetEntities<Components>())
            {
                // Flying, frozen and dead units keep their state; their buff timers or their
                // removal decide what comes next.
                if (item.EntityBase.State == Enum_UnitBattle.Fly || item.EntityBase.State == Enum_UnitBattle.Frozen || item.EntityBase.State == Enum_UnitBattle.Dead)
                { continue; }
                if (item.EntityTarget.Target_Dic.Count == 0)
                {
                    // With NoTargetAttack set, an empty target list leaves the state untouched.
                    if (item.EntityTarget.NoTargetAttack)
                    {
                        continue;
                    }
                    var move = item.Transform.GetComponent<EntityMoveData>();
                    if (move)
                    {
                        // Only an Attack state is changed here; a unit that is already moving or
                        // idle stays as it is.
                        if (item.EntityBase.State == Enum_UnitBattle.Attack)
                        {
                            item.EntityBase.State = Enum_UnitBattle.Move;
                        }
                    }
                    else
                    {
                        if (item.EntityBase.State == Enum_UnitBattle.Attack)
                        {
                            item.EntityBase.State = Enum_UnitBattle.Normal;
                            item.EntityBase.AnimState = Enum_UnitAnim.Idle;
                        }
                    }
                }
                else
                {
                    // Without AutoAttack, the unit keeps its current state even when targets are
                    // in range.
                    if (item.EntityTarget.AutoAttack == false)
                    { continue; }
                    item.EntityBase.State = Enum_UnitBattle.Attack;
                    if (item.EntityBase.AnimState == Enum_UnitAnim.Move)
                    {
                        item.EntityBase.AnimState = Enum_UnitAnim.Idle;
                    }
                }
            }
        }

        /// <summary>
        /// Only objects that carry all three of these components are visited.
        /// </summary>
        private struct Components
        {
            public EntityTargetData EntityTarget;
            public EntityBaseData EntityBase;
            public Transform Transform;
        }
    }

}
