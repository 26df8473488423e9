/*
 * Handles death from damage. Every frame it scans units with hit data, and each unit whose Hp is
 * zero or below and that is not yet Dead is marked Dead and gets the death bookkeeping once. A
 * regular unit is recorded in its side's dead list, and its AddAttHero values are taken off its
 * side's attributes. A non-zero TreaId sends a TreaClose message, and children flagged DeadUp are
 * detached so they outlive the unit. The gathered objects are destroyed after a 0.1 second delay.
 * Nothing runs without battle data or while the battle is paused.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Unity.Entities;

namespace WELRINOR
{
    /// <summary>
    /// 检测受击反馈
    /// </summary>
    public class UnderFireSystem : ComponentSystem
    {
        /// <summary>
        /// Filled for each update with every object that has both hit data and EntityBaseData,
        /// indexed together up to Length.
        /// </summary>
        [Inject] private Entities entities;
        protected override void OnUpdate()
        {
            if (Game.C_TempData == null)
            { return; }
            if (Game.C_TempData.Battle.Pause)
            { return; }

            List<GameObject> list = new List<GameObject>();

            for (int i = 0; i < entities.Length; i++)
            {
                if (entities.EntityUnderFire[i].Hp <= 0)
                {
                    // The Dead check keeps the bookkeeping to one run, since the object remains in
                    // the arrays during the 0.1 second destroy delay.
                    if (entities.baseData[i].State == Enum_UnitBattle.Dead)
                    {
                        continue;
                    }
                    entities.baseData[i].State = Enum_UnitBattle.Dead;
                    // Only Unit types go into a dead list: Carp 1 goes into player 1's list, and
                    // every other Carp goes into player 0's.
                    if (entities.baseData[i].Type == Enum_UnitType.Unit)
                    {
                        if (entities.baseData[i].Carp == 1)
                        {
                            Game.C_TempData.Battle.List_Player[1].M_List_Unit_Dead.Add(entities.baseData[i].CfgId);
                        }
                        else
                        {
                            Game.C_TempData.Battle.List_Player[0].M_List_Unit_Dead.Add(entities.baseData[i].CfgId);
                        }
                    }
                    if (entities.baseData[i].AddAttHero != null)
                    {
                        // Negative Carp values clamp to index 0 here; for example, Carp -1 uses
                        // player 0.
                        int index = Mathf.Max(entities.baseData[i].Carp, 0);
                        foreach (var temp in entities.baseData[i].AddAttHero)
                        {
                            Game.C_TempData.Battle.List_Player[index].M_Dic_AttBatle[temp.Key] -= temp.Value;
                        }
                        Game.C_MsgEvent.SendMessage(Enum_EvenKey.UICard, new KeyValuesUpdate("CardUpAtt", 0));
                    }
                    // Only a positive TreaId sends the close message, which carries that id.
                    if(entities.baseData[i].TreaId>0)
                    {
                        Game.C_MsgEvent.SendMessage(Enum_EvenKey.TreaShow, new KeyValuesUpdate("TreaClose", entities.baseData[i].TreaId));
                    }
                    //死时固定子对象
                    for (int j = entities.baseData[i].transform.childCount - 1; j >= 0; j--)
                    {
                        // Children are visited from last to first, because reparenting one removes
                        // it from this transform and would shift later indices in a forward loop.
                        GameObject TempSub = entities.baseData[i].transform.GetChild(j).gameObject;
                        if (TempSub.GetComponent<EntityBaseData>() != null)
                        {
                            if(TempSub.GetComponent<EntityBaseData>().DeadUp)
                            {
                                // Moving a DeadUp child to the dying unit's parent keeps it in the
                                // scene after the unit is destroyed.
                                TempSub.transform.SetParent(entities.baseData[i].transform.parent);
                            }
                        }
                    }
                    list.Add(entities.gameObjects[i]);
                }
            }

            foreach (var item in list)
            {
                UnityEngine.Object.Destroy(item, 0.1f);
            }
        }
        private struct Entities
        {
            public readonly int Length;
            public GameObjectArray gameObjects;
            public ComponentArray<EntityUnderFireData> EntityUnderFire;
            public ComponentArray<Transform> transform;
            public ComponentArray<EntityBaseData> baseData;
        }
    }
}
