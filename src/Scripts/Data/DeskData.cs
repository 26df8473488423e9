/*
 * Keeps the deck as a dictionary from card id to CardData, persisted under the "SaveDesk" key.
 * IniCardsDeskData loads that save if it exists, or else builds a new deck from the hero's
 * starting cards and saves it; SaveCardsDeskData writes the dictionary and DeleteDeskData removes
 * the save. Building a new deck reads Game.C_PlayerData.Hero.heroSaveData, so hero data has to be
 * set up first.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;
using System.Collections.Generic;
namespace WELRINOR
{
    [Serializable]
	public class DeskData
	{
		/// <summary>
		/// 角色卡牌数据
		/// </summary>
		public Dictionary<int, CardData> Dic_CardsDeskData;

		public DeskData ()
		{
		}

		public void DeleteDeskData ()
		{
			if (Tools.ExistPersistentData ("SaveDesk")) {
				Tools.DestroyPersistentData ("SaveDesk");
			}
		}

		public void SaveCardsDeskData ()
		{
			Tools.SavePersistentData ("SaveDesk", Dic_CardsDeskData);
		}

		public void IniCardsDeskData ()
		{
			// Ids start at 1 and serve as both dictionary key and CardId; for example, 5 starting
			// cards get ids 1 to 5, and 6 is left as the next free id.
			int Cardsid = 1;
			Dic_CardsDeskData = new Dictionary<int, CardData> ();
			if (Tools.ExistPersistentData ("SaveDesk")) {//加载
				Dic_CardsDeskData = JsonConvert.DeserializeObject<Dictionary<int, CardData>> (Tools.LoadPersistentData ("SaveDesk"));
			} else {//新建
				int[] cards = Game.C_CfgData.DataCfg_Hero [Game.C_PlayerData.Hero.heroSaveData.m_HeroId].IniCard;
				for (int i = 0; i < cards.Length; i++) {
					CardData cardsData = new CardData ();
					cardsData.CardCfgId = cards [i];
					cardsData.CardId = Cardsid;
					Dic_CardsDeskData.Add (Cardsid, cardsData);
					Cardsid++;
				}
				// Heroes at game level 7 or higher also get the cards listed in setting 5000, and
				// their ids carry on from the starting cards.
				if (Game.C_PlayerData.Hero.heroSaveData.m_GameHeroLevel >= 7) {
					int[] extraCards = Game.C_CfgData.DataCfg_Setting [5000].ValArray;
					for (int i = 0; i < extraCards.Length; i++) {
						CardData cardsData = new CardData ();
						cardsData.CardCfgId = extraCards [i];
						cardsData.CardId = Cardsid;
						Dic_CardsDeskData.Add (Cardsid, cardsData);
						Cardsid++;
					}
				}
				SaveCardsDeskData ();
				// Records the next unused id so cards created later don't collide; the hero save
				// itself is not written here.
				Game.C_PlayerData.Hero.heroSaveData.m_CardCreatId = Cardsid;
			}
		}
	}
}
