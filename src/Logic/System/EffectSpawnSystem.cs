/*
 * Turns the effect requests queued on each unit into spawned objects. Every frame, each pending
 * EffectIniData is instantiated, and then the queue is cleared so that no request spawns twice.
 * Type 2 requests spawn a line effect stretched between the start and target points; any other
 * type spawns a hit effect at the start point. Each spawned object gets a 0.3 second
 * EntityLifeTimeData and a GameObjectEntity, so the lifetime countdown can find it and destroy it.
 */
using System;
using UnityEngine;
using Unity.Entities;

namespace WELRINOR
{
    /// <summary>
    /// 特效显示
    /// </summary>
    public class EffectSpawnSystem : ComponentSystem
    {
        protected override void OnUpdate()
        {
            if (Game.C_TempData == null)
            { return; }
            if (Game.C_TempData.Battle.Pause)
            { return; }

            foreach (var item in GetEntities<Components>())
            {
                if (item.EffectSpawnData.List_EffectSpawn.Count == 0)
                    continue;
                foreach (var temp in item.EffectSpawnData.List_EffectSpawn)
                {
                    ShowEntityEffect(temp, item);
                }
                // The list is cleared after the loop, not inside it, so it is not changed while it
                // is being enumerated.
                item.EffectSpawnData.List_EffectSpawn.Clear();
            }
        }

        private void ShowEntityEffect(EffectIniData EffectData, Components spawnData)
        {
            Transform temp_effect = null;
            // Id indexes the prefab array of the chosen kind, so it must be within the bounds of
            // m_Effect_Line or m_Effect_Hit.
            if (EffectData.Type == 2)
            {
                //生成方式一 - Line
                temp_effect = UnityEngine.Object.Instantiate(spawnData.EffectSpawnData.m_Effect_Line[EffectData.Id]);

                var lineRender = temp_effect.GetComponent<LineRenderer>();
                //射线点数量
                lineRender.positionCount = 2;
                // Both endpoints are raised by Vector3.up / 1.5, about 0.67 units, above the given
                // points.
                lineRender.SetPosition(0, EffectData.Start + Vector3.up / 1.5f);
                lineRender.SetPosition(1, EffectData.Target + Vector3.up / 1.5f);

                var life = temp_effect.gameObject.AddComponent<EntityLifeTimeData>();
                life.LifeTime = 0.3f;
            }
            else
            {
                //生成击中特效
                temp_effect = UnityEngine.Object.Instantiate(spawnData.EffectSpawnData.m_Effect_Hit[EffectData.Id]);
                temp_effect.position = EffectData.Start;

                var life = temp_effect.gameObject.AddComponent<EntityLifeTimeData>();
                life.LifeTime = 0.3f;
            }

            // Adding GameObjectEntity registers the object with the entity world, which lets
            // LifeTimeSystem pick up its EntityLifeTimeData.
            temp_effect.gameObject.AddComponent<GameObjectEntity>();
        }

        private struct Components
        {
            public EffectSpawnData EffectSpawnData;
        }
    }
}
