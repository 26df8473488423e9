/*
 * Holds account-wide progress (hero experience, hero game levels, unlock lists and totals) in the
 * "SavePlay" persistent entry. IniPlayData loads it, or on first run seeds it from Game.C_SetData
 * and saves it. TryAchieve unlocks achievements and their reward cards. AddHeroExp and
 * AddHeroGameLevel raise one hero's value and then rebuild the card or treasure unlock list from
 * setting rows.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;
using System.Collections.Generic;

namespace WELRINOR
{
	[Serializable]
	public class PlayData
	{
		public PlaySaveData playSaveData = new PlaySaveData ();

		public PlayData ()
		{
		}

		public void DeletePlayData ()
		{
			Tools.DestroyPersistentData ("SavePlay");
		}

		public void SavePlayData ()
		{
			Tools.SavePersistentData ("SavePlay", playSaveData);
		}  

		public void IniPlayData ()
		{
			if (Tools.ExistPersistentData ("SavePlay")) {
				playSaveData = JsonConvert.DeserializeObject<PlaySaveData> (Tools.LoadPersistentData ("SavePlay")); 
			} else {
				// The defaults get ten slots each of experience and game level, taken from the set
				// data where it has an entry and 0 otherwise.
				playSaveData.HeroExp = new List<int> ();
				playSaveData.HeroGameLevel = new List<int> ();
				playSaveData.UnLockCard = new List<int> ();
				playSaveData.UnLockTrea = new List<int> ();
				playSaveData.UnLockAchieve = new List<int> ();
				for (int j = 0; j < 10; j++) {
					if (Game.C_SetData.HeroExp != null && Game.C_SetData.HeroExp.Count > j) {
						playSaveData.HeroExp.Add (Game.C_SetData.HeroExp [j]);
					} else {
						playSaveData.HeroExp.Add (0);
					}
					if (Game.C_SetData.HeroGameLevel != null && Game.C_SetData.HeroGameLevel.Count > j) {
						playSaveData.HeroGameLevel.Add (Game.C_SetData.HeroGameLevel [j]);
					} else {
						playSaveData.HeroGameLevel.Add (0);
					}
				}
				playSaveData.GameSumGold = Game.C_SetData.GameSumGold;
				playSaveData.GameSumCard = Game.C_SetData.GameSumCard;
				playSaveData.GameSumTrea = Game.C_SetData.GameSumTrea;
				playSaveData.GameSumBattle = Game.C_SetData.GameSumBattle;
				playSaveData.GameSumLose = Game.C_SetData.GameSumLose;
				playSaveData.GameSumWin = Game.C_SetData.GameSumWin;
				for (int j = 0; j < Game.C_SetData.UnLockCard.Count; j++) {
					playSaveData.UnLockCard.Add (Game.C_SetData.UnLockCard [j]);
				}
				for (int j = 0; j < Game.C_SetData.UnLockTrea.Count; j++) {
					playSaveData.UnLockTrea.Add (Game.C_SetData.UnLockTrea [j]);
				}
				for (int j = 0; j < Game.C_SetData.UnLockAchieve.Count; j++) {
					playSaveData.UnLockAchieve.Add (Game.C_SetData.UnLockAchieve [j]);
				}
				SavePlayData ();
			}
		}

        /// <summary>
        /// A non-positive Val means TryVal must be at most -Val, so Val -3 passes for TryVal 3 or
        /// less. A positive Val needs TryVal of at least Val. In both cases m_AutoIniSeed must be
        /// true and the achievement not yet unlocked.
        /// </summary>
        public void TryAchieve(int id, int TryVal)
        {
	        Cfg_Achieve cfg = Game.C_CfgData.DataCfg_Achieve[id];
            if (cfg.Val<=0)
            {
                if (TryVal <= -cfg.Val && Game.C_PlayerData.Hero.heroSaveData.m_AutoIniSeed && !playSaveData.UnLockAchieve.Contains(id))
                {//不跳变 完成成就
                    // Unlocks the achievement and its reward card, saves at once, then raises the
                    // Achieve event with the id.
                    playSaveData.UnLockAchieve.Add(id);
                    playSaveData.UnLockCard.Add(cfg.CardAward);
                    SavePlayData();
                    Debug.Log("完成成就=" + id);
                    Game.C_MsgEvent.SendMessage(Enum_EvenKey.Achieve, new KeyValuesUpdate("AchieveShow", id));
                }
            }
            else
            {
                if (TryVal >= cfg.Val && Game.C_PlayerData.Hero.heroSaveData.m_AutoIniSeed && !playSaveData.UnLockAchieve.Contains(id))
                {//不跳变 完成成就
                    playSaveData.UnLockAchieve.Add(id);
                    playSaveData.UnLockCard.Add(cfg.CardAward);
                    SavePlayData();
                    Debug.Log("完成成就=" + id);
                    Game.C_MsgEvent.SendMessage(Enum_EvenKey.Achieve, new KeyValuesUpdate("AchieveShow", id));
                }
            }
        }

        public void AddHeroExp (int Heroid, int score)
		{
			// The cap is the last threshold in setting 10000. A hero already at the cap gains
			// nothing; otherwise the sum is clamped to the cap.
			int Maxscore = Game.C_CfgData.DataCfg_Setting [10000].ValArray [Game.C_CfgData.DataCfg_Setting [10000].ValArray.Length - 1];//最大经验参数
			if (playSaveData.HeroExp [Heroid] >= Maxscore) {
				return;
			}
			playSaveData.HeroExp [Heroid] += score;
			if (playSaveData.HeroExp [Heroid] > Maxscore) {
				playSaveData.HeroExp [Heroid] = Maxscore;
			}

			// The card unlock list is rebuilt from scratch. For each hero index from 1, row
			// 10000+i lists reward cards parallel to the thresholds, and a first entry of 0 skips
			// that hero. With thresholds 100, 300 and 600 and 350 experience, the first two cards
			// are added. The row must hold at least as many entries as there are thresholds.
			playSaveData.UnLockCard = new List<int> ();
			for (int i = 1; i < playSaveData.HeroExp.Count; i++) {//查询
				int[] scorejs = Game.C_CfgData.DataCfg_Setting [10000].ValArray;//满分经验参数
				int[] carduno = Game.C_CfgData.DataCfg_Setting [10000 + i].ValArray;//解锁得牌
				if (carduno [0] == 0) {
					continue;
				}
				for (int k = 0; k < scorejs.Length; k++) {
					if (playSaveData.HeroExp [i] >= scorejs [k]) {
						playSaveData.UnLockCard.Add (carduno [k]);
					}
				}               
			}

			// Achievement reward cards are appended again because the rebuild above cleared them.
			for (int i = 0; i < playSaveData.UnLockAchieve.Count; i++) {
				int cardid = Game.C_CfgData.DataCfg_Achieve [Game.C_PlayerData.Play.playSaveData.UnLockAchieve [i]].CardAward;
				playSaveData.UnLockCard.Add (cardid);
			}
		}

		public void AddHeroGameLevel (int Heroid)
		{
			// Game level stops at 7. The treasure list is then rebuilt: row 10100+i holds a hero's
			// treasure rewards, and level L unlocks the first L entries, so level 2 adds entries 0
			// and 1.
			if (playSaveData.HeroGameLevel [Heroid] >= 7) {
				return;
			}
			playSaveData.HeroGameLevel [Heroid]++;
			playSaveData.UnLockTrea = new List<int> ();
			for (int i = 1; i < playSaveData.HeroGameLevel.Count; i++) {//查询
				int[] trecarduno = Game.C_CfgData.DataCfg_Setting [10100 + i].ValArray;//解锁得牌
				if (trecarduno [0] == 0) {
					continue;
				}
				for (int k = 0; k < trecarduno.Length; k++) {
					if (playSaveData.HeroGameLevel [i] > k) {
						playSaveData.UnLockTrea.Add (trecarduno [k]);
					}
				}
			}

		}
	}
}
