/*
 * Keeps up to twenty finished-run records in the "SaveLogs" persistent entry. IniLogsData must run
 * first, since it creates or loads the list the other methods use. Each save builds a record from
 * the current hero, seeds, hero game level, deck and treasures, appends it and rewrites the whole
 * list.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace WELRINOR
{
    [Serializable]
    public class LogsData
    {
        /// <summary>
        /// 角色记录数据
        /// </summary>
        public List<LogRecordData> List_LogRecordData;

        public LogsData()
        {

        }

        /// <summary>
        /// Removes the record at the given index and rewrites the file, but only when a saved file
        /// already exists.
        /// </summary>
        private void DeleteLogsData(int id)
        {
            if (Tools.ExistPersistentData("SaveLogs"))
            {
                List_LogRecordData.RemoveAt(id);
                Tools.SavePersistentData("SaveLogs", List_LogRecordData);
            }
        }

        public void DeleteLogsData()
        {
            List_LogRecordData = new List<LogRecordData>();
            Tools.DestroyPersistentData("SaveLogs");
        }

        public void SaveLogsData(bool win, int score)
        {
            // At twenty or more records the oldest is dropped first, so a full list of 20 stays at
            // 20 after the append.
            if (List_LogRecordData.Count >= 20)
            {
                DeleteLogsData(0);
            }
            LogRecordData logs = new LogRecordData();
            logs.HeroId = Game.C_PlayerData.Hero.heroSaveData.m_HeroId;
            logs.IniSeed = Game.C_PlayerData.Hero.heroSaveData.m_IniSeed;
            logs.AutoSeed = Game.C_PlayerData.Hero.heroSaveData.m_AutoIniSeed;
            logs.Win = win;
            logs.Score = score;
            logs.time = DateTime.Now.ToString();
            logs.Type = Game.C_PlayerData.Play.playSaveData.HeroGameLevel[Game.C_PlayerData.Hero.heroSaveData.m_HeroId];
            logs.Dic_CardsDeskData = new Dictionary<int, int>();
            // Deck entries are folded into counts per card config id; for example, three desk
            // cards with config id 5 become the pair 5 → 3.
            foreach (KeyValuePair<int, CardData> i in Game.C_PlayerData.Desk.Dic_CardsDeskData)
            {
                if (logs.Dic_CardsDeskData.ContainsKey(i.Value.CardCfgId))
                {
                    logs.Dic_CardsDeskData[i.Value.CardCfgId] = logs.Dic_CardsDeskData[i.Value.CardCfgId] + 1;
                }
                else
                {
                    logs.Dic_CardsDeskData.Add(i.Value.CardCfgId, 1);
                }
            }
            logs.Dic_TreasureDeskData = Game.C_PlayerData.Trea.Dic_TreasureDeskData;
            List_LogRecordData.Add(logs);
            Tools.SavePersistentData("SaveLogs", List_LogRecordData);
        }

        public void IniLogsData()
        {
            List_LogRecordData = new List<LogRecordData>();
            if (Tools.ExistPersistentData("SaveLogs"))
            {//加载
                List_LogRecordData = JsonConvert.DeserializeObject<List<LogRecordData>>(Tools.LoadPersistentData("SaveLogs"));
            }
        }
    }
}
