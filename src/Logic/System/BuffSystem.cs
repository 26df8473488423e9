/*
 * Counts down three timed buff effects on each living unit every frame: a speed change, a freeze
 * and a knock-up. It undoes each effect when its timer runs out. A timer only ticks while its flag
 * is set, and the flag is cleared when the effect is undone, so each revert runs once. Frozen and
 * flying units get back the state read from Delta_State. Nothing runs while battle data is missing
 * or the battle is paused.
 */
using UnityEngine;
using Unity.Entities;

namespace WELRINOR
{
    /// <summary>
    /// Buff系统
    /// </summary>
    public class BuffSystem : ComponentSystem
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
                if(item.BaseData.State == Enum_UnitBattle.Dead)
                { continue; }

                //移动
                if (item.BuffMove.IsMove == true)
                {
                    // The revert happens on the first frame that finds the time at zero or below.
                    // For example, with 0.05 left and a 0.1 frame, the time drops to -0.05 and the
                    // revert comes one frame later.
                    if (item.BuffMove.MoveLeftTime > 0)
                        item.BuffMove.MoveLeftTime -= deltaTime;
                    else
                    {
                        // Removes Delta_Speed from the current speed; for example, a speed of 3
                        // with Delta_Speed 1 drops to 2.
                        item.EntityMove.Speed -= item.BuffMove.Delta_Speed;
                        item.BuffMove.IsMove = false;
                    }
                }

                //冻结
                if (item.BuffMove.IsFrozen == true)
                {
                    if (item.BuffMove.FrozenLeftTime > 0)
                    {
                        item.BuffMove.FrozenLeftTime -= deltaTime;
                    }
                    else
                    {
                        // Restores the saved state and then sets the skinned mesh's _MainColor
                        // back to white.
                        item.BaseData.State = item.BuffMove.Delta_State;
                        item.BuffMove.IsFrozen = false;
                        var play = item.transform.GetComponent<AnimatorPlay>();
                        if (play != null && play.SkinnedMesh != null)
                        {
                            play.SkinnedMesh.material.SetColor("_MainColor", Color.white);
                        }
                    }
                }

                //击飞
                if (item.BuffMove.IsFly == true)
                {
                    if (item.BuffMove.FlyLeftTime > 0)
                    {
                        item.BuffMove.FlyLeftTime -= deltaTime;
                    }
                    else
                    {
                        item.BaseData.State = item.BuffMove.Delta_State;
                        item.BuffMove.IsFly = false;
                        // Puts the unit back at y = 0 when the knock-up ends, keeping its x and z.
                        item.transform.localPosition = new Vector3(item.transform.localPosition.x, 0, item.transform.localPosition.z);
                    }
                }
            }
        }

        private struct Components
        {
            public EntityBaseData BaseData;
            public BuffMoveData BuffMove;
            public EntityMoveData EntityMove;
            public Transform transform;
        }
    }
}
