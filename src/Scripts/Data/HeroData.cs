/*
 * Creates, loads, saves and deletes the hero's run record under the "SaveHero" key and keeps it in
 * step with the shared generator Game.C_RandSeed. IniPlayerHeroData either restores the saved
 * record and its current seed, or builds a new record. A new record takes its stats from the hero
 * config, fixes the seed and zeroes the attribute tables. It then draws the boss rewards and bless
 * card choices through Game.C_RandSeed and saves the record. The private helpers write straight
 * into Game.C_PlayerData.Hero.heroSaveData, so they act on that shared instance, not on this
 * object's field.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

namespace WELRINOR
{
	public class HeroData
	{
		public HeroSaveData heroSaveData = new HeroSaveData ();

		public HeroData ()
		{
		}

		public void DeleteHeroData ()
		{
			Tools.DestroyPersistentData ("SaveHero");
		}

		/// <summary>
		/// With true, the generator's current seed is stored; with false, both the record and the
		/// live generator are reset to the run's initial seed before writing.
		/// </summary>
		public void SaveHeroSaveData (bool SaveSeed = true)
		{
			if (SaveSeed) {
				heroSaveData.m_NowSeed = Game.C_RandSeed.Seed;
			} else {
				heroSaveData.m_NowSeed = heroSaveData.m_IniSeed;
				Game.C_RandSeed.Seed = heroSaveData.m_IniSeed;
			}
			Tools.SavePersistentData ("SaveHero", heroSaveData);
		}

		public void IniPlayerHeroData (int heroId = 0, ulong seedShow = 0)
		{
			if (Tools.ExistPersistentData ("SaveHero")) {//加载存档
				heroSaveData = JsonConvert.DeserializeObject<HeroSaveData> (Tools.LoadPersistentData ("SaveHero"));
				Game.C_RandSeed.Seed = heroSaveData.m_NowSeed;
			} else { //新建游戏
				//基础数据
				Cfg_Hero hero = Game.C_CfgData.DataCfg_Hero [heroId];
				heroSaveData.m_HeroId = heroId;
				// Starts at 0 here; DeskData overwrites it with its next free id when it builds a
				// new deck.
				heroSaveData.m_CardCreatId = 0;
				heroSaveData.m_HeroGold = hero.IniGold;
				heroSaveData.m_HeroHp = hero.WallHp;
				heroSaveData.m_HeroHpMax = hero.WallHp;
				heroSaveData.m_HeroWallId = hero.WallId;
				heroSaveData.m_BaseCard = hero.BaseCard;
				//开始随机
				if (seedShow != 0) {
					Game.C_RandSeed.Seed = seedShow;
					heroSaveData.m_IniSeed = seedShow;
					heroSaveData.m_AutoIniSeed = false;
				} else {
					Game.C_RandSeed.iniSeed (); //随机种子
					heroSaveData.m_IniSeed = Game.C_RandSeed.Seed;
					heroSaveData.m_AutoIniSeed = true;
				}
				heroSaveData.m_HeroBatleAtt = IniHeroBattleAtt ();
				heroSaveData.m_HeroMazeAtt = IniHeroMazeAtt ();
				heroSaveData.m_SumGold = heroSaveData.m_HeroGold;
				// Nine counters, indices 0 to 8, all starting at 0.
				heroSaveData.m_FinishAreaCount = new List<int> ();
				for (int i = 0; i < 9; i++) {
					heroSaveData.m_FinishAreaCount.Add (0);
				}
				//起始奖励
				iniBossTrea ();
				AddCard (Game.C_CfgData.DataCfg_Setting [250].ValArray, Game.C_CfgData.DataCfg_Setting [251].ValArray);
				// Passing true stores the seed as it stands after these draws, not the initial
				// seed.
				SaveHeroSaveData (true);
			}
		}

		/// <summary>
		/// Adds one entry for each value from 0 up to and including ConstPro.Battle_Hero_AttMax,
		/// each set to 0.
		/// </summary>
		private Dictionary<Enum_HeroBattleAtt, int> IniHeroBattleAtt ()
		{
			Dictionary<Enum_HeroBattleAtt, int> Dic = new Dictionary<Enum_HeroBattleAtt, int> ();
			for (int i = 0; i <= ConstPro.Battle_Hero_AttMax; i++) {
				Dic.Add ((Enum_HeroBattleAtt)i, 0);
			}
			return Dic;
		}

		/// <summary>
		/// Keys run from 0 to 20 inclusive (21 entries); card Type values are used as keys into
		/// this table, so they must fall in that range.
		/// </summary>
		private Dictionary<Enum_HeroMazeAtt, int> IniHeroMazeAtt ()
		{
			Dictionary<Enum_HeroMazeAtt, int> Dic = new Dictionary<Enum_HeroMazeAtt, int> ();
			for (int i = 0; i <= 20; i++) {
				Dic.Add ((Enum_HeroMazeAtt)i, 0);
			}
			return Dic;
		}

		private void iniBossTrea ()
		{
			// Copies the bless flag into the save and then clears it in the settings, so it
			// applies to this new run only.
			Game.C_PlayerData.Hero.heroSaveData.m_Bless = Game.C_SetData.BossBless == 1 ? true : false;
			Game.C_SetData.BossBless = 0;
			// Both reward pools come from maze area 20.
			int[] BossTrea = Game.C_CfgData.DataCfg_MazeArea [20].TreasureAward;
			int[] BossCard = Game.C_CfgData.DataCfg_MazeArea [20].CardsAward;
			List<int> List_BossTrea = new List<int> ();
			List<int> List_BossCard = new List<int> ();
			//筛选宝物
			for (int i = 0; i < BossTrea.Length; i++) {
				// Skips treasures that are already owned (checked only when that table exists) and
				// locked treasures that are not yet unlocked.
				if (Game.C_PlayerData.Trea.Dic_TreasureDeskData != null && Game.C_PlayerData.Trea.Dic_TreasureDeskData.ContainsKey (BossTrea [i])) {
					continue;
				}
				if (Game.C_CfgData.DataCfg_Treasure [BossTrea [i]].Lock == 1 && !Game.C_PlayerData.Play.playSaveData.UnLockTrea.Contains (BossTrea [i])) {
					continue;
				} 
				List_BossTrea.Add (BossTrea [i]);
			}
			//筛选卡片
			for (int i = 0; i < BossCard.Length; i++) {
				Cfg_Card card = Game.C_CfgData.DataCfg_Card [BossCard [i]];
				// Skips cards that belong to another class; a card Class of 0 fits any hero.
				if (card.Class != 0 && Game.C_CfgData.DataCfg_Hero [Game.C_PlayerData.Hero.heroSaveData.m_HeroId].Class != card.Class) {
					continue;
				}
				if (card.Lock == 1 && !Game.C_PlayerData.Play.playSaveData.UnLockCard.Contains (BossCard [i])) {
					continue;
				} 
				int IdCards = BossCard [i];
				// If the maze attribute matching the card's Type is above 0, the upgraded id
				// ConstPro.Card_Up_Change plus the card id is used instead.
				if (Game.C_PlayerData.Hero.heroSaveData.m_HeroMazeAtt [(Enum_HeroMazeAtt)Game.C_CfgData.DataCfg_Card [IdCards].Type] > 0) {
					IdCards = ConstPro.Card_Up_Change + IdCards;
				}
				// Each card that passes is added twice, so the pool holds two copies of it before
				// the shuffle.
				List_BossCard.Add (IdCards);
				List_BossCard.Add (IdCards);
			}
			Game.C_PlayerData.Hero.heroSaveData.m_BossTrea = Game.C_RandSeed.RandomList<int> (List_BossTrea);
			Game.C_PlayerData.Hero.heroSaveData.m_BossCard = Game.C_RandSeed.RandomList<int> (List_BossCard);
		}

		/// <summary>
		/// Builds six bless card choices: three from cardadd, which are filtered only by unlock,
		/// then three from cardbase, which are filtered by class and unlock. Each filtered list is
		/// shuffled first and must keep at least three ids for the indexing below.
		/// </summary>
		private void AddCard (int[] cardadd, int[] cardbase)
		{
			List<CardData> List_Card = new List<CardData> ();
			List<int> List_CardsId = new List<int> ();
			List<int> List_CardsBaseId = new List<int> ();

			//筛选职业和解锁数据
			for (int i = 0; i < cardadd.Length; i++) {
				Cfg_Card card = Game.C_CfgData.DataCfg_Card [cardadd [i]];
				if (card.Lock == 1 && !Game.C_PlayerData.Play.playSaveData.UnLockCard.Contains (cardadd [i])) {
					continue;
				} 
				List_CardsId.Add (cardadd [i]);
			}
			for (int i = 0; i < cardbase.Length; i++) {
				Cfg_Card card = Game.C_CfgData.DataCfg_Card [cardbase [i]];
				if (card.Class != 0 && Game.C_CfgData.DataCfg_Hero [Game.C_PlayerData.Hero.heroSaveData.m_HeroId].Class != card.Class) {
					continue;
				}
				if (card.Lock == 1 && !Game.C_PlayerData.Play.playSaveData.UnLockCard.Contains (cardbase [i])) {
					continue;
				} 
				List_CardsBaseId.Add (cardbase [i]);
			}
			//随机数据
			List_CardsId = Game.C_RandSeed.RandomList<int> (List_CardsId);
			List_CardsBaseId = Game.C_RandSeed.RandomList<int> (List_CardsBaseId);
			//增加卡片
			for (int i = 0; i < 3; i++) {
				CardData cardsData = new CardData ();
				cardsData.CardCfgId = List_CardsId [i];
				List_Card.Add (cardsData);
			}
			for (int i = 0; i < 3; i++) {
				CardData cardsData = new CardData ();
				cardsData.CardCfgId = List_CardsBaseId [i];
				List_Card.Add (cardsData);
			}
			// Only CardCfgId is set on these entries; no CardId is assigned here.
			Game.C_PlayerData.Hero.heroSaveData.m_BlessCard = List_Card;
		}
	}
}
