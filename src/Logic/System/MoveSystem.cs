/*
 * Moves units in two ways each frame. Knocked-up units arc up and down while drifting back along
 * z. Units in the Move state walk forward along their local z axis unless a short raycast hits
 * something ahead. Flying units are lifted by FlySpeed, which drops by 10 units per second, and
 * are snapped back to y = 0 once they dip below it. Before walking, the animation is set to Idle
 * and changed to Move only if the step is taken, so a blocked unit stands idle. Nothing moves
 * while battle data is missing or the battle is paused.
 */
using System;
using UnityEngine;
using Unity.Entities;

namespace WELRINOR
{
    /// <summary>
    /// 自动移动  和空中位移
    /// </summary>
    public class MoveSystem : ComponentSystem
    {
        protected override void OnUpdate()
        {
            float deltaTime = Time.deltaTime;

            if (Game.C_TempData == null)
            { return; }
            if (Game.C_TempData.Battle.Pause)
            { return; }
            foreach (var item in GetEntities<Components>())
            {
                if (item.entityBase.State == Enum_UnitBattle.Fly)
                {
                    // A dip below zero is corrected on the next frame by setting y to 0, and the
                    // upward step is skipped in that frame.
                    if (item.transform.localPosition.y < 0)
                    {
                        item.transform.localPosition = new Vector3(item.transform.localPosition.x, 0, item.transform.localPosition.z);
                    }
                    else
                    {
                        item.transform.Translate(0, item.entityMove.FlySpeed * deltaTime, 0);
                        item.entityMove.FlySpeed -= 10 * deltaTime;
                    }
                    // Side 1 drifts while its x is above 6, and every other side drifts while x is
                    // below 20. The drift runs backward along local z at 3 units per second.
                    if (item.entityBase.Carp == 1)
                    {
                        if (item.transform.localPosition.x > 6f)
                            item.transform.Translate(0, 0, -3f * deltaTime);
                    }
                    else if (item.transform.localPosition.x < 20f)
                    {
                        item.transform.Translate(0, 0, -3f * deltaTime);
                    }
                }
                if (item.entityBase.State != Enum_UnitBattle.Move)
                { continue; }
                item.entityBase.AnimState = Enum_UnitAnim.Idle;

                // Larger units probe with more rays: sizes 1 and 2 cast one ray, size 3 casts
                // three and size 4 casts five. Any other size is never blocked.
                switch (item.entityBase.Size)
                {
                    case 1:
                        if (RayCollider(item))
                            continue;
                        break;

                    case 2:
                        if (RayCollider(item))
                            continue;
                        break;
                    case 3:
                        if (RayCollider(item, 1))
                            continue;
                        break;
                    case 4:
                        if (RayCollider(item, 2))
                            continue;
                        break;
                }

                item.transform.Translate(0, 0, item.entityMove.Speed * deltaTime);
                item.entityBase.AnimState = Enum_UnitAnim.Move;
            }
        }

        /// <summary>
        /// Casts 2 * Range + 1 rays forward, each 0.25 units long, starting 0.5 units above the
        /// unit and spaced 0.5 units apart along world z. For example, Range 1 offsets them by
        /// -0.5, 0 and +0.5.
        /// </summary>
        private bool RayCollider(Components item, int Range = 0)
        {
            float maxDistance = 0.25f;

            Vector3 direction = item.transform.TransformDirection(Vector3.forward);

            for (int i = -Range; i <= Range; i++)
            {
                // The offset is added in world space and does not rotate with the unit; any
                // collider on the default raycast layers counts as a block.
                if (Physics.Raycast(item.transform.position + new Vector3(0, 0.5f, i * 0.5f), direction, maxDistance))
                {
                    return true;
                }
            }
            return false;
        }

        private struct Components
        {
            public EntityBaseData entityBase;
            public EntityMoveData entityMove;
            public Transform transform;
        }
    }
}
