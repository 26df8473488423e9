/*
 * Runs the attack cooldown for units in the Attack state and uses it to drive the attack
 * animation. The cooldown value grows by RecoverVal per second until it reaches CoolDownMax, and
 * from then on OwnEnergy is set. When FireEnergy is raised, the value restarts from zero and both
 * flags clear. Leaving Attack resets the value to zero, so every new engagement starts a full
 * cycle.
 */
using UnityEngine;
using Unity.Entities;

namespace WELRINOR
{
    /// <summary>
    /// 攻击冷却
    /// </summary>
    public class CoolDown : ComponentSystem
    {
        protected override void OnUpdate()
        {
            float dt = Time.deltaTime;

            if (Game.C_TempData == null)
            { return; }
            if (Game.C_TempData.Battle.Pause)
            { return; }
            foreach (var item in GetEntities<Components>())
            {
                if (item.EntityBase.State != Enum_UnitBattle.Attack)
                {
                    item.EntityCoolDown.CoolDownVal = 0;
                    continue;
                }

                if (item.EntityCoolDown.CoolDownVal < item.EntityCoolDown.CoolDownMax)
                {
                    // The attack animation plays during the last 20% of the cycle. For example,
                    // with CoolDownMax 2 it plays once the value reaches 1.6.
                    if (item.EntityCoolDown.CoolDownVal >= item.EntityCoolDown.CoolDownMax * 0.8f)
                    {
                        item.EntityBase.AnimState = Enum_UnitAnim.Attack;
                    }
                    else
                    {
                        item.EntityBase.AnimState = Enum_UnitAnim.Idle;
                    }

                    item.EntityCoolDown.CoolDownVal += item.EntityCoolDown.RecoverVal * dt;
                    item.EntityAttack.OwnEnergy = false;
                }
                else
                    item.EntityAttack.OwnEnergy = true;

                // Firing overrides the charge step above within the same frame.
                if (item.EntityAttack.FireEnergy)
                {
                    item.EntityCoolDown.CoolDownVal = 0;
                    item.EntityAttack.OwnEnergy = false;
                    item.EntityAttack.FireEnergy = false;
                }
            }
        }

        private struct Components
        {
            public EntityAttackData EntityAttack;
            public EntityCoolDownData EntityCoolDown;
            public EntityBaseData EntityBase;
        }
    }
}
