/*
 * Plays whole battles through the player's text commands (clicks, typing, drags, hovers, waits)
 * and checks the shared game state and the printed screen after each step. Fight builds each
 * battle: it starts a new run from a fixed seed text, can plant a treasure and cards that are
 * drawn first into the saved run, and then enters a maze fight area. Player and Enemy read the two
 * sides from the battle data, and Units filters the spawned units by side. Drag and At turn a hand
 * card and a field spot into a drag command. Several tests change config tables or battle
 * attributes between commands to force one case.
 */
using System.Linq;
using UnityEngine;
using WELRINOR;
using Xunit;
using G = WELRINOR.Game;

namespace Game.Tests
{
    public class BattleTests
    {
        /// <summary>A fight in the maze's first fight area; the cards given are drawn first.</summary>
        static Play Fight(int areaId = 1, int gameMod = 1, int treasure = 0, params int[] firstCards)
        {
            // The game mode passed here decides which buttons appear:
            // TheDebugButtonsShowOnlyInDevelopment uses 0 to get btn_Win, while the default 1
            // hides it.
            Play play = new Play(gameMod);
            // The text 1 typed into InpuText after Btn_SetSeed gives every fight the same run to
            // start from.
            play.Do("click btn_NewGame", "click Btn_SetSeed", "type InpuText 1", "click Btn_OK", "click Btn_Start", "click btn_Start");
            // The treasure goes into the saved treasure table before the fight is entered, so the
            // battle starts with it; Dictionary.Add throws if the run already holds that treasure
            // id.
            if (treasure != 0) G.C_PlayerData.Trea.Dic_TreasureDeskData.Add(treasure, 1);
            foreach (int card in firstCards)
            {
                // Each planted card takes the hero's next card id and advances the counter, so it
                // cannot collide with an id already in the deck dictionary.
                int id = G.C_PlayerData.Hero.heroSaveData.m_CardCreatId++;
                G.C_PlayerData.Desk.Dic_CardsDeskData.Add(id, new CardData { CardId = id, CardCfgId = card, Frist = 1 });
            }
            play.Enter(areaId);
            return play;
        }

        /// <summary>
        /// Index 1 of List_Player is our side and index 0 the enemy; Units uses the matching Carp
        /// values, 1 for ours and -1 for the monsters.
        /// </summary>
        static BattlePlayer Player => G.C_TempData.Battle.List_Player[1];
        static BattlePlayer Enemy => G.C_TempData.Battle.List_Player[0];
        /// <summary>
        /// Keeps only entities typed as Unit, so other EntityBaseData objects on the field are not
        /// counted.
        /// </summary>
        static EntityBaseData[] Units(int carp) => Play.Find<EntityBaseData>().Where(u => u.Carp == carp && u.Type == Enum_UnitType.Unit).ToArray();
        /// <summary>The drag command that plays the hand card of that config id at screen point x,y.</summary>
        static string Drag(int cfg, int x, int y) =>
            $"drag CardPrefab(Clone) {System.Array.FindIndex(Play.Find<DragableCard>(), c => c.CfgId == cfg) + 1} {x} {y}";
        /// <summary>The screen point over a place on the field (the camera's rule; the field is offset by (-13, 0, -2)).</summary>
        static (int, int) At(Vector3 local) => ((int)(960 + 60 * (local.x - 13 + 1)), (int)(540 + 60 * (local.z - 2 - 2.5f)));
        /// <summary>
        /// At is evaluated twice on the same point. The +1 and -2.5 terms match the stub camera's
        /// rule when the camera's x is -1 and its z plus height is 2.5. For local (0, 0, 0): x =
        /// 960 + 60 × (0 - 13 + 1) = 240 and y = 540 + 60 × (0 - 2 - 2.5) = 270.
        /// </summary>
        static string Drag(int cfg, Vector3 local) => Drag(cfg, At(local).Item1, At(local).Item2);

        [Fact]
        public void AFightStartsWithBothSidesWallsAndHands()
        {
            using Play play = Fight();
            // The number of monsters must equal the monster list of the team the maze sent us
            // into.
            Cfg_Teams team = G.C_CfgData.DataCfg_Teams[G.C_PlayerData.Maze.mazeMapData.NowIntoTeam];
            Assert.Equal(team.Monster.Length, Units(-1).Length);
            // 900 is a new hero's full wall HP. The enemy wall takes its HP from entry 1 of the
            // map's MonterHp.
            Assert.Equal(900, Player.M_HeroUnderFireData.Hp);
            Assert.Equal(G.C_CfgData.DataCfg_MazeMap[G.C_PlayerData.Maze.mazeMapData.MapId].MonterHp[1], Enemy.M_HeroUnderFireData.Hp);
            // The opening hand holds four cards and mana caps at 3, and the screen must show the
            // same values: four card objects and "Mana: 3/3".
            Assert.Equal(4, Player.M_List_Cards_Hand.Count);
            Assert.Equal(3, Player.M_ManaMax);
            string screen = play.Show();
            Assert.Contains("PlayerWall (ours) HP 900/900", screen);
            Assert.Contains("Mana: 3/3", screen);
            Assert.Equal(4, Play.Find<DragableCard>().Length);
        }

        [Fact]
        public void PlayingACardSpawnsItsUnitsAndPaysItsMana()
        {
            using Play play = Fight(firstCards: new[] { 1002, 1017 });
            // A drop at screen y 100 is off the field, so the card is not played: mana stays 3 and
            // the hand keeps 4.
            play.Do(Drag(1002, 1100, 100));
            Assert.Equal((3, 4), (Player.M_Mana, Player.M_List_Cards_Hand.Count));
            play.Do(Drag(1002, 1100, 540));
            // Dropped on the field, card 1002 spawns two of our units and costs 2 mana (3 → 1),
            // leaving 3 cards in hand.
            Assert.Equal(2, Units(1).Length);
            Assert.Equal((1, 3), (Player.M_Mana, Player.M_List_Cards_Hand.Count));
            Assert.Contains("Mana: 1/3", play.Show());
            // With 1 mana left, card 1017 cannot be played. The screen shows the not-enough-mana
            // text and the hand still holds 3 cards.
            string screen = play.Do(Drag(1017, 1100, 540), "show");
            Assert.Contains("TextPrefab(Clone): 法力不足", screen);
            Assert.Equal(3, Player.M_List_Cards_Hand.Count);
        }

        [Fact]
        public void HoverShowsTipsAndSortsTheHand()
        {
            using Play play = Fight();
            // The card object is kept, not its index. Hovering re-sorts the hand, so the exit
            // command looks up the card's position again.
            DragableCard second = Play.Find<DragableCard>()[1];
            play.Do("enter CardPrefab(Clone) 2");
            Assert.Equal(1.2f, second.transform.localScale.x, 2);
            Assert.True(second.GetComponent<CardItem>().CardTipPanel_R.gameObject.activeSelf);
            play.Do("exit CardPrefab(Clone) " + (System.Array.IndexOf(Play.Find<DragableCard>(), second) + 1));
            Assert.Equal(1f, second.transform.localScale.x, 2);
            // Hovering the deck shows its count, and hovering the treasure shows its tip text.
            // Leaving the treasure must remove the UITouchNotile tip from the screen.
            string screen = play.Do("enter HeroDesk", "show");
            Assert.Contains("deskCount: " + Player.M_List_Cards_Desk.Count, screen);
            screen = play.Do("enter TreaShow(Clone)", "show");
            Assert.Contains("text: 战士之心 / 战斗开始抽4张牌", screen);
            Assert.DoesNotContain("UITouchNotile", play.Do("exit TreaShow(Clone)", "show"));
        }

        [Fact]
        public void TheFightRunsOnItsOwn()
        {
            using Play play = Fight();
            // Records a monster's position before waiting. After 10 s we must have drawn a fifth
            // card and max mana must have risen to 4. The monster must have moved toward smaller
            // x, which is our side.
            Vector3 goblin = Units(-1)[0].transform.localPosition;
            play.Do("wait 10");
            Assert.Equal(5, Player.M_List_Cards_Hand.Count);
            Assert.Equal(4, Player.M_ManaMax);
            Assert.True(Units(-1)[0].transform.localPosition.x < goblin.x);
            Assert.True(Enemy.M_List_Cards_Hand.Count + Enemy.M_List_Cards_Desk.Count < G.C_CfgData.DataCfg_Teams[G.C_PlayerData.Maze.mazeMapData.NowIntoTeam].Scroll_1.Length + 2);
            // After 30 more seconds the enemy must have damaged our wall.
            play.Do("wait 30");
            Assert.True(Player.M_HeroUnderFireData.Hp < 900);
        }

        [Fact]
        public void DiscoveryAddsTheChosenCardToTheHand()
        {
            using Play play = Fight(firstCards: new[] { 1009 });
            // Card 1009 opens a discovery panel and pauses the battle.
            string screen = play.Do(Drag(1009, 1100, 540), "show");
            Assert.True(G.C_TempData.Battle.Pause);
            Assert.Contains("UIBattle_Discovery", screen);
            // Btn_Hide toggles the panel: the first click hides the card panel and the second
            // brings it back before the choice.
            play.Do("click Btn_Hide");
            Assert.DoesNotContain("CardPanel", play.Show());
            play.Do("click Btn_Hide");
            int chosen = Play.Find<TouchCardDiscovery>()[1].GetComponent<CardItem>().CardCfgId;
            // The clone index counts the hand's cards first. Length + 2 therefore picks the second
            // discovery card, the same one read from TouchCardDiscovery[1].
            play.Do("click CardPrefab(Clone) " + (Play.Find<DragableCard>().Length + 2));
            // Choosing resumes the battle and appends the card to the end of the hand, with a card
            // object made for it.
            Assert.False(G.C_TempData.Battle.Pause);
            Assert.Equal(chosen, Player.M_List_Cards_Hand.Last().CfgId);
            Assert.Contains(chosen, Play.Find<DragableCard>().Select(c => c.CfgId));
        }

        [Fact]
        public void WinningKeepsTheWallHpAndGoesBackToTheMaze()
        {
            using Play play = Fight(firstCards: new[] { 1001 });
            // The enemy wall has only 10 HP, so card 1001 dropped at screen x 1500 ends the fight.
            // Our wall is read after the drop, because the fight can still change it from 777.
            Enemy.M_HeroUnderFireData.Hp = 10;
            Player.M_HeroUnderFireData.Hp = 777;
            play.Do(Drag(1001, 1500, 540));
            int wall = Player.M_HeroUnderFireData.Hp;
            play.Do("wait 4");
            // Scene 3 is the maze scene in the player's scene table. The hero's saved HP must
            // equal the wall's HP at the end, and NowIntoTeam must be reset to 0.
            Assert.Equal(3, G.C_Scene.SceneId);
            Assert.Equal(wall, G.C_PlayerData.Hero.heroSaveData.m_HeroHp);
            Assert.Equal(0, G.C_PlayerData.Maze.mazeMapData.NowIntoTeam);
            string screen = play.Show();
            Assert.Contains($"HPVal: {wall}/900", screen);
            Assert.Contains("[Btn_GetTreasure]", screen);
        }

        [Fact]
        public void TheDebugButtonsShowOnlyInDevelopment()
        {
            // In the default mode the screen has no btn_Win. In mode 0, clicking it wins, and
            // after 1.5 s the game is back in scene 3.
            using (Play demo = Fight())
                Assert.DoesNotContain("btn_Win", demo.Show());
            using Play dev = Fight(gameMod: 0);
            dev.Do("click btn_Win", "wait 1.5");
            Assert.Equal(3, G.C_Scene.SceneId);
        }

        [Fact]
        public void DamageCountsShieldThenCrit()
        {
            using Play play = Fight(firstCards: new[] { 1025, 1025 });
            // Attack is set to 0 so card 1025 deals only its base damage. With 10 shield the hit
            // removes all of the shield and 5 HP, so the hit is 15. With crit at 100 the next hit
            // takes 30 HP, twice the 15.
            Player.M_Dic_AttBatle[Enum_HeroBattleAtt.Attack] = 0;
            Enemy.M_HeroUnderFireData.Shield = 10;
            int hp = Enemy.M_HeroUnderFireData.Hp;
            play.Do(Drag(1025, 1500, 540));
            Assert.Equal((0, hp - 5), (Enemy.M_HeroUnderFireData.Shield, Enemy.M_HeroUnderFireData.Hp));
            Player.M_Dic_AttBatle[Enum_HeroBattleAtt.Crit_Unit] = 100;
            play.Do(Drag(1025, 1500, 540));
            Assert.Equal(hp - 5 - 30, Enemy.M_HeroUnderFireData.Hp);
        }

        [Fact]
        public void DeathAndKillTriggersFire()
        {
            using Play play = Fight(2, treasure: 125, firstCards: new[] { 1001 });
            Play.Find<EntityTriggerData>().Single(t => t.GetComponent<EntityBaseData>().CfgId == 425).TriggerDialogue.Add(1);
            EntityBaseData victim = Units(-1)[0];
            victim.GetComponent<EntityUnderFireData>().Hp = 1;
            int goblins = Units(-1).Count(u => u.CfgId == 111);
            play.Do(Drag(1001, victim.transform.localPosition), "wait 1");
            // The dead unit compares as false once it is destroyed. More units with config 111
            // must appear, mana must stay above 3 - 2, and the dialogue line must show.
            Assert.False(victim);
            Assert.True(Units(-1).Count(u => u.CfgId == 111) > goblins);
            Assert.True(Player.M_Mana > 3 - 2);
            Assert.Contains("Des: 谁敢闯入我的领地!", play.Show());
        }

        [Fact]
        public void PartsThatStayAfterDeathOutliveTheirUnit()
        {
            using Play play = Fight(firstCards: new[] { 1002 });
            // Config edits give entity 101 two sub-entities of config 400 that stay after death
            // (DeadUp 1). Killing one of our two units must leave one unit and the same number of
            // parts.
            G.C_CfgData.DataCfg_Entity[101].SubEntity = new[] { 400, 400 };
            G.C_CfgData.DataCfg_Entity[400].DeadUp = 1;
            play.Do(Drag(1002, 1100, 540));
            int parts = Play.Find<EntityBaseData>().Count(u => u.CfgId == 400);
            Units(1)[0].GetComponent<EntityUnderFireData>().Hp = 0;
            play.Do("wait 1");
            Assert.Single(Units(1));
            Assert.Equal(parts, Play.Find<EntityBaseData>().Count(u => u.CfgId == 400));
        }

        [Fact]
        public void DrawingOrStealingFromAnEmptyDeckGivesTheBaseCardAtItsSetCost()
        {
            using Play play = Fight(firstCards: new[] { 1006, 1006 });
            // Both decks are emptied before card 1006 draws (Attack_Val_2 100) or, with AttackType
            // 207, steals. The card received is the drawing or robbed side's base card, with
            // AddCost equal to minus its cost, so it costs 0.
            Player.M_List_Cards_Desk.Clear();
            G.C_CfgData.DataCfg_Entity[206].Attack_Val_2 = 100;
            play.Do(Drag(1006, 1100, 540));
            Assert.Equal((Player.M_BaseCard, -G.C_CfgData.DataCfg_Card[Player.M_BaseCard].Cost), (Player.M_List_Cards_Hand.Last().CfgId, Player.M_List_Cards_Hand.Last().AddCost));
            Enemy.M_List_Cards_Desk.Clear();
            G.C_CfgData.DataCfg_Entity[206].AttackType = 207;
            play.Do(Drag(1006, 1100, 540));
            Assert.Equal((Enemy.M_BaseCard, -G.C_CfgData.DataCfg_Card[Enemy.M_BaseCard].Cost), (Player.M_List_Cards_Hand.Last().CfgId, Player.M_List_Cards_Hand.Last().AddCost));
        }

        [Fact]
        public void GivingTheHandAwayKeepsTheHandLayoutWorking()
        {
            using Play play = Fight(firstCards: new[] { 1006 });
            // AttackType 206 with Attack_Val_1 -2 makes card 1006 give the hand away. Ten seconds
            // of hand layout afterwards must log no error.
            G.C_CfgData.DataCfg_Entity[206].AttackType = 206;
            G.C_CfgData.DataCfg_Entity[206].Attack_Val_1 = -2;
            play.Do(Drag(1006, 1100, 540), "wait 10");
            Assert.Empty(StandIn.Errors);
        }

        [Fact]
        public void CostAttributesChangeWhatACardTakes()
        {
            using Play play = Fight(firstCards: new[] { 1002 });
            // Cost_Minion_Card -1 lowers card 1002's cost from 2 to 1, so 3 - 1 = 2 mana remains.
            Player.M_Dic_AttBatle[Enum_HeroBattleAtt.Cost_Minion_Card] = -1;
            play.Do(Drag(1002, 1100, 540));
            Assert.Equal(2, Player.M_Mana);
        }

        [Fact]
        public void TheHandDrawsEveryTenSecondsUpToItsLimit()
        {
            using Play play = Fight();
            play.Do("wait 10");
            Assert.Equal(5, Player.M_List_Cards_Hand.Count);
            // At 5 cards, the -5 limit attribute makes the hand full. The draw at the 20 s mark is
            // refused with the hand-full text instead.
            Player.M_Dic_AttBatle[Enum_HeroBattleAtt.MaxNum_HandsCard] = -5;
            play.Do("wait 9");
            Assert.Equal(5, Player.M_List_Cards_Hand.Count);
            Assert.Contains("TextPrefab(Clone): 手牌已满", play.Show());
        }

        [Fact]
        public void TheAiPlaysAnAffordableCardEachSecond()
        {
            using Play play = Fight();
            // Zero-cost cards are removed and mana is drained, so the AI can afford nothing for a
            // second. Giving it 10 mana makes it play one card in the next second and spend mana.
            Enemy.M_List_Cards_Hand.RemoveAll(c => G.C_CfgData.DataCfg_Card[c.CfgId].Cost == 0);
            Enemy.M_Mana = 0;
            int hand = Enemy.M_List_Cards_Hand.Count;
            play.Do("wait 1");
            Assert.Equal(hand, Enemy.M_List_Cards_Hand.Count);
            Enemy.M_Mana = 10;
            play.Do("wait 1");
            Assert.Equal(hand - 1, Enemy.M_List_Cards_Hand.Count);
            Assert.True(Enemy.M_Mana < 10);
        }
    }
}
