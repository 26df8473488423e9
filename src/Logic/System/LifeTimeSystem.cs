/*
 * Counts down EntityLifeTimeData on every object that has it and destroys the object once the time
 * reaches zero or below. Objects that are also battle units are first marked Dead. Any AddAttHero
 * values they hold are then taken off their side's battle attributes, and a CardUpAtt message is
 * sent. Objects are gathered into a list and destroyed after the loop. Nothing ticks while battle
 * data is missing or the battle is paused.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Unity.Entities;

namespace WELRINOR
{
    /// <summary>
    /// 时间倒计时
    /// </summary>
    public class LifeTimeSystem : ComponentSystem
    {
        /// <summary>
        /// Filled for each update with every object that has an EntityLifeTimeData; Length and both
        /// arrays share one index per object.
        /// </summary>
        [Inject] private Entities entities;

        protected override void OnUpdate()
        {
            float deltaTime = Time.deltaTime;

            if (Game.C_TempData == null)
            { return; }
            if (Game.C_TempData.Battle.Pause)
            { return; }

            List<GameObject> list = new List<GameObject>();

            for (int i = 0; i < entities.Length; i++)
            {
                entities.EntityLifeTime[i].LifeTime -= deltaTime;
                if (entities.EntityLifeTime[i].LifeTime <= 0)
                {
                    // Plain effects without EntityBaseData skip the unit bookkeeping and go
                    // straight to destruction.
                    if(entities.gameObjects[i].GetComponent<EntityBaseData>()!=null)
                    {
                        // A unit that is already dead is not added to the list, so this system
                        // does not destroy it.
                        if (entities.gameObjects[i].GetComponent<EntityBaseData>().State == Enum_UnitBattle.Dead)
                        {
                            continue;
                        }
                        entities.gameObjects[i].GetComponent<EntityBaseData>().State = Enum_UnitBattle.Dead;
                        if (entities.gameObjects[i].GetComponent<EntityBaseData>().AddAttHero != null)
                        {
                            // Carp picks the player entry, and negative values are clamped to 0.
                            // For example, Carp -1 uses player 0, while Carp 1 uses player 1.
                            int index = Mathf.Max(entities.gameObjects[i].GetComponent<EntityBaseData>().Carp, 0);
                            foreach (var temp in entities.gameObjects[i].GetComponent<EntityBaseData>().AddAttHero)
                            {
                                // Subtracts each AddAttHero value from the matching attribute key
                                // of that player.
                                Game.C_TempData.Battle.List_Player[index].M_Dic_AttBatle[temp.Key] -= temp.Value;
                            }
                            Game.C_MsgEvent.SendMessage(Enum_EvenKey.UICard, new KeyValuesUpdate("CardUpAtt", 0));
                        }
                    }
                    list.Add(entities.gameObjects[i]);
                }
            }

            foreach (var item in list)
            {
                UnityEngine.Object.Destroy(item);
            }
        }
        private struct Entities
        {
            public readonly int Length;
            public GameObjectArray gameObjects;
            public ComponentArray<EntityLifeTimeData> EntityLifeTime;
        }
    }
}
