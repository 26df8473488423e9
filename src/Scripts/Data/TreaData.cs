/*
 * Keeps treasure holdings, as treasure id to count, in the "SaveTrea" persistent entry.
 * IniTreaDeskData creates the dictionary and loads the save, or without one seeds it from the
 * current hero's starting treasures and saves it.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;
using System.Collections.Generic;

namespace WELRINOR
{
    [Serializable]
    public class TreaData
    {
        /// <summary>
        /// 宝物数据
        /// </summary>
        public Dictionary<int, int> Dic_TreasureDeskData;

        public TreaData()
        {

        }

        public void DeleteTreaData()
        {
            if (Tools.ExistPersistentData("SaveTrea"))
            {
                Tools.DestroyPersistentData("SaveTrea");
            }
        }

        public void SaveTreaDeskData()
        {
            Tools.SavePersistentData("SaveTrea", Dic_TreasureDeskData);
        }

        public void IniTreaDeskData()
        {
            Dic_TreasureDeskData = new Dictionary<int, int>();
            if (Tools.ExistPersistentData("SaveTrea"))
            {//加载
                Dic_TreasureDeskData = JsonConvert.DeserializeObject<Dictionary<int, int>>(Tools.LoadPersistentData("SaveTrea"));
            }
            else
            {//新建

                // Reads the hero from C_PlayerData, so hero data must be set first. Each starting
                // id gets count 1, and a repeated id would make Dictionary.Add throw.
                int[] IniTrea = Game.C_CfgData.DataCfg_Hero[Game.C_PlayerData.Hero.heroSaveData.m_HeroId].IniTreasure;

                for (int i = 0; i < IniTrea.Length; i++)
                {
                    Dic_TreasureDeskData.Add(IniTrea[i], 1);
                }
                SaveTreaDeskData();
            }
        }
    }


}
