/*
 * Exercises the maze part of a run through the Play driver, from the map to events, shops, rest
 * sites, rewards and the deck editor. Every test starts a fresh game with a fixed seed that is
 * already inside its first island's maze. Most tests then use Play.Enter to force a chosen area id
 * onto the first active area and click it. Some then drive the area with typed clicks, and some
 * send messages on G.C_MsgEvent or call the maze data directly. Before entering, several tests
 * overwrite hero fields or shared G.C_CfgData tables so that one particular branch is taken.
 * Results are read back from live player data, the printed screen text and the JSON save files.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using WELRINOR;
using Xunit;
using G = WELRINOR.Game;

namespace Game.Tests
{
    /// <summary>
    /// Each test opens its own Play with a using declaration, so disposing it checks that no errors
    /// were logged and deletes its temporary save folder.
    /// </summary>
    public class MazeTests
    {
        /// <summary>A new run (hero 1, seed 1) that has entered the maze of its first island.</summary>
        static Play Maze()
        {
            // Play's constructor runs in game mode 1 by default, unlike the development-mode runs
            // in RunTests.
            Play play = new Play();
            // Typing 1 into the seed field fixes the seed the run is generated from, instead of
            // leaving it automatic. The last two clicks start the game and then the first island,
            // which lands on the maze map.
            play.Do("click btn_NewGame", "click Btn_SetSeed", "type InpuText 1", "click Btn_OK", "click Btn_Start", "click btn_Start");
            return play;
        }

        /// <summary>
        /// Sends a single maze event code with its value as the MazeEvenCall message, bypassing the
        /// event's buttons. The code is passed as a string key. The half-second wait gives the UI
        /// time to react before the caller asserts.
        /// </summary>
        static void Call(Play play, int code, object value)
        {
            G.C_MsgEvent.SendMessage(Enum_EvenKey.MazeEvenCall, new KeyValuesUpdate(code.ToString(), value));
            play.Do("wait 0.5");
        }

        /// <summary>
        /// Read fresh on every use, so an assertion sees the value after the preceding call.
        /// </summary>
        static int Gold => G.C_PlayerData.Hero.heroSaveData.m_HeroGold;
        static int Deck => G.C_PlayerData.Desk.Dic_CardsDeskData.Count;

        [Fact]
        public void TheMapEntersAnAreaAndOpensTheNextLayer()
        {
            using Play play = Maze();
            // The maze that was built belongs to the island selected in the city.
            Assert.Equal(G.C_TempData.str_MainCity.SeletLandId, G.C_PlayerData.Maze.mazeMapData.MapId);
            // Counts the map's area buttons on screen. Each non-null area should have exactly one
            // m_MazeArea clone.
            Assert.Equal(Play.Areas().Count(), play.Show().Split('\n').Count(l => l.Contains("[m_MazeArea(Clone)")));
            // Area 7 is the area that the event tests use. Bnt_3 is the choice here that finishes
            // it.
            MazeArea area = play.Enter(7);
            play.Do("click Bnt_3");
            MazeMapData saved = JsonConvert.DeserializeObject<MazeMapData>(play.Save("SaveMaze"));
            // The area is looked up by its tile coordinates in the saved grid, so this checks the
            // save file and not just the live object.
            Assert.Equal(MazeAreaState.Finish, saved.Array_MazeArea[area.Tile.X][area.Tile.Y].AreaState);
            // Finishing an area on the first row moves the saved layer counter from 0 to 1.
            Assert.Equal(1, saved.NowLayer);
            // Every tile this area links to must be opened (Activate) in the save.
            Assert.All(area.OpenTileArea, t => Assert.Equal(MazeAreaState.Activate, saved.Array_MazeArea[t.X][t.Y].AreaState));
            Assert.Contains("UIMaze_Map", play.Show());
            // btn_Enter leaves the map for UILogon, and btn_Return comes back to the maze map.
            Assert.Contains("UILogon", play.Do("click btn_Enter", "show"));
            Assert.Contains("UIMaze_Map", play.Do("click btn_Return", "show"));
        }

        [Fact]
        public void FinishingAnAreaClosesItsLayerAndOpensItsLinks()
        {
            using Play play = Maze();
            MazeMapData maze = G.C_PlayerData.Maze.mazeMapData;
            // Calls FinishMazeArea directly without any UI, after marking the first active area as
            // Elite and as the area currently entered.
            MazeArea first = Play.Areas().First(a => a.AreaState == MazeAreaState.Activate);
            first.AreaType = MazeAreaType.Elite;
            maze.NowIntoArea = first;
            maze.FinishMazeArea(first.Tile);
            Assert.Equal(MazeAreaState.Finish, first.AreaState);
            // Finishing one area on row 0 resets its row siblings to Normal, so they can no longer
            // be chosen.
            Assert.All(Play.Areas().Where(a => a.Tile.Y == 0 && a != first), a => Assert.Equal(MazeAreaState.Normal, a.AreaState));
            // The finished area becomes the one whose reward is pending.
            Assert.Same(first, maze.GetAwardArea);
            // The per-type finish counter is indexed by the area type's integer value, and the
            // Elite slot goes from 0 to 1.
            Assert.Equal(1, G.C_PlayerData.Hero.heroSaveData.m_FinishAreaCount[(int)MazeAreaType.Elite]);
        }

        [Fact]
        public void AFightAreaLoadsTheBattleWithOneOfItsTeams()
        {
            using Play play = Maze();
            // Area 1 is a fight area. Entering it picks one of its configured teams and loads the
            // battle scene, which the test expects to be scene 4.
            play.Enter(1);
            Assert.Contains(G.C_PlayerData.Maze.mazeMapData.NowIntoTeam, G.C_CfgData.DataCfg_MazeArea[1].Teams);
            Assert.Contains("UIBattle_UI", play.Show());
            Assert.Equal(4, G.C_Scene.SceneId);
        }

        [Fact]
        public void TheBossAreaBlessesTheNextRun()
        {
            using Play play = Maze();
            // Area 20 is the boss area. Entering it sets BossBless to 1 in the settings data, in
            // addition to choosing one of its teams.
            play.Enter(20);
            Assert.Equal(1, G.C_SetData.BossBless);
            Assert.Contains(G.C_PlayerData.Maze.mazeMapData.NowIntoTeam, G.C_CfgData.DataCfg_MazeArea[20].Teams);
        }

        [Fact]
        public void AnEventChoiceRunsItsCodes()
        {
            using Play play = Maze();
            play.Enter(7);
            // Sends UpData with event id 1 to show that event directly in the area's event panel.
            G.C_MsgEvent.SendMessage(Enum_EvenKey.MazeEven, new KeyValuesUpdate("UpData", 1));
            string screen = play.Do("wait 0.5", "show");
            // The event name is matched against the configured text for event 1.
            Assert.Contains("MazeEvenName: 流浪商人", screen);
            int deck = Deck;
            play.Do("click Bnt_1");
            // After choice 1, gold is exactly 70 and the deck has grown by one card.
            Assert.Equal(70, Gold);
            Assert.Equal(deck + 1, Deck);
            Assert.Contains("UIMaze_Map", play.Show());
        }

        [Fact]
        public void EventChoicesAreEnabledByGoldHpAndCards()
        {
            using Play play = Maze();
            play.Enter(7);
            // With only 40 gold, choice 2 is shown as disabled ("(off)"), and clicking it leaves
            // the gold unchanged.
            G.C_PlayerData.Hero.heroSaveData.m_HeroGold = 40;
            G.C_MsgEvent.SendMessage(Enum_EvenKey.MazeEven, new KeyValuesUpdate("UpData", 1));
            string screen = play.Do("wait 0.5", "show");
            Assert.Contains("[Bnt_1]", screen);
            Assert.Contains("[Bnt_2 (off)]", screen);
            play.Do("click Bnt_2");
            Assert.Equal(40, Gold);

            // HP is set to 10, and every card whose config Type is 1 is removed. The keys are
            // copied with ToList first, because the loop removes from the same dictionary.
            G.C_PlayerData.Hero.heroSaveData.m_HeroHp = 10;
            foreach (int id in G.C_PlayerData.Desk.Dic_CardsDeskData.Keys.ToList())
                if (G.C_CfgData.DataCfg_Card[G.C_PlayerData.Desk.Dic_CardsDeskData[id].CardCfgId].Type == 1) G.C_PlayerData.Desk.Dic_CardsDeskData.Remove(id);
            G.C_MsgEvent.SendMessage(Enum_EvenKey.MazeEven, new KeyValuesUpdate("UpData", 2));
            screen = play.Do("wait 0.5", "show");
            // With low HP and no type-1 cards, event 2's first two choices are disabled, choice 3
            // stays enabled and choice 4 is not shown as disabled.
            Assert.Contains("[Bnt_1 (off)]", screen);
            Assert.Contains("[Bnt_2 (off)]", screen);
            Assert.Contains("[Bnt_3]", screen);
            Assert.DoesNotContain("Bnt_4 (off)", screen);

            // Rewriting event 2's ContGold_2 array in the shared config changes choice 2's gold
            // condition, and the event is shown again to pick up the change.
            G.C_CfgData.DataCfg_MazeEven[2].ContGold_2 = new[] { 1, 0, 3, 0 };
            G.C_MsgEvent.SendMessage(Enum_EvenKey.MazeEven, new KeyValuesUpdate("UpData", 2));
            Assert.Contains("[Bnt_2 (off)]", play.Do("wait 0.5", "show"));
        }

        [Fact]
        public void AnEventAreaShowsAnEventOfTheHerosClass()
        {
            using Play play = Maze();
            // Every event gets class 1 except event 1, which gets class 2, and hero 1 gets class
            // 2. Entering an event area must therefore show event 1, the only event of the hero's
            // class.
            foreach (Cfg_MazeEven even in G.C_CfgData.DataCfg_MazeEven.Values) even.Class = 1;
            G.C_CfgData.DataCfg_MazeEven[1].Class = 2;
            G.C_CfgData.DataCfg_Hero[1].Class = 2;
            play.Enter(7);
            Assert.Contains("MazeEvenName: 流浪商人", play.Show());

            using Play other = Maze();
            // In the second run, no event matches the hero's class. The test only requires that
            // the event panel still opens.
            foreach (Cfg_MazeEven even in G.C_CfgData.DataCfg_MazeEven.Values) even.Class = 3;
            other.Enter(7);
            Assert.Contains("UIMaze_MazeEven", other.Show());
        }

        [Fact]
        public void MazeEventCodesChangeTheHero()
        {
            using Play play = Maze();
            play.Enter(7);
            HeroSaveData hero() => G.C_PlayerData.Hero.heroSaveData;
            // Code 2 changes HP by the value. A change of -2000 leaves HP at 1, not at 0 or below.
            Call(play, 2, -2000);
            Assert.Equal(1, hero().m_HeroHp);
            // Code 5 heals without using its value: HP goes from 1 to 541.
            Call(play, 5, 0);
            Assert.Equal(1 + 540, hero().m_HeroHp);
            // Code 3 with 100 raises HP from 541 to 641 and leaves the maximum at 1000.
            Call(play, 3, 100);
            Assert.Equal((641, 1000), (hero().m_HeroHp, hero().m_HeroHpMax));
            // A heal of 5000 is capped at the maximum, which is 1000.
            Call(play, 2, 5000);
            Assert.Equal(1000, hero().m_HeroHp);
            // Code 4 changes gold. -500 stops at 0, and a later +30 gives 30 gold while the
            // running total m_SumGold reads 130.
            Call(play, 4, -500);
            Assert.Equal(0, Gold);
            Call(play, 4, 30);
            Assert.Equal((30, 130), (Gold, hero().m_SumGold));
            // Code 20 takes the integer value of a battle attribute and raises that attribute,
            // here Power, to 1.
            Call(play, 20, (int)Enum_HeroBattleAtt.Power);
            Assert.Equal(1, hero().m_HeroBatleAtt[Enum_HeroBattleAtt.Power]);
            // Code 23 replaces the hero's base card id with the value.
            Call(play, 23, 1006);
            Assert.Equal(1006, hero().m_BaseCard);
            // The screen shows the final 1000 out of 1000 HP, so the HP display was refreshed too.
            Assert.Contains("HPVal: 1000/1000", play.Show());
        }

        [Fact]
        public void MazeEventCodesChangeTheDeckAndTreasures()
        {
            using Play play = Maze();
            play.Enter(7);
            IEnumerable<int> cfgs() => G.C_PlayerData.Desk.Dic_CardsDeskData.Values.Select(c => c.CardCfgId);
            int deck = Deck;
            // Code 6 adds one card each time: 1003 is an explicit config id, and 0, -1 and -100
            // also add one card each, four cards in all.
            Call(play, 6, 1003);
            Call(play, 6, 0);
            Call(play, 6, -1);
            Call(play, 6, -100);
            Assert.Equal(deck + 4, Deck);
            Assert.Contains(1003, cfgs());
            // The card added for -100 is taken from the ValArray of setting 100.
            Assert.Contains(cfgs().Last(), G.C_CfgData.DataCfg_Setting[100].ValArray);
            // Code 21 with 1002 and code 22 with 1025 each leave no card of that config id in the
            // deck.
            Call(play, 21, 1002);
            Assert.DoesNotContain(1002, cfgs());
            Call(play, 22, 1025);
            Assert.DoesNotContain(1025, cfgs());
            // Code 12 with 0 gives a treasure from area 7's TreasureAward list. It is checked as
            // the last key of the treasure dictionary.
            Call(play, 14, 0);
            Call(play, 12, 0);
            Assert.Contains(G.C_PlayerData.Trea.Dic_TreasureDeskData.Keys.Last(), G.C_CfgData.DataCfg_MazeArea[7].TreasureAward);
            // Code 12 with 114 gives that treasure, bringing the treasure count to 3, and its
            // effect sets Defence_Magic to 1.
            Call(play, 12, 114);
            Assert.Equal(3, G.C_PlayerData.Trea.Dic_TreasureDeskData.Count);
            Assert.Equal(1, G.C_PlayerData.Hero.heroSaveData.m_HeroBatleAtt[Enum_HeroBattleAtt.Defence_Magic]);
            // Code 1 with 3 switches the panel to event 3 without leaving the area.
            Call(play, 1, 3);
            Assert.Contains("MazeEvenName: 强盗", play.Show());
            // Code 0 ends the event. The saved deck then has as many cards as the live deck, and
            // the map is shown again.
            Call(play, 0, 0);
            Assert.Equal(Deck, JsonConvert.DeserializeObject<Dictionary<int, CardData>>(play.Save("SaveDesk")).Count);
            Assert.Contains("UIMaze_Map", play.Show());
        }

        [Fact]
        public void MazeEventCodesOpenTheDeckEditorOrAFight()
        {
            using Play play = Maze();
            play.Enter(7);
            // Each tuple gives an event code, its value and the text expected on the editor's
            // title line. Every code opens UIMaze_CardUpDesk, and Btn_Return closes it before the
            // next code.
            foreach ((int code, int value, string tile) in new[] { (7, 0, "升级"), (8, 0, "魔弹"), (9, 0, "移除"), (11, 0, "复制"), (25, 0, "改造"), (24, 1, "选择一张随从卡") })
            {
                Call(play, code, value);
                string screen = play.Show();
                Assert.Contains("UIMaze_CardUpDesk", screen);
                // Only the first line containing "Tile:" is checked, which is the editor's title.
                Assert.Contains(tile, screen.Split('\n').First(l => l.Contains("Tile:")));
                play.Do("click Btn_Return");
            }
            // Code 13 with value 1 starts a fight against one of area 1's teams, loading scene 4.
            Call(play, 13, 1);
            Assert.Equal(4, G.C_Scene.SceneId);
            Assert.Contains(G.C_PlayerData.Maze.mazeMapData.NowIntoTeam, G.C_CfgData.DataCfg_MazeArea[1].Teams);
        }

        [Fact]
        public void TheShopSellsForGoldAndEditsTheDeck()
        {
            using Play play = Maze();
            // Area 4 is the shop. The gold is set to 200 before Btn_Into opens it, so the
            // purchases below can be computed exactly.
            play.Enter(4);
            G.C_PlayerData.Hero.heroSaveData.m_HeroGold = 200;
            string screen = play.Do("click Btn_Into", "show");
            // The shop offers five cards and five treasures.
            Assert.Equal(5, screen.Split('\n').Count(l => l.Contains("[CardPrefab(Clone)")));
            Assert.Equal(5, screen.Split('\n').Count(l => l.Contains("[TreaPrefab(Clone)")));
            CardItem card = Play.Find<TouchCardShop>().First().GetComponent<CardItem>();
            int deck = Deck, price = G.C_CfgData.DataCfg_Card[card.CardCfgId].Price;
            // Buying the first card costs its configured Price, adds it to the deck and disables
            // its slot.
            play.Do("click CardPrefab(Clone) 1");
            Assert.Equal((200 - price, deck + 1), (Gold, Deck));
            Assert.Contains("[CardPrefab(Clone) 1 (off)]", play.Show());

            Assert.Contains("RemoveCardGold: 50", play.Show());
            // Removing a card costs 50 at the first use. For example, if a card costs 40 the gold
            // goes 200 → 160 → 110, and the deck is back to its starting size.
            play.Do("click Btn_Remove", "click CardRemovePrefab(Clone) 1", "click Btn_OK");
            Assert.Equal((200 - price - 50, deck), (Gold, Deck));
            Assert.Equal(1, G.C_PlayerData.Hero.heroSaveData.ShopRemoveCount);
            // After one removal, the remove button is no longer offered enabled.
            Assert.DoesNotContain("[Btn_Remove]", play.Show());

            // 80 gold buys the first treasure but not the second. The refusal prints the
            // not-enough-gold text and leaves the purchase counter at 1.
            G.C_PlayerData.Hero.heroSaveData.m_HeroGold = 80;
            play.Do("click TreaPrefab(Clone) 1");
            Assert.Equal(1, G.C_PlayerData.Play.playSaveData.GameSumTrea);
            screen = play.Do("click TreaPrefab(Clone) 2", "show");
            Assert.Contains("TextPrefab(Clone): 金币不足", screen);
            Assert.Equal(1, G.C_PlayerData.Play.playSaveData.GameSumTrea);
            // Btn_Ok closes the shop for good, so Btn_Into is gone. Btn_GoOn then returns to the
            // map.
            Assert.DoesNotContain("[Btn_Into]", play.Do("click Btn_Ok", "show"));
            play.Do("click Btn_GoOn");
            Assert.Contains("UIMaze_Map", play.Show());
        }

        [Fact]
        public void ShopPricesGrowWithUseAndDifficulty()
        {
            using Play play = Maze();
            // The prices grow with the stored counters. One earlier removal makes the remove price
            // 150, and two earlier changes make the change price 75.
            G.C_PlayerData.Hero.heroSaveData.ShopRemoveCount = 1;
            G.C_PlayerData.Hero.heroSaveData.ShopChangeCount = 2;
            play.Enter(4);
            string screen = play.Do("click Btn_Into", "show");
            Assert.Contains("RemoveCardGold: 150", screen);
            Assert.Contains("ChangeCardGold: 75", screen);
            // 74 gold is one short of the 75 change price, so the change is refused with the
            // not-enough-gold text.
            G.C_PlayerData.Hero.heroSaveData.m_HeroGold = 74;
            play.Do("click Btn_Change");
            Assert.Contains("TextPrefab(Clone): 金币不足", play.Show());

            using Play hard = Maze();
            // This sets the difficulty level on the second run's hero. With it, the remove price
            // is 150 and the change price is 100.
            G.C_PlayerData.Hero.heroSaveData.m_GameHeroLevel = 3;
            hard.Enter(4);
            screen = hard.Do("click Btn_Into", "show");
            Assert.Contains("RemoveCardGold: 150", screen);
            Assert.Contains("ChangeCardGold: 100", screen);
        }

        [Fact]
        public void RestHealsAndTheLeaveButtonSaves()
        {
            using Play play = Maze();
            // Area 5 is a rest site. Resting heals 540 from 100 to 640, and the attack-upgrade
            // option is absent while its counter is zero.
            G.C_PlayerData.Hero.heroSaveData.m_HeroHp = 100;
            play.Enter(5);
            Assert.DoesNotContain("Btn_UPAttack", play.Show());
            play.Do("click Btn_Rest");
            Assert.Equal(100 + 540, G.C_PlayerData.Hero.heroSaveData.m_HeroHp);
            // Once the player has rested, the card-upgrade button is no longer shown enabled.
            Assert.DoesNotContain("[Btn_UPCard]", play.Show());
            play.Do("click Btn_GoOn");
            // Btn_GoOn writes the hero save, which holds the healed 640 HP.
            Assert.Equal(640, JsonConvert.DeserializeObject<HeroSaveData>(play.Save("SaveHero")).m_HeroHp);
            Assert.Contains("UIMaze_Map", play.Show());
        }

        [Fact]
        public void RestOptionsLastWhileTheirCountersDo()
        {
            using Play play = Maze();
            // These rest-site counters set how many times each extra option is offered. Each use
            // lowers its counter by one.
            G.C_PlayerData.Hero.heroSaveData.m_HeroMazeAtt[Enum_HeroMazeAtt.RestUPAttack] = 1;
            G.C_PlayerData.Hero.heroSaveData.m_HeroMazeAtt[Enum_HeroMazeAtt.RestRemoveCard] = 2;
            play.Enter(5);
            string screen = play.Show();
            Assert.Contains("Btn_UPAttack_num: (1)", screen);
            Assert.Contains("Btn_RemoveCard_num: (2)", screen);
            int attack = G.C_PlayerData.Hero.heroSaveData.m_HeroBatleAtt[Enum_HeroBattleAtt.Attack];
            // Upgrading attack adds 1 to Attack and takes the RestUPAttack counter from 1 to 0, so
            // the second visit no longer offers the button.
            play.Do("click Btn_UPAttack");
            Assert.Equal(attack + 1, G.C_PlayerData.Hero.heroSaveData.m_HeroBatleAtt[Enum_HeroBattleAtt.Attack]);
            Assert.Equal(0, G.C_PlayerData.Hero.heroSaveData.m_HeroMazeAtt[Enum_HeroMazeAtt.RestUPAttack]);
            play.Do("click Btn_GoOn");
            // NowLayer is set back to 0 before entering another area as the rest site.
            G.C_PlayerData.Maze.mazeMapData.NowLayer = 0;
            play.Enter(5);
            screen = play.Show();
            Assert.DoesNotContain("[Btn_UPAttack]", screen);
            // Removing one card at the rest site takes the RestRemoveCard counter from 2 to 1.
            play.Do("click Btn_RemoveCard", "click CardRemovePrefab(Clone) 1", "click Btn_OK");
            Assert.Equal(1, G.C_PlayerData.Hero.heroSaveData.m_HeroMazeAtt[Enum_HeroMazeAtt.RestRemoveCard]);
        }

        [Fact]
        public void AreaRewardsAreTakenOrPassed()
        {
            using Play play = Maze();
            // Area 6 is a treasure area. The listener captures the AreaAwardData sent in the UI
            // message, so the asserts can compare against the exact rolled rewards.
            play.Enter(6);
            AreaAwardData award = default;
            G.C_MsgEvent.AddMsgListener(Enum_EvenKey.UI, p => { if (p.Key == "AreaAward") award = (AreaAwardData)p.Values; });
            string screen = play.Do("click Btn_GetTreasure", "show");
            Assert.Contains("UIAward", screen);
            int gold = Gold, deck = Deck;
            // The clicks take the gold, pass on the HP option, take the treasure and open the card
            // choice.
            play.Do("click Btn_Gold", "click Btn_PassHp", "click Btn_Treasure", "click Btn_Cards");
            Assert.Equal(gold + award.Gold, Gold);
            Assert.True(G.C_PlayerData.Trea.Dic_TreasureDeskData.ContainsKey(award.Treasure[0]));
            // The card choice offers three cards. Clicking the second one appends award.Cards[1]
            // as the deck's last card.
            Assert.Equal(3, play.Show().Split('\n').Count(l => l.Contains("[CardPrefab(Clone)")));
            play.Do("click CardPrefab(Clone) 2");
            Assert.Equal(deck + 1, Deck);
            Assert.Equal(award.Cards[1].CardCfgId, G.C_PlayerData.Desk.Dic_CardsDeskData.Values.Last().CardCfgId);
            screen = play.Show();
            // Once every reward is handled, the award panel closes and the area's reward button
            // disappears.
            Assert.DoesNotContain("UIAward", screen);
            Assert.DoesNotContain("Btn_GetTreasure", screen);
            play.Do("click Btn_GoOn");
            Assert.Contains("UIMaze_Map", play.Show());
        }

        [Fact]
        public void TheLastLayerFinishesTheIsland()
        {
            using Play play = Maze();
            int island = G.C_TempData.str_MainCity.SeletLandId;
            // Exactly one area sits on the last row (Y = MapMaxLayer - 1). It is opened, and every
            // other area is marked finished.
            MazeArea boss = Play.Areas().Single(a => a.Tile.Y == G.C_PlayerData.Maze.mazeMapData.MapMaxLayer - 1);
            foreach (MazeArea a in Play.Areas()) a.AreaState = a == boss ? MazeAreaState.Activate : MazeAreaState.Finish;
            // The last area is turned into treasure area 6, so finishing it needs no fight.
            boss.AreaId = 6;
            boss.AreaType = MazeAreaType.Treasure;
            // Reloading scene 3 redraws the map from the edited data. The click index is 1-based,
            // which is why it adds 1.
            G.C_Scene.LoadScene(3);
            play.Do("wait 0.5");
            play.Do("click m_MazeArea(Clone) " + (Play.Areas().ToList().IndexOf(boss) + 1), "click Btn_GoOn");
            Assert.Contains("UIMainCity_UI", play.Show());
            // Finishing the island deletes the maze save and returns to the city. The city save
            // marks the island as finished.
            Assert.False(play.Saved("SaveMaze"));
            CityMapData city = JsonConvert.DeserializeObject<CityMapData>(play.Save("SaveCity"));
            Assert.Equal(CityIsLandState.Finish, city.List_CityIsLand[island].IsLandState);
            // The island that is selected next is on layer 2 of the level config.
            Assert.Equal(2, G.C_CfgData.DataCfg_Level[G.C_TempData.str_MainCity.SeletLandId].Layer);
        }

        [Fact]
        public void TheDeckEditorUpgradesRemovesTransformsCopiesAndSetsFirst()
        {
            using Play play = Maze();
            // Area 7 gives the deck editor a running event to work inside. The editor test below
            // captures the first card's id and config id to follow that card through each edit.
            play.Enter(7);
            CardData First() => G.C_PlayerData.Desk.Dic_CardsDeskData.Values.First();
            int deck = Deck, id = First().CardId, cfg = First().CardCfgId;
            // Opens the card editor and sends the edit mode as the CardUpDesk message key. Modes 1
            // and 4 list cards as CardRemovePrefab and the others as CardPrefab, and it then picks
            // the first card and confirms.
            void Edit(int key, string confirm = "click Btn_OK")
            {
                G.C_UI.ShowUIForms("UIMaze_CardUpDesk");
                G.C_MsgEvent.SendMessage(Enum_EvenKey.CardUpDesk, new KeyValuesUpdate(key.ToString(), 0));
                play.Do("wait 0.5", key == 1 || key == 4 ? "click CardRemovePrefab(Clone) 1" : "click CardPrefab(Clone) 1", confirm);
            }
            // Browses the deck viewer once and closes it. Do requires that none of these clicks
            // prints anything.
            play.Do("click btn_Desk", "click CardPrefab(Clone) 1", "click Btn_Closed", "click Btn_Ok");
            // Mode 0 closed with Btn_Closed leaves the card as it was. Confirmed with Btn_OK, it
            // adds 20000 to the config id.
            Edit(0, "click Btn_Closed");
            Assert.Equal(cfg, First().CardCfgId);
            Edit(0);
            Assert.Equal(cfg + 20000, First().CardCfgId);
            // Mode 4 adds a copy at the end of the deck with the upgraded config id, so the deck
            // grows by one.
            Edit(4);
            Assert.Equal(deck + 1, Deck);
            Assert.Equal(cfg + 20000, G.C_PlayerData.Desk.Dic_CardsDeskData.Values.Last().CardCfgId);
            // Mode 2 sets Frist to 1 on the chosen card.
            Edit(2);
            Assert.Equal(1, First().Frist);
            // Mode 3 keeps the card's id but gives it a config id from area 7's CardsAward list,
            // or from that list plus 20000.
            Edit(3);
            Assert.Equal(id, First().CardId);
            Assert.Contains(First().CardCfgId, G.C_CfgData.DataCfg_MazeArea[7].CardsAward.Concat(G.C_CfgData.DataCfg_MazeArea[7].CardsAward.Select(c => c + 20000)));
            // Mode 1 removes the card by id. The deck goes back to its starting size after the
            // copy added one card.
            Edit(1);
            Assert.False(G.C_PlayerData.Desk.Dic_CardsDeskData.ContainsKey(id));
            Assert.Equal(deck, Deck);
        }
    }
}
