/*
 * Checks the city stage of a new run: the saved island layout and reloading it, the blessing and
 * boss-treasure choices, entering the maze and the HUD. NewRun starts a new game from a seed text
 * and stops in the city, optionally with the boss blessing set first. FinishFirstIsland marks the
 * selected island finished in the player data, saves the city and reloads it through btn_Return.
 * Some tests read the save files through play.Save. Others send UI or maze messages through
 * G.C_MsgEvent, then wait half a second of game time so the handlers run before the screen is
 * checked.
 */
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using WELRINOR;
using Xunit;
using G = WELRINOR.Game;

namespace Game.Tests
{
    public class CityTests
    {
        static Play NewRun(bool bless = false, string seed = "4242")
        {
            Play play = new Play();
            // The setting must be set before the start clicks, so the run opens with the blessing
            // choice that ABlessingThenABaseCardAddsABlessedCard expects.
            if (bless) G.C_SetData.BossBless = 1;
            play.Do("click btn_NewGame", "click Btn_SetSeed", "type InpuText " + seed, "click Btn_OK", "click Btn_Start");
            return play;
        }

        /// <summary>Finishes the first island in the saved city and reloads the city (btn_Return).</summary>
        static void FinishFirstIsland(Play play)
        {
            // Saving before btn_Return makes the reloaded city read the finished island, not the
            // state held in memory.
            G.C_PlayerData.City.mazeCityData.FinishCityIsLand(G.C_TempData.str_MainCity.SeletLandId);
            G.C_PlayerData.City.SaveCityData();
            play.Do("click btn_Return");
        }

        [Fact]
        public void ANewCityHasThreeLayersWithTheFirstActive()
        {
            using Play play = NewRun();
            // Reads the city straight from its save: three islands on layers 1, 2 and 3. Only the
            // layer-1 island is active, and its id and seed are the city scene's selection.
            CityMapData city = JsonConvert.DeserializeObject<CityMapData>(play.Save("SaveCity"));
            Assert.Equal(new[] { 1, 2, 3 }, city.List_CityIsLand.Values.Select(i => G.C_CfgData.DataCfg_Level[i.IsLandId].Layer).OrderBy(l => l));
            CityIsLand active = Assert.Single(city.List_CityIsLand.Values, i => i.IsLandState == CityIsLandState.Activate);
            Assert.Equal(1, G.C_CfgData.DataCfg_Level[active.IsLandId].Layer);
            Assert.Equal(active.IsLandId, G.C_TempData.str_MainCity.SeletLandId);
            Assert.Equal(active.IniSeed, G.C_TempData.str_MainCity.SeletLandSeed);
            Assert.Contains("Des: 出发吧, 孩子", play.Show());
        }

        [Fact]
        public void ASavedCityIsKept()
        {
            using Play play = NewRun();
            FinishFirstIsland(play);
            string saved = play.Save("SaveCity");
            // Restarting and pressing btn_Return reloads the city from the save. The save must be
            // unchanged, and the selection must move to the layer-2 island because the first is
            // finished.
            play.Restart();
            play.Do("click btn_Return");
            Assert.Equal(saved, play.Save("SaveCity"));
            Assert.Equal(2, G.C_CfgData.DataCfg_Level[G.C_TempData.str_MainCity.SeletLandId].Layer);
        }

        [Fact]
        public void ABlessingThenABaseCardAddsABlessedCard()
        {
            using Play play = NewRun(bless: true);
            int before = G.C_PlayerData.Desk.Dic_CardsDeskData.Count;
            string screen = play.Show();
            Assert.Contains("Des: 选择一份祝福", screen);
            // Config ids are read before clicking. Index 1 matches clone 2 and index 0 matches
            // clone 1, so the added card must carry exactly that blessing and base card, and
            // GameSumCard counts it.
            int bless = Cards<TouchCardAddBless>()[1];
            play.Do("click CardPrefab(Clone) 2");
            Assert.Contains("Des: 选择被祝福的卡牌", play.Show());
            int card = Cards<TouchCardAddBase>()[0];
            play.Do("click CardPrefab(Clone) 1");
            Assert.Equal(before + 1, G.C_PlayerData.Desk.Dic_CardsDeskData.Count);
            CardData added = G.C_PlayerData.Desk.Dic_CardsDeskData.Values.Last();
            Assert.Equal(card, added.CardCfgId);
            Assert.Equal(bless, added.Bless);
            Assert.Equal(1, G.C_PlayerData.Play.playSaveData.GameSumCard);
            Assert.Contains("[btn_Start]", play.Show());
        }

        /// <summary>
        /// Returns the config ids of card items that carry T, in the order Find gives, which the
        /// tests map to clone index i + 1.
        /// </summary>
        static int[] Cards<T>() where T : Component => Play.Find<T>().Select(t => t.GetComponent<CardItem>().CardCfgId).ToArray();

        [Fact]
        public void ABossTreasureIsChosenAfterTheFirstIsland()
        {
            using Play play = NewRun();
            FinishFirstIsland(play);
            Assert.Contains("Des: 选择一件宝物", play.Show());
            // Three treasures are offered. Choosing the first must add it, and the shown attack
            // rises by the sum of its BattleAttVal entries whose type is Attack. For example,
            // types [Attack, other] with values [3, 5] add 3.
            int[] offered = Cards<TouchTreaSelet>();
            Assert.Equal(3, offered.Length);
            int attack = G.C_PlayerData.Hero.heroSaveData.m_HeroBatleAtt[Enum_HeroBattleAtt.Attack];
            play.Do("click TreaPrefab(Clone) 1");
            Assert.True(G.C_PlayerData.Trea.Dic_TreasureDeskData.ContainsKey(offered[0]));
            Cfg_Treasure cfg = G.C_CfgData.DataCfg_Treasure[offered[0]];
            int gain = cfg.BattleAttType.Select((t, i) => t == (int)Enum_HeroBattleAtt.Attack ? cfg.BattleAttVal[i] : 0).Sum();
            Assert.Contains("Att_1_Val: " + (attack + gain), play.Show());
            Assert.Equal(1, G.C_PlayerData.Play.playSaveData.GameSumTrea);
            Assert.DoesNotContain("TouchTreaSelet", string.Join(",", Cards<TouchTreaSelet>()));
        }

        [Fact]
        public void BossTreasureTriggersEditTheDeck()
        {
            using Play play = NewRun();
            // trigger 6: the deck editor opens on the treasure's card type
            Send(120);
            Assert.Contains("Tile: 选择一张卡牌获得魔弹", play.Show());
            // The chosen card is read by its Uid, the key of the deck dictionary. After
            // confirming, its Frist value must be 2.
            int chosen = Play.Find<TouchCardFrist>()[0].GetComponent<CardItem>().Uid;
            play.Do("click CardPrefab(Clone) 1", "click Btn_OK");
            Assert.Equal(2, G.C_PlayerData.Desk.Dic_CardsDeskData[chosen].Frist);
            // trigger 12: two random skill cards are upgraded
            Send(121);
            // After two random skill cards are upgraded, exactly one card in the deck must have
            // config 21006.
            Assert.Equal(1, G.C_PlayerData.Desk.Dic_CardsDeskData.Values.Count(c => c.CardCfgId == 21006));
            // trigger 21: two of the boss cards join the deck
            int[] boss = G.C_PlayerData.Hero.heroSaveData.m_BossCard.Take(2).ToArray();
            // The deck size before the trigger marks where the new cards start. The two cards
            // after that point must be the first two boss cards, in order.
            int count = G.C_PlayerData.Desk.Dic_CardsDeskData.Count;
            Send(122);
            Assert.Equal(count + 2, G.C_PlayerData.Desk.Dic_CardsDeskData.Count);
            Assert.Equal(boss, G.C_PlayerData.Desk.Dic_CardsDeskData.Values.Skip(count).Select(c => c.CardCfgId));

            void Send(int treasure)
            {
                // The maze event's key is BossTrea's number as text and its value is the treasure
                // id. Waiting half a second lets the city handle the event before the next check.
                G.C_MsgEvent.SendMessage(Enum_EvenKey.MazeEvenCall, new KeyValuesUpdate(((int)Enum_MazeEventState.BossTrea).ToString(), treasure));
                play.Do("wait 0.5");
            }
        }

        [Fact]
        public void StartEntersTheMazeAfterSaving()
        {
            using Play play = NewRun();
            // Gold is changed only in memory. Clicking btn_Start must write 77 into the hero save
            // and must also create the maze save.
            G.C_PlayerData.Hero.heroSaveData.m_HeroGold = 77;
            string screen = play.Do("click btn_Start", "show");
            Assert.Contains("UIMaze_Map", screen);
            Assert.Equal(77, JsonConvert.DeserializeObject<HeroSaveData>(play.Save("SaveHero")).m_HeroGold);
            Assert.True(play.Saved("SaveMaze"));
        }

        [Fact]
        public void TheHudRefreshesAndShowsTheDeckAndTreasures()
        {
            using Play play = NewRun();
            G.C_PlayerData.Hero.heroSaveData.m_HeroGold = 55;
            G.C_PlayerData.Hero.heroSaveData.m_HeroHp = 600;
            // These messages ask the HUD to refresh gold and HP and to show text 1000. Nothing
            // appears until the wait lets the handlers run.
            G.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("GoldUpData", 0));
            G.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("HpUpData", 0));
            G.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("ShowText", 1000));
            string screen = play.Do("wait 0.5", "show");
            Assert.Contains("GoldVal: 55", screen);
            Assert.Contains("HPVal: 600/900", screen);
            Assert.Contains("TextPrefab(Clone): 金币不足", screen);
            screen = play.Do("click btn_Desk", "show");
            // The deck view prints one card line per card in the deck.
            Assert.Equal(G.C_PlayerData.Desk.Dic_CardsDeskData.Count, screen.Split('\n').Count(l => l.Contains("[CardPrefab(Clone)")));
            Assert.Contains("Name: 战士之心", play.Do("click Btn_TreaDesk", "show"));
            // From the deck view, Btn_CardDesk and then the third card open the card upgrade
            // panel. btn_Return leads back to the city greeting.
            Assert.Contains("UIMaze_CardUp", play.Do("click Btn_CardDesk", "click CardPrefab(Clone) 3", "show"));
            Assert.Contains("Des: 出发吧, 孩子", play.Do("click btn_Return", "show"));
        }
    }
}
