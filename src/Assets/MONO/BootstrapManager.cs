/*
 * Runs one battle scene. On start it saves run data, builds the battle from BattleIniData, queues
 * every starting unit and treasure entity into UnitSpawnData, then queues a BattleRoundStart
 * event. Message listeners registered in Awake route card plays, discards, unit, bullet, effect
 * and camera requests into the shared spawn, effect, event and shake data. They also route win or
 * loss messages to the end-of-battle paths. Update drives a 10-second auto-discard timer and a
 * 1-second AI play flag while the battle is not paused. BattleEnd either saves and returns to the
 * table scene or, on the final layer, hands over to GameEnd, which scores the run, grants
 * experience and deletes the run's saves.
 */
using System.Collections.Generic;
using UnityEngine;
namespace WELRINOR
{
    /// <summary>
    /// 启动管理器（调用回合系统和卡片系统等）
    /// </summary>
    public class BootstrapManager : MonoBehaviour
    {
        /// <summary>
        /// Shared data objects assigned on the component. Spawn requests, effects, events grouped
        /// by type and camera shake state are appended to or written into them by the handlers and
        /// methods below.
        /// </summary>
        public UnitSpawnData UnitSpawnData;
        public EffectSpawnData EffectSpawnData;
        public EvenTriggerData EvenTriggerData;
        public ShakeCameraData ShakeCameraData;
        /// <summary>
        /// Seconds left before the next AutoDiscardHandCard event; it restarts at 10 each time it
        /// runs out, and the UI progress value is derived from it.
        /// </summary>
        private float cardDrawTime = 10;
        /// <summary>
        /// Seconds until the AI is next allowed to play a card; each time it reaches zero the
        /// AiPlayCard flag is raised and it restarts at 1.
        /// </summary>
        private float AiPlayCardTime = 1;

        /// <summary>
        /// Holds the battle's teams, walls and BattleId; IniBattleData must fill it before
        /// ShowAllBattleUnit or TreaTeamsEntityShow read it.
        /// </summary>
        BattleIniData _InstanceBattle = new BattleIniData();
        void Start()
        {
            // Maze and hero data are saved before the battle is built, so the state on entering
            // the fight is stored.
            Game.C_PlayerData.Maze.SaveMazeData(null);
            Game.C_PlayerData.Hero.SaveHeroSaveData(true);
            Debug.Log("当前种子=" + Game.C_RandSeed.Seed + " 战场队伍Id=" + Game.C_PlayerData.Maze.mazeMapData.NowIntoTeam);
            // Initialisation has to come first: ShowAllBattleUnit reads the teams, walls and
            // BattleId that this fills in.
            _InstanceBattle.IniBattleData();
            ShowAllBattleUnit();

            // The first round starts only after every starting unit and treasure entity has been
            // queued.
            AddEven(new EvenData(Enum_Even.BattleRoundStart));
        }
        /// <summary>
        /// Awake runs before Start, so every listener below is in place before the battle is built
        /// and the first round event is queued.
        /// </summary>
        void Awake()
        {
            Game.C_MsgEvent.AddMsgListener(Enum_EvenKey.UI, (p =>
            {
                if (p.Key == "Win")
                {
                    BattleEnd(1f);
                }
                if (p.Key == "Lose")
                {
                    GameEnd(false);
                }
            }));
            Game.C_MsgEvent.AddMsgListener(Enum_EvenKey.GameEnd, (p =>
            {
                // A Values of -1 goes through BattleEnd with a strong shake and a 3-second delay;
                // any other value ends the run through GameEnd(false).
                if ((int)p.Values == -1)
                {
                    // Shake is only added while Num is 3 or less; a request arriving while Num is
                    // above 3 is dropped rather than stacked.
                    if (ShakeCameraData.Num <= 3)
                    {
                        ShakeCameraData.Num += 90;
                        ShakeCameraData.Level = 2;
                    }
                    BattleEnd(3f);
                }
                else
                {
                    GameEnd(false);
                }
            }));
            Game.C_MsgEvent.AddMsgListener(Enum_EvenKey.Player, (p =>
            {
                // Once the battle has ended, card plays and discards from the player channel are
                // ignored.
                if (Game.C_TempData.Battle.GameEnd) return;
                if (p.Key == "CastSkill")
                {
                    UesCard((BattleCardIniData)p.Values);
                }
                if (p.Key == "DiscardCard")
                {
                    DiscardCard((BattleCardIniData)p.Values);
                }
            }));
            Game.C_MsgEvent.AddMsgListener(Enum_EvenKey.Bullet, (p =>
            {
                if (p.Key == "CreateBullet")
                {
                    // Bullets and units both arrive as UnitIniData and share the same spawn list.
                    UnitSpawnData.List_UnitSpawn.Add((UnitIniData)p.Values);
                }
            }));
            Game.C_MsgEvent.AddMsgListener(Enum_EvenKey.Unit, (p =>
            {
                if (p.Key == "CreateUnit")
                {
                    UnitSpawnData.List_UnitSpawn.Add((UnitIniData)p.Values);
                }
            }));
            Game.C_MsgEvent.AddMsgListener(Enum_EvenKey.Camera, (p =>
            {
                if (p.Key == "ShakeCamera")
                {
                    // Same cap as the game-end shake: each request adds 10 and sets the requested
                    // level, but only while Num is 3 or less.
                    if (ShakeCameraData.Num <= 3)
                    {
                        ShakeCameraData.Num += 10;
                        ShakeCameraData.Level = (int)p.Values;
                    }

                }
            }));
            Game.C_MsgEvent.AddMsgListener(Enum_EvenKey.Effect, (p =>
            {
                EffectSpawnData.List_EffectSpawn.Add((EffectIniData)p.Values);
            }));
            Game.C_MsgEvent.AddMsgListener(Enum_EvenKey.BattleEven, (p =>
            {
                // Events from other systems, such as UnitDead from AmmoSystem, are queued through
                // AddEven like local ones.
                AddEven((EvenData)p.Values);
            }));
        }

        private void Update()
        {
            // deltaTime is read before the pause check, but nothing changes while paused. Both
            // timers therefore freeze during pauses and after the battle ends, since BattleEnd and
            // GameEnd both set Pause.
            float _Time = Time.deltaTime;
            if (Game.C_TempData.Battle.Pause) return;
            cardDrawTime = cardDrawTime - _Time;
            AiPlayCardTime = AiPlayCardTime - _Time;
            // The AI timer resets to exactly 1 rather than carrying over the overshoot, so a late
            // frame does not shorten the next interval.
            if (AiPlayCardTime <= 0)
            {
                Game.C_TempData.Battle.AiPlayCard = true;
                AiPlayCardTime = 1;
            }
            // Progress runs from 0 toward 1 as the timer falls: with 2.5 seconds left, the UI gets
            // (10 - 2.5) / 10 = 0.75.
            Game.C_MsgEvent.SendMessage(Enum_EvenKey.DrawCardTime, new KeyValuesUpdate("DrawCardTime", (10f - cardDrawTime) / 10f));
            // At zero the hand is auto-discarded through the event queue, and the timer restarts
            // at a full 10 seconds.
            if (cardDrawTime <= 0)
            {
                AddEven(new EvenData(Enum_Even.AutoDiscardHandCard));
                cardDrawTime = 10;
            }

        }
        /// <summary>
        /// Plays a card. It spawns a unit for each entity id on the card and on its Bless card,
        /// each carrying the card's attack and hp bonuses plus one extra bonus chosen by Frist.
        /// Unless the card was triggered, it then queues PlayCard. For Carp 1 it charges mana and
        /// removes the card from the hand; for other Carp values it tells the UI about the AI play.
        /// </summary>
        private void UesCard(BattleCardIniData skillData)
        {
            Cfg_Card _CardData = Game.C_CfgData.DataCfg_Card[skillData.CfgId];
            List<int> _list = new List<int>();
            // Zero entries in Entity are empty slots and are skipped; a card with only zeros
            // spawns nothing but is still played and paid for below.
            for (int i = 0; i < _CardData.Entity.Length; i++)
            {
                if (_CardData.Entity[i] != 0)
                    _list.Add(_CardData.Entity[i]);
            }
            // A Bless value above zero is itself a card config id, and that card's entities are
            // spawned alongside the card's own.
            if (skillData.Bless > 0)
            {
                Cfg_Card _BlessData = Game.C_CfgData.DataCfg_Card[skillData.Bless];
                for (int i = 0; i < _BlessData.Entity.Length; i++)
                {
                    if (_BlessData.Entity[i] != 0)
                        _list.Add(_BlessData.Entity[i]);
                }
            }
            if (_list.Count != 0)
            {
                for (int i = 0; i < _list.Count; i++)
                {
                    UnitIniData _skillUnitSpawn = new UnitIniData();
                    _skillUnitSpawn.AddAttack = skillData.AddAttack;
                    _skillUnitSpawn.AddHp = skillData.AddHp;
                    // Max hp is raised by the same amount as current hp.
                    _skillUnitSpawn.AddHpMax = skillData.AddHp;
                    _skillUnitSpawn.NoTargetAttack = true;
                    _skillUnitSpawn.pos = skillData.pos;
                    _skillUnitSpawn.UnitId_Cfg = _list[i];
                    _skillUnitSpawn.Carp = skillData.Carp;
                    _skillUnitSpawn.UnitBattle = Enum_UnitBattle.Attack;
                    _skillUnitSpawn.UnitSpawnType = Enum_UnitSpawnType.Skill;
                    _skillUnitSpawn.World = true;
                    // One extra bonus is set per unit by the card's Frist value; values with no
                    // case add nothing. For example, a Spell with JinBi gets AddSteal 100 and any
                    // other type gets 20. Shihun through Mo, JingChan, XiaoFei and DuLi each read
                    // a fixed slot of setting 20000's ValArray into AddUnitSub.
                    switch (skillData.Frist)
                    {
                        case (int)Enum_CardFirst.JinBi:
                            if (skillData.Type == (int)Enum_CardType.Spell)
                                _skillUnitSpawn.AddSteal = 100;
                            else
                                _skillUnitSpawn.AddSteal = 20;
                            break;
                        case (int)Enum_CardFirst.MoDan:
                            _skillUnitSpawn.AddAmmo = 1;
                            break;
                        case (int)Enum_CardFirst.Grid:
                            _skillUnitSpawn.AddCrit = 30;
                            break;
                        case (int)Enum_CardFirst.Op:
                            _skillUnitSpawn.AddTime = 100;
                            break;
                        case (int)Enum_CardFirst.Shihun:
                            _skillUnitSpawn.AddUnitSub = Game.C_CfgData.DataCfg_Setting[20000].ValArray[0];
                            break;
                        case (int)Enum_CardFirst.Jushi:
                            _skillUnitSpawn.AddUnitSub = Game.C_CfgData.DataCfg_Setting[20000].ValArray[1];
                            break;
                        case (int)Enum_CardFirst.FaShu:
                            _skillUnitSpawn.AddUnitSub = Game.C_CfgData.DataCfg_Setting[20000].ValArray[2];
                            break;
                        case (int)Enum_CardFirst.FengXian:
                            _skillUnitSpawn.AddUnitSub = Game.C_CfgData.DataCfg_Setting[20000].ValArray[3];
                            break;
                        case (int)Enum_CardFirst.FuHuo:
                            _skillUnitSpawn.AddUnitSub = Game.C_CfgData.DataCfg_Setting[20000].ValArray[4];
                            break;
                        case (int)Enum_CardFirst.YuanSu:
                            _skillUnitSpawn.AddUnitSub = Game.C_CfgData.DataCfg_Setting[20000].ValArray[5];
                            break;
                        case (int)Enum_CardFirst.Mo:
                            _skillUnitSpawn.AddUnitSub = Game.C_CfgData.DataCfg_Setting[20000].ValArray[6];
                            break;
                        case (int)Enum_CardFirst.Lingyun:
                            // Lingyun and Xueyin set a random-bonus pair instead of a direct
                            // bonus: type JinBi or 1 respectively, with value 100 for Spells and
                            // 20 otherwise.
                            if (skillData.Type == (int)Enum_CardType.Spell)
                            {
                                _skillUnitSpawn.AddRandType = (int)Enum_CardFirst.JinBi;
                                _skillUnitSpawn.AddRandVal = 100;
                            }
                            else
                            {
                                _skillUnitSpawn.AddRandType = (int)Enum_CardFirst.JinBi;
                                _skillUnitSpawn.AddRandVal = 20;
                            }
                            break;
                        case (int)Enum_CardFirst.Xueyin:
                            if (skillData.Type == (int)Enum_CardType.Spell)
                            {
                                _skillUnitSpawn.AddRandType = 1;
                                _skillUnitSpawn.AddRandVal = 100;
                            }
                            else
                            {
                                _skillUnitSpawn.AddRandType = 1;
                                _skillUnitSpawn.AddRandVal = 20;
                            }
                            break;
                        case (int)Enum_CardFirst.JingChan:
                            _skillUnitSpawn.AddUnitSub = Game.C_CfgData.DataCfg_Setting[20000].ValArray[7];
                            break;
                        case (int)Enum_CardFirst.XiaoFei:
                            _skillUnitSpawn.AddUnitSub = Game.C_CfgData.DataCfg_Setting[20000].ValArray[8];
                            break;
                        case (int)Enum_CardFirst.DuLi:
                            _skillUnitSpawn.AddUnitSub = Game.C_CfgData.DataCfg_Setting[20000].ValArray[9];
                            break;
                    }
                    UnitSpawnData.List_UnitSpawn.Add(_skillUnitSpawn);
                }
            }

            // A Carp below zero is clamped so List_Player is indexed at 0; Carp 1 indexes player
            // 1.
            int _Carp = Mathf.Max(skillData.Carp, 0);
            // Triggered cards only spawn their units: they get no PlayCard event, no mana cost and
            // no hand removal.
            if (!skillData.Trigger)
            {
                EvenData _Even = new EvenData(Enum_Even.PlayCard);
                _Even._Carp = skillData.Carp;
                _Even._UnitType = (Enum_UnitType)_CardData.Type;
                _Even._UnitClass = _CardData.Class;
                _Even._CfgId = _CardData.Id;
                _Even._CardIniData = skillData;
                AddEven(_Even);


                // Only Carp 1 pays mana here. Cost is the card's base cost plus the hand card's
                // AddCost plus player 1's modifier for the card type, floored at 0; for example, 3
                // + (-1) + (-4) = -2 becomes 0. Types other than the four listed cost 0. The card
                // is read from the hand by UId, so the cost is computed before the removal below.
                if (skillData.Carp == 1)
                {
                    int _Cost = 0;
                    if (skillData.Type == (int)Enum_CardType.Spell)
                        _Cost = Mathf.Max(_CardData.Cost
                            + Game.C_TempData.Battle.List_Player[_Carp].Cards_Hand_Uid(skillData.UId).AddCost
                            + Game.C_TempData.Battle.List_Player[1].M_Dic_AttBatle[Enum_HeroBattleAtt.Cost_Spell_Card], 0);
                    else if (skillData.Type == (int)Enum_CardType.Skill)
                        _Cost = Mathf.Max(_CardData.Cost + Game.C_TempData.Battle.List_Player[_Carp].Cards_Hand_Uid(skillData.UId).AddCost
                            + Game.C_TempData.Battle.List_Player[1].M_Dic_AttBatle[Enum_HeroBattleAtt.Cost_Skill_Card], 0);
                    else if (skillData.Type == (int)Enum_CardType.Minion)
                        _Cost = Mathf.Max(_CardData.Cost + Game.C_TempData.Battle.List_Player[_Carp].Cards_Hand_Uid(skillData.UId).AddCost
                            + Game.C_TempData.Battle.List_Player[1].M_Dic_AttBatle[Enum_HeroBattleAtt.Cost_Minion_Card], 0);
                    else if (skillData.Type == (int)Enum_CardType.Weapon)
                        _Cost = Mathf.Max(_CardData.Cost + Game.C_TempData.Battle.List_Player[_Carp].Cards_Hand_Uid(skillData.UId).AddCost
                            + Game.C_TempData.Battle.List_Player[1].M_Dic_AttBatle[Enum_HeroBattleAtt.Cost_Build_Card], 0);
                    Game.C_TempData.Battle.List_Player[_Carp].M_Mana -= _Cost;

                    Game.C_TempData.Battle.List_Player[_Carp].Cards_Hand_Uid_Remove(skillData.UId);
                    Game.C_MsgEvent.SendMessage(Enum_EvenKey.UICard, new KeyValuesUpdate("UseCard", skillData.UId));
                }
                else
                {
                    // For any other Carp no card is removed from a hand here, and the UI receives
                    // the full card data instead of just the UId.
                    Game.C_MsgEvent.SendMessage(Enum_EvenKey.UICard, new KeyValuesUpdate("AIUseCard", skillData));
                }
                // This check runs after removal, so a play that empties the hand queues
                // PlayerCardsNull for that Carp.
                if (Game.C_TempData.Battle.List_Player[_Carp].M_List_Cards_Hand.Count == 0)
                {
                    EvenData _Even1 = new EvenData(Enum_Even.PlayerCardsNull);
                    _Even1._Carp = skillData.Carp;
                    AddEven(_Even1);
                }
            }
        }

        /// <summary>
        /// Discards a card. It spawns the card's non-zero DiscardEntity ids with its attack and hp
        /// bonuses, but without NoTargetAttack or any Frist bonus. It then queues a DiscardCard
        /// event, removes the card from the hand of List_Player[max(Carp, 0)] for any Carp, and
        /// notifies the UI with the full card data.
        /// </summary>
        private void DiscardCard(BattleCardIniData CardData)
        {
            int _Carp = Mathf.Max(CardData.Carp, 0);
            Cfg_Card _CardData = Game.C_CfgData.DataCfg_Card[CardData.CfgId];
            List<int> _list = new List<int>();
            for (int i = 0; i < _CardData.DiscardEntity.Length; i++)
            {
                if (_CardData.DiscardEntity[i] != 0)
                    _list.Add(_CardData.DiscardEntity[i]);
            }
            for (int i = 0; i < _list.Count; i++)
            {
                UnitIniData _skillUnitSpawn = new UnitIniData();
                _skillUnitSpawn.AddAttack = CardData.AddAttack;
                _skillUnitSpawn.AddHp = CardData.AddHp;
                _skillUnitSpawn.AddHpMax = CardData.AddHp;
                _skillUnitSpawn.pos = CardData.pos;
                _skillUnitSpawn.UnitId_Cfg = _list[i];
                _skillUnitSpawn.Carp = CardData.Carp;
                _skillUnitSpawn.UnitBattle = Enum_UnitBattle.Attack;
                _skillUnitSpawn.UnitSpawnType = Enum_UnitSpawnType.Skill;
                _skillUnitSpawn.World = true;
                UnitSpawnData.List_UnitSpawn.Add(_skillUnitSpawn);
            }
            // The DiscardCard event is queued before the card leaves the hand and PlayerCardsNull
            // after it, the same order used when playing a card.
            EvenData _Even = new EvenData(Enum_Even.DiscardCard);
            _Even._Carp = CardData.Carp;
            _Even._UnitType = (Enum_UnitType)Game.C_CfgData.DataCfg_Card[CardData.CfgId].Type;
            _Even._UnitClass = Game.C_CfgData.DataCfg_Card[CardData.CfgId].Class;
            _Even._CardIniData = CardData;
            AddEven(_Even);
            Game.C_TempData.Battle.List_Player[_Carp].Cards_Hand_Uid_Remove(CardData.UId);

            if (Game.C_TempData.Battle.List_Player[_Carp].M_List_Cards_Hand.Count == 0)
            {
                EvenData _Even1 = new EvenData(Enum_Even.PlayerCardsNull);
                _Even1._Carp = CardData.Carp;
                AddEven(_Even1);
            }
            Game.C_MsgEvent.SendMessage(Enum_EvenKey.UICard, new KeyValuesUpdate("DiscardCard", CardData));
        }
        /// <summary>
        /// Queues the starting spawns in a fixed order: monster team, monster wall, player team,
        /// player wall, then the three groups of treasure entities.
        /// </summary>
        void ShowAllBattleUnit()
        {
            for (int i = 0; i < _InstanceBattle.Teams_Monster.Count; i++)
            {
                UnitSpawnData.List_UnitSpawn.Add(_InstanceBattle.Teams_Monster[i]);
            }
            UnitSpawnData.List_UnitSpawn.Add(_InstanceBattle.WallHp_Monster);
            for (int i = 0; i < _InstanceBattle.Teams_Player.Count; i++)
            {
                UnitSpawnData.List_UnitSpawn.Add(_InstanceBattle.Teams_Player[i]);
            }
            UnitSpawnData.List_UnitSpawn.Add(_InstanceBattle.WallHp_Player);
            //----------------------------------------怪异物管理
            TreaEntityShow();
            TreaLevelEntityShow();
            TreaTeamsEntityShow();
        }

        /// <summary>
        /// Records the end of a battle. GameEnd and Pause are set first so the Update timers and
        /// the ECS systems stop. Then player 1's hero hp and max hp are copied into the save, and
        /// the battle counter and achievements are updated.
        /// </summary>
        private void BattleEnd(float time)
        {
            Game.C_TempData.Battle.GameEnd = true;
            Game.C_TempData.Battle.Pause = true;
            Game.C_PlayerData.Hero.heroSaveData.m_HeroHp = Game.C_TempData.Battle.List_Player[1].M_HeroUnderFireData.Hp;
            Game.C_PlayerData.Hero.heroSaveData.m_HeroHpMax = Game.C_TempData.Battle.List_Player[1].M_HeroUnderFireData.HpMax;

            // Both config lookups use the current MapId. Reaching the map's top Y layer on a level
            // whose Layer is 3 ends the whole run as a win instead of returning to the table
            // scene.
            int _NumMapYLayer = Game.C_CfgData.DataCfg_MazeMap[Game.C_PlayerData.Maze.mazeMapData.MapId].MapMaxYLayer;
            int _layer = Game.C_CfgData.DataCfg_Level[Game.C_PlayerData.Maze.mazeMapData.MapId].Layer;

            Game.C_PlayerData.Play.playSaveData.GameSumBattle++;
            Game.C_PlayerData.Play.TryAchieve((int)Enum_AchieveType.Battle, Game.C_TempData.Battle.List_Player[1].M_HeroUnderFireData.Hp);
            if (Game.C_PlayerData.Maze.mazeMapData.NowIntoArea.AreaType == MazeAreaType.Boss)
            {
                Game.C_PlayerData.Play.TryAchieve((int)Enum_AchieveType.HeroMaxMagic, Game.C_TempData.Battle.List_Player[1].M_ManaMax);
                // Damage taken is max hp minus the hp left: a hero at 35 of 100 reports 65.
                Game.C_PlayerData.Play.TryAchieve((int)Enum_AchieveType.HeroSumHurt,
                    Game.C_TempData.Battle.List_Player[1].M_HeroUnderFireData.HpMax - Game.C_TempData.Battle.List_Player[1].M_HeroUnderFireData.Hp);
            }
            if (Game.C_PlayerData.Maze.mazeMapData.NowLayer == _NumMapYLayer && _layer == 3)
            {
                GameEnd(true);
            }
            else
                StartCoroutine(BattleEndWin(time));
        }

        /// <summary>
        /// Waits the given number of seconds in scaled game time and clears NowIntoTeam to 0. It
        /// then saves maze, hero and play data and loads the table scene.
        /// </summary>
        System.Collections.IEnumerator BattleEndWin(float time)
        {
            yield return new WaitForSeconds(time);
            Game.C_PlayerData.Maze.mazeMapData.NowIntoTeam = 0;
            Game.C_PlayerData.Maze.SaveMazeData();
            Game.C_PlayerData.Hero.SaveHeroSaveData(true);
            Game.C_PlayerData.Play.SavePlayData();
            Game.C_Scene.LoadScene((int)Enum_Scene.Table);
            yield return null;
        }

        /// <summary>
        /// Ends the run: shows the end screen, builds the score list from the hero save and grants
        /// hero experience when allowed. It then sends the win or lose result, saves logs and play
        /// data, and finally deletes the city, maze, hero, desk and treasure saves.
        /// </summary>
        void GameEnd(bool win)
        {
            Game.C_TempData.Battle.GameEnd = true;
            Game.C_TempData.Battle.Pause = true;
            Game.C_UI.ShowUIForms("UIGameEnd");
            List<ScoreData> _Score = new List<ScoreData>();
            int _Sum = 0;
            // The area-count total covers every area type; the entries below pick single types out
            // of the same array by casting MazeAreaType to an index.
            foreach (var item in Game.C_PlayerData.Hero.heroSaveData.m_FinishAreaCount)
            {
                _Sum += item;
            }
            _Score.Add(new ScoreData((int)Enum_Score.MapAreaNum, _Sum));
            _Score.Add(new ScoreData((int)Enum_Score.BattleNum, Game.C_PlayerData.Hero.heroSaveData.m_FinishAreaCount[(int)MazeAreaType.Monster]));
            _Score.Add(new ScoreData((int)Enum_Score.StoreNum, Game.C_PlayerData.Hero.heroSaveData.m_FinishAreaCount[(int)MazeAreaType.Shop]));
            _Score.Add(new ScoreData((int)Enum_Score.EliteNum, Game.C_PlayerData.Hero.heroSaveData.m_FinishAreaCount[(int)MazeAreaType.Elite]));
            _Score.Add(new ScoreData((int)Enum_Score.HeroLevel, Game.C_PlayerData.Hero.heroSaveData.m_GameHeroLevel));
            _Score.Add(new ScoreData((int)Enum_Score.HeroStealSum, Game.C_PlayerData.Hero.heroSaveData.m_SumGold));
            _Score.Add(new ScoreData((int)Enum_Score.TreaSum, Game.C_PlayerData.Trea.Dic_TreasureDeskData.Count));
            _Score.Add(new ScoreData((int)Enum_Score.CardSum, Game.C_PlayerData.Desk.Dic_CardsDeskData.Count));
            _Score.Add(new ScoreData((int)Enum_Score.EventSum, Game.C_PlayerData.Hero.heroSaveData.m_FinishAreaCount[(int)MazeAreaType.Unknown]));
            int _ScoreExp = 0;
            int _GameLevel = 0;
            int _HeroId = Game.C_PlayerData.Hero.heroSaveData.m_HeroId;
            // The experience cap is the last entry of setting 10000's ValArray. Heroes at or above
            // it, and runs without m_AutoIniSeed, gain nothing, and _ScoreExp stays 0.
            int _MaxEXP = Game.C_CfgData.DataCfg_Setting[10000].ValArray[Game.C_CfgData.DataCfg_Setting[10000].ValArray.Length - 1];
            if (Game.C_PlayerData.Hero.heroSaveData.m_AutoIniSeed && Game.C_PlayerData.Play.playSaveData.HeroExp[_HeroId] < _MaxEXP)
            {
                // Each score uses the setting whose id is its score type. Steps = min(ValArray[0],
                // Count / ValArray[1]) with integer division; experience grows by steps *
                // ValArray[2] and the percentage bonus by steps * ValArray[3]. Example: Count 7
                // with ValArray {5, 2, 10, 5} gives 3 steps, 30 experience and 15 percent.
                foreach (var item in _Score)
                {
                    Cfg_Setting _SettingData = Game.C_CfgData.DataCfg_Setting[item.id];
                    int _min = Mathf.Min(_SettingData.ValArray[0], item.Count / _SettingData.ValArray[1]);
                    _ScoreExp += _min * _SettingData.ValArray[2];
                    _GameLevel += _min * _SettingData.ValArray[3];
                }
                // The percentage total scales the summed experience, and the result is truncated:
                // 30 experience with 15 percent gives (int)(30 * 1.15) = 34.
                int _AddExp = (int)(_ScoreExp * (1f + _GameLevel / 100f));

                // The UI message carries the experience from before the gain, because it is sent
                // before AddHeroExp applies it.
                ExpData _EXP = new ExpData(_HeroId, Game.C_PlayerData.Play.playSaveData.HeroExp[_HeroId], _AddExp);
                Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("HeroExp", _EXP));
                Game.C_PlayerData.Play.AddHeroExp(_HeroId, _AddExp);
            }

            if (win)
            {
                Game.C_PlayerData.Play.playSaveData.GameSumWin++;
                Debug.Log("win");

                GameEndWin(_HeroId, _Score);
            }
            else
            {
                Game.C_PlayerData.Play.playSaveData.GameSumLose++;
                Debug.Log("Lose");
                Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("GameEndLose", _Score));
            }
            // Logs receive the base experience without the percentage bonus. The score list and
            // GameEndWin have already read the desk and treasure counts, and saving runs before
            // the deletions below, so this order must be kept.
            Game.C_PlayerData.Logs.SaveLogsData(win, _ScoreExp);
            Game.C_PlayerData.Play.SavePlayData();
            Game.C_PlayerData.City.DeleteCityData();
            Game.C_PlayerData.Maze.DeleteMazeData();
            Game.C_PlayerData.Hero.DeleteHeroData();
            Game.C_PlayerData.Desk.DeleteDeskData();
            Game.C_PlayerData.Trea.DeleteTreaData();
        }

        /// <summary>
        /// Sends the win screen data and reports the desk card count to two achievements. On a run
        /// with m_AutoIniSeed whose m_GameHeroLevel equals the hero's recorded level and is below
        /// 7, it raises that level and announces a reward.
        /// </summary>
        void GameEndWin(int heroId, List<ScoreData> scoreData)
        {
            Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("GameEndWin", scoreData));
            Game.C_PlayerData.Play.TryAchieve((int)Enum_AchieveType.HeroGetCard, Game.C_PlayerData.Desk.Dic_CardsDeskData.Count);
            Game.C_PlayerData.Play.TryAchieve((int)Enum_AchieveType.HeroCardNum, Game.C_PlayerData.Desk.Dic_CardsDeskData.Count);

            int _WinNum = Game.C_PlayerData.Play.playSaveData.HeroGameLevel[Game.C_PlayerData.Hero.heroSaveData.m_HeroId];
            if (Game.C_PlayerData.Hero.heroSaveData.m_AutoIniSeed && Game.C_PlayerData.Hero.heroSaveData.m_GameHeroLevel == _WinNum && Game.C_PlayerData.Hero.heroSaveData.m_GameHeroLevel < 7)
            {
                Game.C_PlayerData.Play.AddHeroGameLevel(Game.C_PlayerData.Hero.heroSaveData.m_HeroId);
                // The reward table is setting 10100 plus the hero id, indexed by the level read
                // before the raise: hero 3 at level 2 reads setting 10103, entry 2.
                int[] _WinReward = Game.C_CfgData.DataCfg_Setting[10100 + heroId].ValArray;
                int _Award = _WinReward[_WinNum];
                Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("TreaLockAward", _Award));
            }

        }

        /// <summary>
        /// Events are grouped by _Type; each group's list is created on first use and keeps events
        /// in arrival order.
        /// </summary>
        void AddEven(EvenData evenData)
        {
            if (EvenTriggerData.Dic_EvenTrigger.ContainsKey(evenData._Type))
            {
                EvenTriggerData.Dic_EvenTrigger[evenData._Type].Add(evenData);
            }
            else
            {
                EvenTriggerData.Dic_EvenTrigger.Add(evenData._Type, new List<EvenData>());
                EvenTriggerData.Dic_EvenTrigger[evenData._Type].Add(evenData);
            }
        }

        /// <summary>
        /// For every owned treasure, each non-zero Entity id is queued as a Carp 1 unit at the
        /// fixed treasure spawn position.
        /// </summary>
        void TreaEntityShow()
        {
            foreach (var item in Game.C_PlayerData.Trea.Dic_TreasureDeskData)
            {
                var _TreaCfgIniData = Game.C_CfgData.DataCfg_Treasure[item.Key];
                for (int i = 0; i < _TreaCfgIniData.Entity.Length; i++)
                {
                    if (_TreaCfgIniData.Entity[i] == 0) continue;
                    UnitIniData _TreaIniData = new UnitIniData();
                    _TreaIniData.Carp = 1;
                    _TreaIniData.UnitId_Cfg = _TreaCfgIniData.Entity[i];
                    _TreaIniData.UnitBattle = Enum_UnitBattle.Attack;
                    _TreaIniData.UnitSpawnType = Enum_UnitSpawnType.Skill;
                    _TreaIniData.pos = new Vector3(13, 0f, 4.5f);
                    UnitSpawnData.List_UnitSpawn.Add(_TreaIniData);
                }
            }
        }

        /// <summary>
        /// Adds treasure 2001's entities for Carp -1 only when the hero's game level is high enough
        /// for the area: at least 4 for Boss, 5 for Elite and 6 for Monster. Other area types never
        /// get them.
        /// </summary>
        void TreaLevelEntityShow()
        {
            switch (Game.C_PlayerData.Maze.mazeMapData.NowIntoArea.AreaType)
            {
                case MazeAreaType.Boss:
                    if (Game.C_PlayerData.Hero.heroSaveData.m_GameHeroLevel < 4) return;
                    break;
                case MazeAreaType.Elite:
                    if (Game.C_PlayerData.Hero.heroSaveData.m_GameHeroLevel < 5) return;
                    break;
                case MazeAreaType.Monster:
                    if (Game.C_PlayerData.Hero.heroSaveData.m_GameHeroLevel < 6) return;
                    break;
                default:
                    return;
            }
            var _TreaCfgIniData = Game.C_CfgData.DataCfg_Treasure[2001];
            for (int i = 0; i < _TreaCfgIniData.Entity.Length; i++)
            {
                if (_TreaCfgIniData.Entity[i] == 0) continue;
                UnitIniData _TreaIniData = new UnitIniData();
                _TreaIniData.Carp = -1;
                _TreaIniData.UnitId_Cfg = _TreaCfgIniData.Entity[i];
                _TreaIniData.UnitBattle = Enum_UnitBattle.Attack;
                _TreaIniData.UnitSpawnType = Enum_UnitSpawnType.Skill;
                _TreaIniData.pos = new Vector3(13, 0f, 4.5f);
                UnitSpawnData.List_UnitSpawn.Add(_TreaIniData);
            }
        }

        /// <summary>
        /// Queues the battle team's Treasure_1 ids as Carp 1 units and its Treasure_0 ids as Carp
        /// -1 units, all at the fixed treasure spawn position.
        /// </summary>
        void TreaTeamsEntityShow()
        {
            foreach (var item in Game.C_CfgData.DataCfg_Teams[_InstanceBattle.BattleId].Treasure_1)
            {
                UnitIniData _TreaIniData = new UnitIniData();
                _TreaIniData.Carp = 1;
                _TreaIniData.UnitId_Cfg = item;
                _TreaIniData.UnitBattle = Enum_UnitBattle.Attack;
                _TreaIniData.UnitSpawnType = Enum_UnitSpawnType.Skill;
                _TreaIniData.pos = new Vector3(13, 0f, 4.5f);
                UnitSpawnData.List_UnitSpawn.Add(_TreaIniData);
            }
            foreach (var item in Game.C_CfgData.DataCfg_Teams[_InstanceBattle.BattleId].Treasure_0)
            {
                UnitIniData _TreaIniData = new UnitIniData();
                _TreaIniData.Carp = -1;
                _TreaIniData.UnitId_Cfg = item;
                _TreaIniData.UnitBattle = Enum_UnitBattle.Attack;
                _TreaIniData.UnitSpawnType = Enum_UnitSpawnType.Skill;
                _TreaIniData.pos = new Vector3(13, 0f, 4.5f);
                UnitSpawnData.List_UnitSpawn.Add(_TreaIniData);
            }
        }
    }
}
