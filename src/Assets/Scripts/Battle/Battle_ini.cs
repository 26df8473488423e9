/*
 * Holds plain setup records for a battle (units, cards, effects, events, scores and experience)
 * and builds the opening state from saved player data and team configuration. IniBattleData reads
 * the current maze team id and lays both teams out on a grid. It fills the two wall units, then
 * writes class, base card, battle attributes and a shuffled deck into the temporary battle data,
 * with slot 1 for the player side and slot 0 for the monster side. Teams_Player and Teams_Monster
 * stay null until it runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace WELRINOR
{
    /// <summary>
    /// Spawn request for one unit; IniBattleData sets Carp to 1 for player units and to -1 for
    /// monster units.
    /// </summary>
    public class UnitIniData
    {
        public UnitIniData()
        {
        }

        public int UnitId_Cfg = 0;
        public Vector3 pos = new Vector3();
        public Enum_UnitSpawnType UnitSpawnType;
        public Enum_UnitBattle UnitBattle;
        public int Carp = 0;
        /// <summary>
        /// Each instance gets its own list, so units never share waypoints; IniBattleData adds one
        /// straight-ahead target on the unit's own row.
        /// </summary>
        public List<UnityEngine.Vector3> moveTargetPos = new List<Vector3>();
        public bool AutoAttack = true;
        public List<UnityEngine.Vector3> AttackTargetPos = new List<Vector3>();
        public int moveTargetUnit = 0;
        public EntityUnderFireData PantUnderFire = null;
        public bool World = false;
        public bool Jump = false;
        public bool NoTargetAttack = false;
        public int ShakeCameraLevel = 0;
        public int RotateCarp_Y = 0;
        public int Rotate_X = 0;
        public int AddHp = 0;
        public int AddHpMax = 0;
        public int AddAttack = 0;
        public int AddSteal = 0;
        public int AddAmmo = 0;
        public int AddCrit = 0;
        public int AddTime = 0;
        public int AddUnitSub = 0;
        public int AddRandType = 0;
        public int AddRandVal = 0;
    }
    public class BattleCardIniData
    {
        public BattleCardIniData()
        {
        }
        public int UId = 0;
        public int CfgId = 0;
        public int Type = 0;
        public int Frist = 0;
        public int Bless = 0;
        public int Carp = 0;
        public Vector3 pos = new Vector3();
        public int AddHp = 0;
        public int AddAttack = 0;
        public int AddCost = 0;
        public bool Trigger = false;

        /// <summary>
        /// Copies every field except Carp, which takes CarpId instead; pos is a Vector3 value, so
        /// the copy holds its own position.
        /// </summary>
        public BattleCardIniData CopyData(int CarpId)
        {
            return new BattleCardIniData { UId = UId, CfgId = CfgId, Type = Type, Carp = CarpId, pos = pos, AddHp = AddHp, AddAttack = AddAttack, AddCost = AddCost, Trigger = Trigger,Frist=Frist,Bless=Bless };
        }
    }
    public class EffectIniData
    {
        public EffectIniData()
        {
        }
        public int Type;
        public int Id;
        public float Time;
        public Vector3 Start;
        public Vector3 Target;
    }
    public struct EvenData
    {
        public int _Type;
        public int _UnitId;
        public int _Carp;
        public Enum_UnitType _UnitType;
        public int _UnitClass;
        public int _CfgId;
        public BattleCardIniData _CardIniData;
        /// <summary>
        /// Only type is required; every other field defaults to zero, Unknown or null when left
        /// out.
        /// </summary>
        public EvenData(int type, int unitId = 0, int carp = 0, Enum_UnitType unitType = Enum_UnitType.Unknown, BattleCardIniData cardIniData = null, int unitClass = 0, int CfgId = 0)
        {
            _Type = type;
            _UnitId = unitId;
            _Carp = carp;
            _UnitType = unitType;
            _UnitClass = unitClass;
            _CardIniData = cardIniData;
            _CfgId = CfgId;
        }
    }

    public struct ScoreData
    {
        /// <summary>
        /// Chaining to this() zero-initialises every field before the body assigns them.
        /// </summary>
        public ScoreData(int _id, int _Count) : this()
        {
            id = _id; Count = _Count;
        }

        public int id;
        public int Count;
    }
    public struct ExpData
    {
        public ExpData(int _id, int _OldExp, int _AddExp) : this()
        {
            id = _id; OldExp = _OldExp; AddExp = _AddExp;
        }

        public int id;
        public int OldExp;
        public int AddExp;

    }
    public class BattleIniData
    {
        public BattleIniData()
        {
        }

        public int BattleId = 0;
        public UnitIniData WallHp_Player = new UnitIniData();
        public UnitIniData WallHp_Monster = new UnitIniData();

        /// <summary>
        /// Both team lists stay null until IniBattleData runs, and each call replaces them with new
        /// lists.
        /// </summary>
        public List<UnitIniData> Teams_Player;
        public List<UnitIniData> Teams_Monster;

        public void IniBattleData()
        {

            // The maze's current team id serves as the battle id and as the key into DataCfg_Teams
            // below.
            BattleId = Game.C_PlayerData.Maze.mazeMapData.NowIntoTeam;

            Teams_Player = new List<UnitIniData>();
            Teams_Monster = new List<UnitIniData>();
            // Team slots form columns of 11: the quotient of a slot index picks the column, and
            // the remainder picks a row, half a unit apart.
            int X_Line = 11;
            float Y_Heng = 4.5f;

            Cfg_Teams CfgTeams = Game.C_CfgData.DataCfg_Teams[BattleId];

            for (int i = 0; i < CfgTeams.Player.Length; i++)
            {
                // Empty slots are skipped but keep their index, so gaps in the config leave gaps
                // in the formation.
                if (CfgTeams.Player[i] == 0)
                {
                    continue;
                }
                UnitIniData uid = new UnitIniData();
                uid.UnitId_Cfg = CfgTeams.Player[i];
                // Example: slot 13 lands in column 1 and row 2, so x = Battle_MinLong + 2 and z =
                // Battle_MinLayer + 1; integer division keeps x whole.
                uid.pos = new Vector3(i / X_Line + ConstPro.Battle_MinLong + 1, 0, (i % X_Line) / 2f + ConstPro.Battle_MinLayer);
                uid.Carp = 1;
                // Each player unit marches along its own row toward x = 20.
                uid.moveTargetPos.Add(new Vector3(20, 0, uid.pos.z));

                Teams_Player.Add(uid);
            }

            // The player's wall is built from the saved hero: wall config id plus current and
            // maximum HP, placed at the player's edge mid-row.
            WallHp_Player.UnitSpawnType = Enum_UnitSpawnType.Hero;
            WallHp_Player.UnitBattle = Enum_UnitBattle.Normal;
            WallHp_Player.UnitId_Cfg = Game.C_PlayerData.Hero.heroSaveData.m_HeroWallId;
            WallHp_Player.Carp = 1;
            WallHp_Player.UnitBattle = Enum_UnitBattle.Attack;
            WallHp_Player.AddHp = Game.C_PlayerData.Hero.heroSaveData.m_HeroHp;
            WallHp_Player.AddHpMax = Game.C_PlayerData.Hero.heroSaveData.m_HeroHpMax;
            WallHp_Player.pos = new Vector3(ConstPro.Battle_MinLong, 0, Y_Heng);

            // Slot 1 of List_Player holds the player side's battle state; slot 0 holds the monster
            // side's.
            Game.C_TempData.Battle.List_Player[1].M_Class = Game.C_CfgData.DataCfg_Hero[Game.C_PlayerData.Hero.heroSaveData.m_HeroId].Class;

            Game.C_TempData.Battle.List_Player[1].M_BaseCard = Game.C_PlayerData.Hero.heroSaveData.m_BaseCard;
            foreach (var att in Game.C_PlayerData.Hero.heroSaveData.m_HeroBatleAtt)
            {
                Game.C_TempData.Battle.List_Player[1].M_Dic_AttBatle.Add(att.Key, att.Value);
            }

            //抓卡预处理
            List<BattleCardIniData> list_Frist = new List<BattleCardIniData>();
            // Cards with Frist == 1 are held apart so they can go on top after the shuffle; all
            // other cards go straight into the deck.
            foreach (var card in Game.C_PlayerData.Desk.Dic_CardsDeskData)
            {
                BattleCardIniData iniData = new BattleCardIniData();
                iniData.CfgId = card.Value.CardCfgId;
                iniData.Type = Game.C_CfgData.DataCfg_Card[iniData.CfgId].Type;
                iniData.Carp = 1;
                iniData.Frist = card.Value.Frist;   
                iniData.Bless = card.Value.Bless;
                if (card.Value.Frist==1)
                {
                    list_Frist.Add(iniData);
                }
                else
                {
                    Game.C_TempData.Battle.List_Player[1].M_List_Cards_Desk.Add(iniData);
                }
                
            }
            // Only the non-Frist cards are shuffled here; the list that RandomList returns
            // replaces the deck.
            Game.C_TempData.Battle.List_Player[1].M_List_Cards_Desk = Game.C_RandSeed.RandomList(Game.C_TempData.Battle.List_Player[1].M_List_Cards_Desk);
            // Each Frist card is inserted at index 0, so they end on top in reverse order:
            // collecting A then B gives B, A, then the shuffled rest.
            for (int i = 0; i < list_Frist.Count; i++)
            {
                Game.C_TempData.Battle.List_Player[1].M_List_Cards_Desk.Insert(0, list_Frist[i]);
            }


            for (int i = 0; i < CfgTeams.Monster.Length; i++)
            {
                if (CfgTeams.Monster[i] == 0)
                {
                    continue;
                }
                UnitIniData uid = new UnitIniData();
                uid.UnitId_Cfg = CfgTeams.Monster[i];
                // Monsters mirror the player layout from the far corner: slot 13 gives x =
                // Battle_MaxLong - 2 and z = Battle_MaxLayer - 1.
                uid.pos = new Vector3(ConstPro.Battle_MaxLong - i / X_Line - 1, 0, ConstPro.Battle_MaxLayer - (i % X_Line) / 2f);
                uid.Carp = -1;
                // Monster units march back along their rows toward x = 6.
                uid.moveTargetPos.Add(new Vector3(6, 0, uid.pos.z));

                Teams_Monster.Add(uid);
            }
            Game.C_TempData.Battle.List_Player[0].M_Class = CfgTeams.Class;

            // The monster side gets the upgraded base card once the hero's game level reaches
            // BaseCardLevel; an equal level counts.
            if (Game.C_PlayerData.Hero.heroSaveData.m_GameHeroLevel >= CfgTeams.BaseCardLevel)
            {
                Game.C_TempData.Battle.List_Player[0].M_BaseCard = CfgTeams.BaseCardUp;
            }
            else
            {
                Game.C_TempData.Battle.List_Player[0].M_BaseCard = CfgTeams.BaseCard;
            }

            // Monsters get every battle attribute from 0 through Battle_Hero_AttMax inclusive,
            // each set to 0, instead of hero values.
            for (int i = 0; i <= ConstPro.Battle_Hero_AttMax; i++)
            {
                Game.C_TempData.Battle.List_Player[0].M_Dic_AttBatle.Add((Enum_HeroBattleAtt)i, 0);
            }

            WallHp_Monster.UnitSpawnType = Enum_UnitSpawnType.Hero;
            WallHp_Monster.UnitId_Cfg = CfgTeams.WallId;
            WallHp_Monster.Carp = -1;
            // Monster wall HP comes from the current maze map's per-layer table, indexed by
            // NowLayer, and starts full because the max copies it.
            WallHp_Monster.AddHp = Game.C_CfgData.DataCfg_MazeMap[Game.C_PlayerData.Maze.mazeMapData.MapId].MonterHp[Game.C_PlayerData.Maze.mazeMapData.NowLayer];
            WallHp_Monster.AddHpMax = WallHp_Monster.AddHp;

            WallHp_Monster.UnitBattle = Enum_UnitBattle.Attack;
            WallHp_Monster.pos = new Vector3(ConstPro.Battle_MaxLong, 0, Y_Heng);

            // Scroll lists build the monster deck in tiers: Scroll_1 always, Scroll_2 from layer
            // 7, Scroll_3 from layer 14; zero ids are skipped.
            for (int i = 0; i < CfgTeams.Scroll_1.Length; i++)
            {
                if (CfgTeams.Scroll_1[i] == 0)
                {
                    continue;
                }
                BattleCardIniData cardsIniData = new BattleCardIniData();
                cardsIniData.CfgId = CfgTeams.Scroll_1[i];
                cardsIniData.Carp = -1;
                cardsIniData.Type = Game.C_CfgData.DataCfg_Card[cardsIniData.CfgId].Type;
                Game.C_TempData.Battle.List_Player[0].M_List_Cards_Desk.Add(cardsIniData);
            }


            // Example: at layer 10, Scroll_1 and Scroll_2 are added but Scroll_3 is not.
            if (Game.C_PlayerData.Maze.mazeMapData.NowLayer >= 7)
            {
                for (int i = 0; i < CfgTeams.Scroll_2.Length; i++)
                {
                    if (CfgTeams.Scroll_2[i] == 0)
                    {
                        continue;
                    }
                    BattleCardIniData cardsIniData = new BattleCardIniData();
                    cardsIniData.CfgId = CfgTeams.Scroll_2[i];
                    cardsIniData.Carp = -1;
                    cardsIniData.Type = Game.C_CfgData.DataCfg_Card[cardsIniData.CfgId].Type;
                    Game.C_TempData.Battle.List_Player[0].M_List_Cards_Desk.Add(cardsIniData);
                }
            }
            if (Game.C_PlayerData.Maze.mazeMapData.NowLayer >= 14)
            {
                for (int i = 0; i < CfgTeams.Scroll_3.Length; i++)
                {
                    if (CfgTeams.Scroll_3[i] == 0)
                    {
                        continue;
                    }
                    BattleCardIniData cardsIniData = new BattleCardIniData();
                    cardsIniData.CfgId = CfgTeams.Scroll_3[i];
                    cardsIniData.Carp = -1;
                    cardsIniData.Type = Game.C_CfgData.DataCfg_Card[cardsIniData.CfgId].Type;
                    Game.C_TempData.Battle.List_Player[0].M_List_Cards_Desk.Add(cardsIniData);
                }
            }

            // The whole monster deck is shuffled, with no cards held on top.
            Game.C_TempData.Battle.List_Player[0].M_List_Cards_Desk = Game.C_RandSeed.RandomList(Game.C_TempData.Battle.List_Player[0].M_List_Cards_Desk);

        }

    }
}
