/*
 * Keeps the player's settings and long-term progress in one struct, read from the SaveSet
 * persistent data at construction, or reset to defaults and saved when none exists. Each setting
 * property's setter stores the value and rewrites the whole save at once; the progress properties
 * only read from the nested PlaySaveData. Volumes are whole numbers that GameStart divides by 100.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace WELRINOR
{
    [Serializable]
    public struct SetSaveData
    {
        public int MusicVolume;
        public int SoundVolume;
        public int HpBarSet;
        public int BossBless;
        public Enum_Language Language;
        /// <summary>
        /// 新存档的初始进度
        /// </summary>
        public PlaySaveData Play;
    }

    /// <summary>
    /// 游戏设置 (单独存档, 改动即保存)
    /// </summary>
    public class SetData
    {
        /// <summary>
        /// A struct field, so the properties change it in place through this field; assigning
        /// through a copy would change nothing.
        /// </summary>
        private SetSaveData setSaveData;

        public SetData()
        {
            if (Tools.ExistPersistentData("SaveSet"))
            {
                // A file that exists but is not valid JSON makes JsonConvert throw here instead of
                // falling back to defaults.
                setSaveData = JsonConvert.DeserializeObject<SetSaveData>(Tools.LoadPersistentData("SaveSet"));
            }
            else
            {
                NewSetData();
            }
        }

        public int MusicVolume { get { return setSaveData.MusicVolume; } set { setSaveData.MusicVolume = value; SaveSetData(); } }
        public int SoundVolume { get { return setSaveData.SoundVolume; } set { setSaveData.SoundVolume = value; SaveSetData(); } }
        public int HpBarSet { get { return setSaveData.HpBarSet; } set { setSaveData.HpBarSet = value; SaveSetData(); } }
        public int BossBless { get { return setSaveData.BossBless; } set { setSaveData.BossBless = value; SaveSetData(); } }
        public Enum_Language Language { get { return setSaveData.Language; } set { setSaveData.Language = value; SaveSetData(); } }
        /// <summary>
        /// Returns the list held in the save struct, so adding to it changes progress in memory but
        /// writes nothing until a setter or NewSetData saves.
        /// </summary>
        public List<int> HeroExp { get { return setSaveData.Play.HeroExp; } }
        public List<int> HeroGameLevel { get { return setSaveData.Play.HeroGameLevel; } }
        public List<int> UnLockCard { get { return setSaveData.Play.UnLockCard; } }
        public List<int> UnLockTrea { get { return setSaveData.Play.UnLockTrea; } }
        public List<int> UnLockAchieve { get { return setSaveData.Play.UnLockAchieve; } }
        /// <summary>
        /// The counters are read-only here; nothing in this class changes them.
        /// </summary>
        public int GameSumGold { get { return setSaveData.Play.GameSumGold; } }
        public int GameSumCard { get { return setSaveData.Play.GameSumCard; } }
        public int GameSumTrea { get { return setSaveData.Play.GameSumTrea; } }
        public int GameSumBattle { get { return setSaveData.Play.GameSumBattle; } }
        public int GameSumLose { get { return setSaveData.Play.GameSumLose; } }
        public int GameSumWin { get { return setSaveData.Play.GameSumWin; } }

        /// <summary>
        /// 恢复默认设置
        /// </summary>
        public void NewSetData()
        {
            // A new struct zeroes every field, so BossBless and the GameSum counters start at 0;
            // the lists are created so the list properties do not return null.
            setSaveData = new SetSaveData();
            setSaveData.MusicVolume = 80;
            setSaveData.SoundVolume = 80;
            setSaveData.HpBarSet = 1;
            setSaveData.Language = Enum_Language.cn;
            setSaveData.Play.HeroExp = new List<int>();
            setSaveData.Play.HeroGameLevel = new List<int>();
            setSaveData.Play.UnLockCard = new List<int>();
            setSaveData.Play.UnLockTrea = new List<int>();
            setSaveData.Play.UnLockAchieve = new List<int>();
            SaveSetData();
        }

        private void SaveSetData()
        {
            // Writes the whole struct, settings and progress together.
            Tools.SavePersistentData("SaveSet", setSaveData);
        }
    }
}
