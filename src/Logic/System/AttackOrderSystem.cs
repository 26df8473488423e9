/*
 * Advances units through their queued attack targets. When a unit comes within 0.3 of its next
 * target in local position, or drops below y -0.1, that target is dequeued and the unit switches
 * to Attack, at most one target per frame.
 */
using Unity.Entities;
using UnityEngine;
namespace WELRINOR
{
    /// <summary>
    /// 攻击命令系统
    /// </summary>
    public class AttackOrderSystem : ComponentSystem
    {
        struct Components
        {
            public EntityBaseData EntityBase;
            public EntityAttackOrderData entityAttackOrder;
            public Transform transform;
        }
        protected override void OnUpdate()
        {
            if (Game.C_TempData == null || Game.C_TempData.Battle.Pause) return;
            foreach (var _Component in GetEntities<Components>())
            {
                if (_Component.entityAttackOrder.AttackTarget.Count == 0) continue;
                if ((_Component.transform.localPosition - _Component.entityAttackOrder.AttackTarget.Peek()).magnitude < 0.3f
                    || _Component.transform.localPosition.y < -0.1f)
                {
                    _Component.entityAttackOrder.AttackTarget.Dequeue();
                    _Component.EntityBase.State = Enum_UnitBattle.Attack;
                }
            }
        }
    }
}
