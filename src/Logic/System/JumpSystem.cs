/*
 * Moves jumping objects up by their current vertical speed each frame and lowers that speed by 5
 * units per second, so they rise, slow down and then fall.
 */
using UnityEngine;
using Unity.Entities;

namespace WELRINOR
{
    /// <summary>
    /// 跳一跳
    /// </summary>
    public class JumpSystem : ComponentSystem
    {
        protected override void OnUpdate()
        {
            if (Game.C_TempData == null)
            { return; }
            if (Game.C_TempData.Battle.Pause)
            { return; }
            foreach (var item in GetEntities<Components>())
            {
                float deltaTime = Time.deltaTime;
                item.transform.Translate(0, item.EntityJump.Speed * deltaTime, 0);
                // No floor is applied here. For example, a speed of 2 reaches zero after 0.4
                // seconds and the object then keeps falling.
                item.EntityJump.Speed -= 5 * deltaTime;
            }
        }

        private struct Components
        {
            public EntityJumpData EntityJump;
            public Transform transform;
        }
    }
}
