/*
 * Rebuilds each unit's target dictionary every frame from the colliders inside a box around it. It
 * is ordered to run before AttackSystem, so attacks see this frame's targets. A collider is kept
 * only if its unit is alive and belongs to a listed side and type. When required ids are given, it
 * must match one of them, and when Repeat is off, it must not be in Id_Not.
 */
using System;
using UnityEngine;
using Unity.Entities;
using UnityEngine.SceneManagement;

namespace WELRINOR
{
    /// <summary>
    /// 特定范围内   输入相应目标范围时   进行计算
    /// </summary>
    [UpdateBefore(typeof(AttackSystem))]
    public class TargetSystem : ComponentSystem
    {
        protected override void OnUpdate()
        {
            if (Game.C_TempData == null)
            { return; }
            if (Game.C_TempData.Battle.Pause)
            { return; }

            foreach (var item in GetEntities<Components>())
            {
                item.EntityTarget.Target_Dic.Clear();
                RayColliderAreaAdd(item);
            }
        }

        //预设判定范围内 全部碰撞体
        private void RayColliderAreaAdd(Components item)
        {
            // RangeX and RangeZ are half extents of an axis-aligned box. For example, RangeX 3
            // covers 6 units along x, and the box spans 2 units in height.
            Collider[] colliders = Physics.OverlapBox(item.transform.position, new Vector3(item.EntityTarget.RangeX, 1, item.EntityTarget.RangeZ));

            foreach (var cube in colliders)
            {
                var TempUnit = cube.GetComponent<EntityBaseData>();
                if (TempUnit.State == Enum_UnitBattle.Dead)
                { continue; }
                if (!item.EntityTarget.Carp_List.Contains(TempUnit.Carp))
                { continue; }
                if (!item.EntityTarget.Type_List.Contains((int)TempUnit.Type))
                { continue; }
                // An empty Id_Need list means there is no id restriction.
                if (item.EntityTarget.Id_Need.Count > 0)
                {
                    if (!item.EntityTarget.Id_Need.Contains(TempUnit.UnitId))
                    { continue; }
                }
                if (!item.EntityTarget.Repeat)
                {
                    if (item.EntityTarget.Id_Not.Contains(TempUnit.UnitId))
                    { continue; }
                }
                // Each UnitId must appear only once among the hits, since Dictionary.Add throws on
                // a repeated key. The stored position is the collider's local position.
                item.EntityTarget.Target_Dic.Add(TempUnit.UnitId, new BattleTargetData(TempUnit.UnitId, TempUnit.Carp, cube.transform.localPosition));
            }
        }

        private struct Components
        {
            public EntityTargetData EntityTarget;
            public EntityBaseData EntityBase;
            public Transform transform;
        }
    }
}
