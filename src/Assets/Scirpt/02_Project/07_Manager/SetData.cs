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
        public List<int> HeroExp;
        public List<int> HeroGameLevel;
        public List<int> UnLockCard;
        public List<int> UnLockTrea;
        public List<int> UnLockAchieve;
        public int GameSumGold;
        public int GameSumCard;
        public int GameSumTrea;
        public int GameSumBattle;
        public int GameSumLose;
        public int GameSumWin;
    }

    /// <summary>
    /// 游戏设置 (单独存档, 改动即保存)
    /// </summary>
    public class SetData
    {
        private SetSaveData setSaveData;

        public SetData()
        {
            if (Tools.ExistPersistentData("SaveSet"))
            {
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
        public List<int> HeroExp { get { return setSaveData.HeroExp; } }
        public List<int> HeroGameLevel { get { return setSaveData.HeroGameLevel; } }
        public List<int> UnLockCard { get { return setSaveData.UnLockCard; } }
        public List<int> UnLockTrea { get { return setSaveData.UnLockTrea; } }
        public List<int> UnLockAchieve { get { return setSaveData.UnLockAchieve; } }
        public int GameSumGold { get { return setSaveData.GameSumGold; } }
        public int GameSumCard { get { return setSaveData.GameSumCard; } }
        public int GameSumTrea { get { return setSaveData.GameSumTrea; } }
        public int GameSumBattle { get { return setSaveData.GameSumBattle; } }
        public int GameSumLose { get { return setSaveData.GameSumLose; } }
        public int GameSumWin { get { return setSaveData.GameSumWin; } }

        /// <summary>
        /// 恢复默认设置
        /// </summary>
        public void NewSetData()
        {
            setSaveData = new SetSaveData();
            setSaveData.MusicVolume = 80;
            setSaveData.SoundVolume = 80;
            setSaveData.HpBarSet = 1;
            setSaveData.Language = Enum_Language.cn;
            setSaveData.HeroExp = new List<int>();
            setSaveData.HeroGameLevel = new List<int>();
            setSaveData.UnLockCard = new List<int>();
            setSaveData.UnLockTrea = new List<int>();
            setSaveData.UnLockAchieve = new List<int>();
            SaveSetData();
        }

        private void SaveSetData()
        {
            Tools.SavePersistentData("SaveSet", setSaveData);
        }
    }
}
