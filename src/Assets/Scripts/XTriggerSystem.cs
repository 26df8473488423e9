/*
 * Runs once per frame and matches queued events against every entity that has base, trigger and
 * ammo data. Nothing runs while battle temp data is missing or the battle is paused. Each manager
 * entity holds Dic_EvenTrigger, a table of event lists keyed by trigger type. An entity with the
 * same TriggerType sees each listed event, which must pass a use cap, several include and exclude
 * lists and an optional special condition in ConFunction. A passing event raises the trigger
 * count, sets the unit to Attack, adds stored charges, updates the relic icon, may show dialogue
 * and may queue card data. The manager's table is then cleared, so each queued event is handled in
 * exactly one frame.
 */
using System.Collections.Generic;
using Unity.Entities;
using UnityEngine;

namespace WELRINOR
{
    public class XTriggerSystem : ComponentSystem
    {
        private struct EntityComponents
        {
            public EntityBaseData BaseData;
            public EntityTriggerData EntityTrigger;
            public EntityAmmoData EntityAmmo;
        }

        private struct ManagerComponents
        {
             public EvenTriggerData ManagerTrigger;
        }
        protected override void OnUpdate()
        {
            if (Game.C_TempData == null)
                return;
            if (Game.C_TempData.Battle.Pause) { return; }//暂停
            // The entity scan runs once per manager entity, and each manager's table is emptied
            // only after every entity has seen it.
            foreach (var Manager in GetEntities<ManagerComponents>())
            {
                foreach (var go in GetEntities<EntityComponents>())
                {
                    if (Manager.ManagerTrigger.Dic_EvenTrigger.ContainsKey(go.EntityTrigger.TriggerType))
                    {
                        List<EvenData> list_Event = Manager.ManagerTrigger.Dic_EvenTrigger[go.EntityTrigger.TriggerType];
                        for (int i = 0; i < list_Event.Count; i++)
                        {
                            // A TriggerNumMax of -1 means no cap. Otherwise, when max is 2 and
                            // TriggerNum is already 2, every further event is skipped. The check
                            // sits inside the event loop, so several events in one frame can each
                            // fire until the cap is reached.
                            if (go.EntityTrigger.TriggerNumMax != -1)
                            {
                                if (go.EntityTrigger.TriggerNum >= go.EntityTrigger.TriggerNumMax) continue;//检查次数
                            }

                            // For each filter list below, an empty list places no limit, and a
                            // non-empty list requires the event's value to be in it.
                            if (go.EntityTrigger.Carp_List.Count > 0)
                            {
                                if (!go.EntityTrigger.Carp_List.Contains(list_Event[i]._Carp))
                                {
                                    continue;
                                }
                            }

                            if (go.EntityTrigger.Type_List.Count > 0)
                            {
                                if (!go.EntityTrigger.Type_List.Contains((int)list_Event[i]._UnitType))
                                {
                                    continue;
                                }
                            }

                            if (go.EntityTrigger.Class_List.Count > 0)
                            {
                                if (!go.EntityTrigger.Class_List.Contains(list_Event[i]._UnitClass))
                                {
                                    continue;
                                }
                            }

                            if (go.EntityTrigger.Id_Need.Count > 0)
                            {
                                if (!go.EntityTrigger.Id_Need.Contains(list_Event[i]._UnitId))
                                {
                                    continue;
                                }
                            }

                            // Id_Not works the other way: a non-empty list rejects any event whose
                            // unit id appears in it.
                            if (go.EntityTrigger.Id_Not.Count > 0)
                            {
                                if (go.EntityTrigger.Id_Not.Contains(list_Event[i]._UnitId))
                                {
                                    continue;
                                }
                            }

                            if (go.EntityTrigger.CfgId_List.Count>0)
                            {
                                if (!go.EntityTrigger.CfgId_List.Contains(list_Event[i]._CfgId))
                                {
                                    continue;
                                }
                            }

                            // A TriggerCont of zero or less skips the special condition, and a
                            // positive value picks a case in ConFunction.
                            if (go.EntityTrigger.TriggerCont > 0)
                            {
                                if (!ConFunction(go.BaseData.Carp, go.EntityTrigger.TriggerCont))
                                {
                                    continue;
                                }
                            }
                            // These effects run once per passing event, so two matching events in
                            // the same frame fire the trigger twice.
                            go.EntityTrigger.TriggerNum++;
                            go.BaseData.State = Enum_UnitBattle.Attack;//执行技能
                            go.EntityAmmo.Num = go.EntityAmmo.Num + go.EntityAmmo.NumRe;//储能技能增加储能层数
                            TreaIconShow(go);
                            // Dialogue lines are picked by side: Carp 1 takes the last line, and
                            // any other value takes the first.
                            if (go.EntityTrigger.TriggerDialogue.Count != 0)
                            {
                                if (go.BaseData.Carp == 1)
                                {
                                    Game.C_MsgEvent.SendMessage(Enum_EvenKey.Dialogue, new KeyValuesUpdate("ShowDialogue", go.EntityTrigger.TriggerDialogue[go.EntityTrigger.TriggerDialogue.Count - 1]));
                                }
                                else
                                {
                                    Game.C_MsgEvent.SendMessage(Enum_EvenKey.Dialogue, new KeyValuesUpdate("ShowDialogue", go.EntityTrigger.TriggerDialogue[0]));
                                }
                            }

                            if (list_Event[i]._CardIniData != null)//执行的是叠加卡牌技能
                            {
                                go.EntityAmmo._CardIniData.Add(list_Event[i]._CardIniData);
                            }
                        }
                    }
                }
                // The table is cleared even when no entity matched, so events left unmatched this
                // frame are dropped.
                Manager.ManagerTrigger.Dic_EvenTrigger.Clear();
            }
        }

        /// <summary>
        /// Does nothing unless TriggerTreaIcon is above zero. In number mode the message key is
        /// Carp times the icon id, and the value is the charge count or "0" once the count equals
        /// NumNeed. For example, with Carp 1, icon 7 and NumNeed 5, Num 3 sends key "7" with value
        /// "3", and Num 5 sends "7" with "0". Otherwise the method sends a "Create" message with
        /// the icon id, 4 and Carp.
        /// </summary>
        void TreaIconShow(EntityComponents go)//显示计数遗物图标
        {
            if (go.EntityTrigger.TriggerTreaIcon > 0)
            {
                if (go.EntityTrigger.TriggerTreaShow)//数字显示
                {
                    if (go.EntityAmmo.Num == go.EntityAmmo.NumNeed)
                    {
                        Game.C_MsgEvent.SendMessage(Enum_EvenKey.TreaShow, new KeyValuesUpdate((go.BaseData.Carp * go.EntityTrigger.TriggerTreaIcon).ToString(),"0"));
                    }
                    else
                    {
                        Game.C_MsgEvent.SendMessage(Enum_EvenKey.TreaShow, new KeyValuesUpdate((go.BaseData.Carp * go.EntityTrigger.TriggerTreaIcon).ToString(), go.EntityAmmo.Num.ToString()));
                    }

                }
                else
                {
                    int[] treaIcon = { go.EntityTrigger.TriggerTreaIcon, 4, go.BaseData.Carp };
                    Game.C_MsgEvent.SendMessage(Enum_EvenKey.TreaShow, new KeyValuesUpdate("Create", treaIcon));
                }
                
            }
        }

        /// <summary>
        /// Starts from true, and the chosen case can only turn it false; any unlisted id passes.
        /// Carp is clamped to at least 0 before it is used as an index into List_Player, so a
        /// negative side reads player 0.
        /// </summary>
        bool ConFunction(int Carp, int Id)//特殊触发条件
        {
            bool IsCon = true;
            int Carp_Temp = Mathf.Max(Carp, 0);
            switch (Id)
            {
                // Fails while the hero has any shield, and passes when the hero has no under-fire
                // data.
                case 1:
                    if (Game.C_TempData.Battle.List_Player[Carp_Temp].M_HeroUnderFireData != null)
                    {
                        if (Game.C_TempData.Battle.List_Player[Carp_Temp].M_HeroUnderFireData.Shield > 0)
                        {
                            IsCon = false;
                        }
                    }
                    break;
                case 2:
                    if (Game.C_TempData.Battle.List_Player[Carp_Temp].M_HeroUnderFireData != null)
                    {
                        if (Game.C_TempData.Battle.List_Player[Carp_Temp].M_HeroUnderFireData.Hp > 1000)
                        {
                            IsCon = false;
                        }
                    }
                    break;
                // Fails when the player's mana maximum is below 10.
                case 3:
                    if (Game.C_TempData.Battle.List_Player[Carp_Temp].M_ManaMax < 10)
                    {
                        IsCon = false;
                    }
                    break;
                // Fails above half health: with HpMax 100, Hp 50 passes and Hp 51 fails.
                case 4:
                    if (Game.C_TempData.Battle.List_Player[Carp_Temp].M_HeroUnderFireData != null)
                    {
                        if (Game.C_TempData.Battle.List_Player[Carp_Temp].M_HeroUnderFireData.Hp>0.5f* Game.C_TempData.Battle.List_Player[Carp_Temp].M_HeroUnderFireData.HpMax)
                        {
                            IsCon = false;
                        }
                    }
                    break;
                // Reads the saved hero data rather than the battle player, and passes only when
                // m_GameHeroLevel is 0.
                case 5:
                    if (Game.C_PlayerData.Hero.heroSaveData.m_GameHeroLevel !=0)
                    {
                        IsCon = false;
                    }
                    break;
                default:
                    break;
            }
                return IsCon;
        }
    }

}
