/*
 * Runs the maze map scene. On load it either takes the player's saved maze or builds and saves a
 * new one from the map id and seed in Game.C_TempData, then sends it to the UI as MazeIni. Awake,
 * which Unity runs before Start, registers two message listeners, so both exist before the map is
 * built. Clicks on active areas lead to battle or table scenes or to maze forms. Numbered
 * MazeEvenCall messages from those forms change hero hp, gold, the card deck and treasures in
 * Game.C_PlayerData, and each change is echoed back as a UI message such as HpUpData, CardAward or
 * GoldUpData.
 */
using System.Collections.Generic;
using UnityEngine;
namespace WELRINOR
{
    public class MazeManager : MonoBehaviour
    {
        /// <summary>
        /// The maze being shown. When resuming, iniMazeMapArea replaces it with the maze stored in
        /// player data; otherwise it is built in place from the seed. Battle entry, reward rolls
        /// and event rolls all go through it.
        /// </summary>
        MazeMapData _InstanceMaze = new MazeMapData();
        /// <summary>
        /// Reads the map id and seed from Game.C_TempData. A non-null GetAwardArea (set by
        /// IntoOtherArea, cleared by LevelArea) makes the treasure form open as soon as the map
        /// loads.
        /// </summary>
        private void Start()
        {
            int _mapId = Game.C_TempData.str_MainCity.SeletLandId;         
            ulong _seed = Game.C_TempData.str_MainCity.SeletLandSeed;
            iniMazeMapArea(_mapId, _seed);
            if (_InstanceMaze.GetAwardArea != null)
            {
                Game.C_UI.ShowUIForms("UIMaze_Treasure");
            }
        }
        /// <summary>
        /// Both listeners use this component's _InstanceMaze. The UI listener reacts only to the
        /// ClickArea key and ignores every other UI message.
        /// </summary>
        void Awake()
        {
            Game.C_MsgEvent.AddMsgListener(Enum_EvenKey.UI,(p) => {
                if (p.Key == "ClickArea")
                {
                    // The clicked tile's X and Y index the jagged area array directly, so they
                    // must be within Array_MazeArea's bounds.
                    MazeTile _mt = (MazeTile)p.Values;
                    MazeArea _ma = _InstanceMaze.Array_MazeArea[_mt.X][_mt.Y];
                    // Only areas in the Activate state respond; clicking any other area does
                    // nothing.
                    if(_ma.AreaState==MazeAreaState.Activate)
                    {
                        // Before branching, the area is stored as NowIntoArea on the player's maze
                        // and its tile is passed to FinishMazeArea. Later reward calls
                        // (GetCard(0), GetTrea(0), ChangeCard, ChangeAllCard) read their area id
                        // from NowIntoArea.
                        Game.C_PlayerData.Maze.mazeMapData.NowIntoArea = _ma;
                        Game.C_PlayerData.Maze.mazeMapData.FinishMazeArea(_ma.Tile);
                        switch(_ma.AreaType)
                        {
                            // Empty areas, like Arena below, only save the maze and return to the
                            // Table scene.
                            case MazeAreaType.None:
                                Game.C_PlayerData.Maze.SaveMazeData();
                                Game.C_Scene.LoadScene((int)Enum_Scene.Table);
                                break;
                            // Monster, Elite and Boss share one path: IntoBattleArea with the area
                            // id, then the Battle scene. Boss also sets BossBless to 1 first.
                            case MazeAreaType.Monster:
                                _InstanceMaze.IntoBattleArea(_ma.AreaId);
                                Game.C_Scene.LoadScene((int)Enum_Scene.Battle);
                                break;
                            case MazeAreaType.Elite:
                                _InstanceMaze.IntoBattleArea(_ma.AreaId);
                                Game.C_Scene.LoadScene((int)Enum_Scene.Battle);
                                break;
                            case MazeAreaType.Boss:
                                Game.C_SetData.BossBless = 1;
                                _InstanceMaze.IntoBattleArea(_ma.AreaId);
                                Game.C_Scene.LoadScene((int)Enum_Scene.Battle);
                                break;
                            case MazeAreaType.Shop:
                                Game.C_UI.ShowUIForms("UIMaze_NPC");
                                break;
                            case MazeAreaType.Rest:
                                Game.C_UI.ShowUIForms("UIMaze_Rest");
                                break;
                            case MazeAreaType.Treasure:
                                // The form is opened first, then a MazeTreasure message carrying
                                // the area id is sent.
                                Game.C_UI.ShowUIForms("UIMaze_Treasure");
                                Game.C_MsgEvent.SendMessage(Enum_EvenKey.MazeTreasure, new KeyValuesUpdate("UpData",_ma.AreaId));
                                break;
                            case MazeAreaType.Unknown:
                                // IntoMazeEvenArea returns an event id, which reaches the event
                                // form through a MazeEven UpData message.
                                int _even=_InstanceMaze.IntoMazeEvenArea(_ma);
                                Game.C_UI.ShowUIForms("UIMaze_MazeEven");
                                Game.C_MsgEvent.SendMessage(Enum_EvenKey.MazeEven, new KeyValuesUpdate("UpData", _even));
                                break;
                            case MazeAreaType.Arena:
                                Game.C_PlayerData.Maze.SaveMazeData();
                                Game.C_Scene.LoadScene((int)Enum_Scene.Table);
                                break;
                        }
                }
                }   
            });
            // Forms send a numeric code as the message key and its argument in Values. int.Parse
            // throws FormatException on a non-numeric key, and numbers with no case fall to
            // default and are ignored. Each case casts Values to int or CardData, so the sender
            // must supply the type that code expects.
            Game.C_MsgEvent.AddMsgListener(Enum_EvenKey.MazeEvenCall, (p) => {
                

                switch (int.Parse(p.Key))
                {
                    case 0://关卡完成
                        LevelArea();
                        break;
                    case 1://关卡继续
                        // Passes the value it received straight back to the event form as its next
                        // UpData.
                        Game.C_MsgEvent.SendMessage(Enum_EvenKey.MazeEven, new KeyValuesUpdate("UpData", p.Values));
                        break;
                    case 2://生命变化
                        ChangeHp((int)p.Values);
                        break;
                    case 3://生命上限变化
                        ChangeMaxHp((int)p.Values);
                        break;
                    case 4://金币变化
                        ChangeGold((int)p.Values);
                        break;
                    case 5://休息
                        Rest((int)p.Values);
                        break;
                    case 6:
                        GetCard((int)p.Values);
                        break;
                    case 7:
                        // Codes 7 to 11, 15 to 19, 24 and 25 all open UIMaze_CardUpDesk and send
                        // one CardUpDesk message. Its key is the mode name, and its value is the
                        // passed int, or 0 for codes 8, 10 and 11.
                        Game.C_UI.ShowUIForms("UIMaze_CardUpDesk");
                        Game.C_MsgEvent.SendMessage(Enum_EvenKey.CardUpDesk, new KeyValuesUpdate(Enum_CardUpDeskType.UpCard.ToString(), (int)p.Values));
                        break;
                    case 8://所有卡牌升级
                        Game.C_UI.ShowUIForms("UIMaze_CardUpDesk");
                        Game.C_MsgEvent.SendMessage(Enum_EvenKey.CardUpDesk, new KeyValuesUpdate(Enum_CardUpDeskType.UpAll.ToString(), 0));
                        break;
                    case 9:
                        Game.C_UI.ShowUIForms("UIMaze_CardUpDesk");
                        Game.C_MsgEvent.SendMessage(Enum_EvenKey.CardUpDesk, new KeyValuesUpdate(Enum_CardUpDeskType.DeleteCard.ToString(), (int)p.Values));
                        break;
                    case 10:
                        Game.C_UI.ShowUIForms("UIMaze_CardUpDesk");
                        Game.C_MsgEvent.SendMessage(Enum_EvenKey.CardUpDesk, new KeyValuesUpdate(Enum_CardUpDeskType.Deleteall.ToString(), 0));
                        break;
                    case 11:
                        Game.C_UI.ShowUIForms("UIMaze_CardUpDesk");
                        Game.C_MsgEvent.SendMessage(Enum_EvenKey.CardUpDesk, new KeyValuesUpdate(Enum_CardUpDeskType.RondCopy.ToString(), 0));
                        break;
                    case 12:
                        GetTrea((int)p.Values);
                        break;
                    case 13:
                        IntoOtherArea((int)p.Values);
                        break;
                    case 14:
                        RandUpCard((int)p.Values);
                        break;
                    case 15:
                        Game.C_UI.ShowUIForms("UIMaze_CardUpDesk");
                        Game.C_MsgEvent.SendMessage(Enum_EvenKey.CardUpDesk, new KeyValuesUpdate(Enum_CardUpDeskType.UpAttCard.ToString(), (int)p.Values));
                        break;
                    case 16:
                        Game.C_UI.ShowUIForms("UIMaze_CardUpDesk");
                        Game.C_MsgEvent.SendMessage(Enum_EvenKey.CardUpDesk, new KeyValuesUpdate(Enum_CardUpDeskType.AddCard.ToString(), (int)p.Values));
                        break;
                    case 17:
                        Game.C_UI.ShowUIForms("UIMaze_CardUpDesk");
                        Game.C_MsgEvent.SendMessage(Enum_EvenKey.CardUpDesk, new KeyValuesUpdate(Enum_CardUpDeskType.ReversalPolarity.ToString(), (int)p.Values));
                        break;
                    case 18:
                        Game.C_UI.ShowUIForms("UIMaze_CardUpDesk");
                        Game.C_MsgEvent.SendMessage(Enum_EvenKey.CardUpDesk, new KeyValuesUpdate(Enum_CardUpDeskType.RondAttUpCard.ToString(), (int)p.Values));
                        break;
                    case 19:
                        Game.C_UI.ShowUIForms("UIMaze_CardUpDesk");
                        Game.C_MsgEvent.SendMessage(Enum_EvenKey.CardUpDesk, new KeyValuesUpdate(Enum_CardUpDeskType.RondCost.ToString(), (int)p.Values));
                        break;
                    case 20:
                        // Values is cast to a hero battle attribute, and that attribute goes up by
                        // one.
                        Game.C_PlayerData.Hero.heroSaveData.m_HeroBatleAtt[(Enum_HeroBattleAtt)p.Values]++;
                        Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("AttUpData", 0));
                        break;
                    case 21:
                        UpAllCard((int)p.Values);
                        break;
                    case 22:
                        ChangeAllCard((int)p.Values);
                        break;
                    case 23:
                        ChangeBaseCard((int)p.Values);
                        break;
                    case 24:
                        Game.C_UI.ShowUIForms("UIMaze_CardUpDesk");
                        Game.C_MsgEvent.SendMessage(Enum_EvenKey.CardUpDesk, new KeyValuesUpdate(Enum_CardUpDeskType.UpCardOne.ToString(), (int)p.Values));
                        break;
                    case 25:
                        Game.C_UI.ShowUIForms("UIMaze_CardUpDesk");
                        Game.C_MsgEvent.SendMessage(Enum_EvenKey.CardUpDesk, new KeyValuesUpdate(Enum_CardUpDeskType.ChangeCardOne.ToString(), (int)p.Values));
                        break;
                    case 70:// 购买卡牌
                        // Codes 70 to 75 carry a CardData for the card to act on.
                        BuyCard((CardData)p.Values);
                        break;
                    case 71:// 升级卡牌
                        UpCard((CardData)p.Values);
                        break;
                    case 72:// 移除卡牌
                        RemoveCard((CardData)p.Values);
                        break;
                    case 73:// 改变卡牌
                        ChangeCard((CardData)p.Values);
                        break;
                    case 74:// 卡牌复制
                        CopyCard((CardData)p.Values);
                        break;
                    case 75:// 卡牌首先
                        // The new Frist value is read from the passed card itself, so the sender
                        // sets Frist on it before sending.
                        FristCard((CardData)p.Values, ((CardData)p.Values).Frist);
                        break;
                    case 80:// 购买遗物
                        BuyTrea((int)p.Values);
                        break;
                    // Shop and area rewards are both rolled from the area id in Values, but with
                    // different arguments: 5, 5, false for the shop and 3, 1, true for the area.
                    // Elsewhere in this class, calls that read Cards[0] pass 1, 0, and the one
                    // that reads Treasure[0] passes 0, 1.
                    case 98:// 商店协议回馈
                        Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("ShopAward", _InstanceMaze.GetAreaAward((int)p.Values, 5, 5, false)));
                        break;
                    case 99:// 关卡协议回馈
                        Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("AreaAward", _InstanceMaze.GetAreaAward((int)p.Values, 3, 1, true)));
                        break;
                    default:
                        break;
                }
            });
        }
        #region 迷宫地图UI部分协议
        /// <summary>
        /// 初始化迷宫地图区域
        /// </summary>
        void iniMazeMapArea(int mapId, ulong seed )
        {
            // When resuming, the maze is taken from player data, and mapId and seed are not used
            // in this branch.
            if (!Game.C_PlayerData.Maze.IsNewMaze)
            {
                //从玩家记录的最后地块连接
                _InstanceMaze = Game.C_PlayerData.Maze.mazeMapData;
                Debug.Log("游戏初始种子="+ Game.C_PlayerData.Hero.heroSaveData.m_IniSeed + " 读取迷宫地图 IniSeed={" + _InstanceMaze.IniSeed + "}  Map ={" + _InstanceMaze.MapId + "}");
            }
            else
            {
                //创建新的迷宫地图
                _InstanceMaze.IniSeed = seed;
                _InstanceMaze.IniMazeAreaMap(mapId, 0);
                _InstanceMaze.IniArrayMazeMap();
                Game.C_PlayerData.Maze.SaveMazeData(_InstanceMaze);
                Debug.Log("游戏初始种子=" + Game.C_PlayerData.Hero.heroSaveData.m_IniSeed + " 新迷宫 IniSeed={" + _InstanceMaze.IniSeed + "} Map ={" + _InstanceMaze.MapId + "}");
            }
            // Both branches end by sending the maze to the map UI as MazeIni.
            Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("MazeIni", _InstanceMaze));
        }
        /// <summary>
        /// 关卡完成
        /// </summary>
        void LevelArea()
        {
           // Clearing GetAwardArea keeps Start from reopening the treasure form on the next map
           // load. All five player stores are saved before the Table scene loads.
           Game.C_PlayerData.Maze.mazeMapData.GetAwardArea = null; //清理陷阱关卡状态
            Game.C_PlayerData.Maze.SaveMazeData();
            Game.C_PlayerData.Hero.SaveHeroSaveData();
            Game.C_PlayerData.Desk.SaveCardsDeskData();
            Game.C_PlayerData.Trea.SaveTreaDeskData();
            Game.C_PlayerData.Play.SavePlayData();
            Game.C_Scene.LoadScene((int)Enum_Scene.Table);
        }
        /// <summary>
        /// 生命变化
        /// </summary>
        /// <param name="DatHp"></param>
        void ChangeHp(int DatHp)
        {

            // Hp is capped at the maximum and floored at 1, so an event never drops it to 0.
            // Example: hp 10, max 50, delta -15 gives -5, which becomes 1; delta +60 gives 70,
            // capped to 50.
            Game.C_PlayerData.Hero.heroSaveData.m_HeroHp += DatHp;
            if (Game.C_PlayerData.Hero.heroSaveData.m_HeroHp > Game.C_PlayerData.Hero.heroSaveData.m_HeroHpMax)
            {
                Game.C_PlayerData.Hero.heroSaveData.m_HeroHp = Game.C_PlayerData.Hero.heroSaveData.m_HeroHpMax;
            }
            if (Game.C_PlayerData.Hero.heroSaveData.m_HeroHp<=0)
            {
                Game.C_PlayerData.Hero.heroSaveData.m_HeroHp = 1;
            }
            Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("HpUpData", 0));
            Debug.Log("m_HeroHp=" + Game.C_PlayerData.Hero.heroSaveData.m_HeroHp + " m_HeroHpMax=" + Game.C_PlayerData.Hero.heroSaveData.m_HeroHpMax);
        }
        /// <summary>
        /// 生命上限变化
        /// </summary>
        /// <param name="DatHpMax"></param>
        void ChangeMaxHp(int DatHpMax)
        {

            // A positive change raises hp by the same amount. A negative one only lowers the cap,
            // and hp is then clamped to it. Example: hp 40, max 50, delta -20 gives max 30 and hp
            // 30; delta +10 gives max 60 and hp 50.
            Game.C_PlayerData.Hero.heroSaveData.m_HeroHpMax += DatHpMax;
            if (DatHpMax > 0)
            {
                Game.C_PlayerData.Hero.heroSaveData.m_HeroHp += DatHpMax;
            }
            if (Game.C_PlayerData.Hero.heroSaveData.m_HeroHp > Game.C_PlayerData.Hero.heroSaveData.m_HeroHpMax)
            {
                Game.C_PlayerData.Hero.heroSaveData.m_HeroHp = Game.C_PlayerData.Hero.heroSaveData.m_HeroHpMax;
            }
            // HpUpData is sent before the floors of 1 on hp and max below are applied.
            Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("HpUpData",0));
            if (Game.C_PlayerData.Hero.heroSaveData.m_HeroHp <= 0)
            {
                Game.C_PlayerData.Hero.heroSaveData.m_HeroHp = 1;
            }
            if (Game.C_PlayerData.Hero.heroSaveData.m_HeroHpMax <= 0)
            {
                Game.C_PlayerData.Hero.heroSaveData.m_HeroHpMax = 1;
            }
            Debug.Log("m_HeroHp=" + Game.C_PlayerData.Hero.heroSaveData.m_HeroHp + " m_HeroHpMax=" + Game.C_PlayerData.Hero.heroSaveData.m_HeroHpMax);
        }
        /// <summary>
        /// 金币变化
        /// </summary>
        /// <param name="DatGold"></param>
        void ChangeGold(int DatGold)
        {

            // Gold never goes negative: a change that would leave 0 or less sets gold to 0.
            // Example: 30 gold with -50 gives 0; with +20 gives 50.
            if (Game.C_PlayerData.Hero.heroSaveData.m_HeroGold + DatGold > 0)
            {
                Game.C_PlayerData.Hero.heroSaveData.m_HeroGold += DatGold;
            }
            else
            {
                Game.C_PlayerData.Hero.heroSaveData.m_HeroGold = 0;
            }
            // Only gains count toward the hero's and the run's gold totals and the achievement 1
            // check. Spending leaves those totals unchanged.
            if (DatGold>0)
            {
                Game.C_PlayerData.Hero.heroSaveData.m_SumGold += DatGold;
                Game.C_PlayerData.Play.playSaveData.GameSumGold+= DatGold;
                Game.C_PlayerData.Play.TryAchieve(1, Game.C_PlayerData.Play.playSaveData.GameSumGold);
            }
            Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("GoldUpData", 0));
            Debug.Log("m_HeroGold=" + Game.C_PlayerData.Hero.heroSaveData.m_HeroGold);
        }
        /// <summary>
        /// 生命力变化
        /// </summary>
        /// <param name="hp"></param>
        void Rest(int hp)
        {
            float _hhp;
            // An argument of 0 picks a default fraction: 0.3 when m_GameHeroLevel is at least 1,
            // otherwise 0.6. Any other value is read as a percent of max hp.
            if (hp == 0)
            {
                if (Game.C_PlayerData.Hero.heroSaveData.m_GameHeroLevel >= 1)
                {
                    _hhp = 0.3f;
                }
                else
                {
                    _hhp = 0.6f;
                }
            }
            else
            {
                _hhp = (float)hp / 100;
            }
            // The heal is truncated to int and then capped at max. Example: max 75 with argument
            // 25 gives 75 × 0.25 = 18.75, so it heals 18. Argument 0 at level 0 heals 45.
            Game.C_PlayerData.Hero.heroSaveData.m_HeroHp += (int)((float)Game.C_PlayerData.Hero.heroSaveData.m_HeroHpMax * _hhp);
            if (Game.C_PlayerData.Hero.heroSaveData.m_HeroHp>Game.C_PlayerData.Hero.heroSaveData.m_HeroHpMax)
            {
                Game.C_PlayerData.Hero.heroSaveData.m_HeroHp=Game.C_PlayerData.Hero.heroSaveData.m_HeroHpMax;
            }
            Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("HpUpData", 0));
            Debug.Log("m_HeroHp=" + Game.C_PlayerData.Hero.heroSaveData.m_HeroHp + " m_HeroHpMax=" + Game.C_PlayerData.Hero.heroSaveData.m_HeroHpMax);
        }
        /// <summary>
        /// 升级卡牌
        /// </summary>
        /// <param name="carddata"></param>
        void UpCard(CardData carddata)
        {
            // A fresh CardData is built instead of editing the passed one. Only CardCfgId (shifted
            // by Card_Up_Change), CardId, Frist and Bless carry over; any other field takes its
            // default. The indexer replaces the deck entry with that CardId, or adds one if it is
            // absent.
            CardData _upCard = carddata;
            CardData _card = new CardData();
            _card.CardCfgId = _upCard.CardCfgId + ConstPro.Card_Up_Change;
            _card.CardId = _upCard.CardId;
            _card.Frist = _upCard.Frist;
            _card.Bless =_upCard.Bless;
            Game.C_PlayerData.Desk.Dic_CardsDeskData[_upCard.CardId] = _card;
            Debug.Log("CardUp=" + Game.C_PlayerData.Desk.Dic_CardsDeskData[_upCard.CardId].CardCfgId);
            Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("CardAward", _card));
        }
        void UpAllCard(int id)
        {
            // Keys are copied to a list first, so entries can be reassigned during the loop
            // without enumerating the dictionary being written. A nonzero id limits the upgrade to
            // cards whose config id is id or id + Card_Up_Change; an id of 0 means every card.
            List<int> _l_Cards = new List<int>(Game.C_PlayerData.Desk.Dic_CardsDeskData.Keys);
            for (int i = 0; i < _l_Cards.Count; i++)
            {
                if (id != 0)
                {
                    if (Game.C_PlayerData.Desk.Dic_CardsDeskData[_l_Cards[i]].CardCfgId != id)
                    {
                        if (Game.C_PlayerData.Desk.Dic_CardsDeskData[_l_Cards[i]].CardCfgId != id + ConstPro.Card_Up_Change)
                        {
                            continue;
                        }
                    }
                }
                // Cards whose config has UpCard equal to 1 are skipped. A card matched through id
                // + Card_Up_Change is therefore shifted again only if its own config allows it.
                if (Game.C_CfgData.DataCfg_Card[Game.C_PlayerData.Desk.Dic_CardsDeskData[_l_Cards[i]].CardCfgId].UpCard==1)
                {
                    continue;
                }
                CardData _upCard = Game.C_PlayerData.Desk.Dic_CardsDeskData[_l_Cards[i]];
                // The config id is shifted in place and written back under the same key, with one
                // CardAward message per upgraded card.
                _upCard.CardCfgId += ConstPro.Card_Up_Change;
                Game.C_PlayerData.Desk.Dic_CardsDeskData[_l_Cards[i]] = _upCard;
                Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("CardAward", _upCard));
            }
        }
        /// <summary>
        /// UpDesk随机CardsDek的卡片
        /// </summary>
        /// <param name="id"></param>
        void ChangeAllCard(int id)
        {
            // Uses the same key copy and id filter as UpAllCard, but replaces each matching card
            // with a reward card rolled for the current area. GetAreaAward is called once per
            // card. The replacement keeps the old CardId, so the deck key does not change.
            List<int> _l_Cards = new List<int>(Game.C_PlayerData.Desk.Dic_CardsDeskData.Keys);
            for (int i = 0; i < _l_Cards.Count; i++)
            {
                if (id != 0)
                {
                    if (Game.C_PlayerData.Desk.Dic_CardsDeskData[_l_Cards[i]].CardCfgId != id)
                    {
                        if (Game.C_PlayerData.Desk.Dic_CardsDeskData[_l_Cards[i]].CardCfgId != id + ConstPro.Card_Up_Change)
                        {
                            continue;
                        }
                    }
                }
                CardData _Card= _InstanceMaze.GetAreaAward(Game.C_PlayerData.Maze.mazeMapData.NowIntoArea.AreaId, 1, 0, false).Cards[0];
                _Card.CardId = Game.C_PlayerData.Desk.Dic_CardsDeskData[_l_Cards[i]].CardId;
                Game.C_PlayerData.Desk.Dic_CardsDeskData[_l_Cards[i]] = _Card;
                Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("CardChange", _Card));
            }
        }
        /// <summary>
        /// UpDesk改变基础卡牌
        /// </summary>
        /// <param name="id"></param>
        void ChangeBaseCard(int id)
        {
            // The base card changes only when the id exists in the card config. Otherwise the id
            // is logged and the hero keeps the old base card.
            if (Game.C_CfgData.DataCfg_Card.ContainsKey(id))
            {
                Game.C_PlayerData.Hero.heroSaveData.m_BaseCard = id;
            }
            else
            {
                Debug.Log("基础卡牌改变错误id="+id);
            }
        }
        /// <summary>
        /// 进入其他区域
        /// </summary>
        /// <param name="id"></param>
        void IntoOtherArea(int id)
        {
            // Builds a placeholder area holding only the id and stores it as GetAwardArea. Start
            // checks that field to open the treasure form, and LevelArea clears it.
            MazeArea _maze = new MazeArea();
            _maze.AreaId = id;
            _InstanceMaze.GetAwardArea = _maze;
            _InstanceMaze.IntoBattleArea(id);
            Game.C_Scene.LoadScene((int)Enum_Scene.Battle);
        }
        /// <summary>
        /// 获得卡片
        /// </summary>
        /// <param name="id"></param>
        void GetCard(int id)
        {
            // The id picks the card's source. 0 rolls one reward card for the current area; -1 to
            // -9 roll one for area -id; -10 and below draw a config id from setting -id's ValArray
            // through RandUesSeedArray; a positive id is used as the config id. Example: -3 uses
            // area 3, and -12 uses setting 12.
            CardData _card = new CardData();
            if (id == 0)
            {
                _card= _InstanceMaze.GetAreaAward(Game.C_PlayerData.Maze.mazeMapData.NowIntoArea.AreaId, 1, 0, false).Cards[0];
            }
            else if(id>-10&& id<0)
            {
                _card = _InstanceMaze.GetAreaAward(-id, 1, 0, false).Cards[0];
            }
            else
            {
                if (id < 0)
                {

                    _card.CardCfgId = Game.C_RandSeed.RandUesSeedArray(Game.C_CfgData.DataCfg_Setting[-id].ValArray);
                    // Post-increment gives this card the current counter value and advances
                    // m_CardCreatId for the next created card.
                    _card.CardId = Game.C_PlayerData.Hero.heroSaveData.m_CardCreatId++;

                }
                else
                {
                    _card.CardCfgId = id;
                    _card.CardId = Game.C_PlayerData.Hero.heroSaveData.m_CardCreatId++;
                }               
            }
            // Dictionary.Add throws if the deck already holds this CardId. Every gained card
            // raises GameSumCard and checks achievement 2.
            Game.C_PlayerData.Desk.Dic_CardsDeskData.Add(_card.CardId, _card);
            Debug.Log("GetCard=" + _card.CardCfgId);
            Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("CardAward", _card));
            Game.C_PlayerData.Play.playSaveData.GameSumCard++;
            Game.C_PlayerData.Play.TryAchieve(2, Game.C_PlayerData.Play.playSaveData.GameSumCard);
        }
        /// <summary>
        /// 购买卡片
        /// </summary>
        /// <param name="carddata"></param>
        void BuyCard(CardData carddata)
        {
            CardData _card = carddata;
            // Nothing happens when gold is below the config price. Otherwise the price is
            // deducted, the passed card is added under its own CardId, and it is counted the same
            // way as in GetCard.
            if (Game.C_PlayerData.Hero.heroSaveData.m_HeroGold >= Game.C_CfgData.DataCfg_Card[_card.CardCfgId].Price)
            {
                Game.C_PlayerData.Hero.heroSaveData.m_HeroGold -= Game.C_CfgData.DataCfg_Card[_card.CardCfgId].Price;
                Game.C_PlayerData.Desk.Dic_CardsDeskData.Add(_card.CardId, _card);
                Debug.Log("GetCard=" + _card.CardCfgId);
                Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("CardAward", _card));
                Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("GoldUpData", 0));
                Game.C_PlayerData.Play.playSaveData.GameSumCard++;
                Game.C_PlayerData.Play.TryAchieve(2, Game.C_PlayerData.Play.playSaveData.GameSumCard);
            }
        }
        /// <summary>
        /// 移除卡牌
        /// </summary>
        /// <param name="carddata"></param>
        public static void RemoveCard(CardData carddata)
        {
            CardData _card = carddata;
            // Removal is by CardId. A missing id leaves the deck unchanged, and CardRemove is
            // still sent.
            Game.C_PlayerData.Desk.Dic_CardsDeskData.Remove(_card.CardId);
            Debug.Log("CardRemove=" + _card.CardCfgId);
            Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("CardRemove", _card));
        }
        /// <summary>
        /// 改变卡牌
        /// </summary>
        /// <param name="carddata"></param>
        void ChangeCard(CardData carddata)
        {
            CardData _card = carddata;
            CardData _changeCard = new CardData();
             // The passed card is swapped for one reward card rolled for the current area. The
             // original CardId is kept, so the deck slot stays the same.
             _changeCard =_InstanceMaze.GetAreaAward(Game.C_PlayerData.Maze.mazeMapData.NowIntoArea.AreaId, 1, 0, false).Cards[0];
            _changeCard.CardId = _card.CardId;
            Game.C_PlayerData.Desk.Dic_CardsDeskData[_card.CardId] = _changeCard;
            Debug.Log("ChangeCard=" + _changeCard.CardCfgId);
            Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("CardChange", _changeCard));
        }
        /// <summary>
        /// 卡牌首先
        /// </summary>
        /// <param name="carddata"></param>
        /// <param name="FristType"></param>
        public static void FristCard(CardData carddata,int  FristType)
        {
            CardData _card;
            // Rebuilds the card with the given Frist plus the original config id, CardId and
            // Bless, then replaces the deck entry under that CardId.
            _card = new CardData();
            _card.CardCfgId = carddata.CardCfgId;
            _card.Frist = FristType;
            _card.CardId = carddata.CardId;
            _card.Bless = carddata.Bless;
            Game.C_PlayerData.Desk.Dic_CardsDeskData[_card.CardId]= _card;
            Debug.Log("CardFrist=" + FristType + "  " + _card.CardId + "  " + _card.CardCfgId);
            Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("CardFrist", _card));
        }
        /// <summary>
        /// 卡牌复制
        /// </summary>
        /// <param name="carddata"></param>
        public static void CopyCard(CardData carddata)
        {
            CardData _card;
            // Config id, Frist and Bless come from the deck entry for the passed CardId, not from
            // the passed data, so that card must already be in the deck. The copy gets a new id
            // from m_CardCreatId and is added next to the original.
            _card = new CardData();
            Debug.Log(carddata.CardId);
            _card.CardId = Game.C_PlayerData.Hero.heroSaveData.m_CardCreatId++;
            _card.CardCfgId = Game.C_PlayerData.Desk.Dic_CardsDeskData[carddata.CardId].CardCfgId;
            _card.Frist = Game.C_PlayerData.Desk.Dic_CardsDeskData[carddata.CardId].Frist;
            _card.Bless = Game.C_PlayerData.Desk.Dic_CardsDeskData[carddata.CardId].Bless;
            Game.C_PlayerData.Desk.Dic_CardsDeskData.Add(_card.CardId, _card);
            Debug.Log("CardCopy=" + _card.CardId + "  " + _card.CardCfgId);
            Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("CardAward", _card));
        }
        /// <summary>
        /// 购买遗物
        /// </summary>
        /// <param name="id"></param>
        void BuyTrea(int id)
        {
            // The treasure price is checked and paid before GetTrea applies the treasure. With too
            // little gold nothing changes.
            if (Game.C_PlayerData.Hero.heroSaveData.m_HeroGold >= Game.C_CfgData.DataCfg_Treasure[id].Price)
            {
                Game.C_PlayerData.Hero.heroSaveData.m_HeroGold -= Game.C_CfgData.DataCfg_Treasure[id].Price;
                GetTrea(id);
                Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("GoldUpData", 0));
            }
        }
        /// <summary>
        /// 获得遗物
        /// </summary>
        /// <param name="Id"></param>
        void GetTrea(int  Id)
        {
            int _id;
            // An Id of 0 takes the first treasure rolled for the current area; any other Id is
            // used as given.
            if (Id == 0)
            {
                //取关卡可获得遗物
                _id= _InstanceMaze.GetAreaAward(Game.C_PlayerData.Maze.mazeMapData.NowIntoArea.AreaId, 0, 1, false).Treasure[0];
            }
            else
            {
                _id = Id;
            }
            // Treasures stack: a repeat raises the stored count instead of adding a new entry.
            if (Game.C_PlayerData.Trea.Dic_TreasureDeskData.ContainsKey(_id))
            {
                Game.C_PlayerData.Trea.Dic_TreasureDeskData[_id]++;
            }
            else
            {
                Game.C_PlayerData.Trea.Dic_TreasureDeskData.Add(_id, 1);
            }
            // AttType and AttVal are parallel arrays. A type of 0 marks an unused slot, and each
            // other slot adds its value to that hero maze attribute. The battle loop below works
            // the same way with BattleAttType and BattleAttVal.
            for (int i = 0; i < Game.C_CfgData.DataCfg_Treasure[_id].AttType.Length; i++)
            {
                if (Game.C_CfgData.DataCfg_Treasure[_id].AttType[i]==0)
                {
                    continue;
                }
                Game.C_PlayerData.Hero.heroSaveData.m_HeroMazeAtt[(Enum_HeroMazeAtt)Game.C_CfgData.DataCfg_Treasure[_id].AttType[i]] += 
                    Game.C_CfgData.DataCfg_Treasure[_id].AttVal[i];
            }
            for (int i = 0; i < Game.C_CfgData.DataCfg_Treasure[_id].BattleAttType.Length; i++)
            {
                if (Game.C_CfgData.DataCfg_Treasure[_id].BattleAttType[i] == 0)
                {
                    continue;
                }
                Game.C_PlayerData.Hero.heroSaveData.m_HeroBatleAtt[(Enum_HeroBattleAtt)Game.C_CfgData.DataCfg_Treasure[_id].BattleAttType[i]] +=
                    Game.C_CfgData.DataCfg_Treasure[_id].BattleAttVal[i];
            }
            // TriggerType falls into bands. 1 to 10 open the card desk form with a mode chosen by
            // the type. 11 to 20 run RandUpCard for card type TriggerType - 10, and 21 to 30 run
            // GetCard(20 - TriggerType); both repeat TriggerVal times. Example: type 13 with
            // TriggerVal 2 upgrades two random type-3 cards. Type 21 gives a card from area 1,
            // while type 30 calls GetCard(-10), which draws from setting 10.
            if (Game.C_CfgData.DataCfg_Treasure[_id].TriggerType>0)
            {
                if (Game.C_CfgData.DataCfg_Treasure[_id].TriggerType <= 10)
                {                   
                    Game.C_UI.ShowUIForms("UIMaze_CardUpDesk");
                    switch (Game.C_CfgData.DataCfg_Treasure[_id].TriggerType)
                    {
                        case 1:
                            // Each desk message carries the TriggerType itself as its value.
                            Game.C_MsgEvent.SendMessage(Enum_EvenKey.CardUpDesk, new KeyValuesUpdate(Enum_CardUpDeskType.UpAttCard.ToString(), Game.C_CfgData.DataCfg_Treasure[_id].TriggerType));
                            break;
                        case 2:
                            Game.C_MsgEvent.SendMessage(Enum_EvenKey.CardUpDesk, new KeyValuesUpdate(Enum_CardUpDeskType.AddCard.ToString(), Game.C_CfgData.DataCfg_Treasure[_id].TriggerType));
                            break;
                        case 3:
                            Game.C_MsgEvent.SendMessage(Enum_EvenKey.CardUpDesk, new KeyValuesUpdate(Enum_CardUpDeskType.ReversalPolarity.ToString(), Game.C_CfgData.DataCfg_Treasure[_id].TriggerType));
                            break;
                        case 4:
                            Game.C_MsgEvent.SendMessage(Enum_EvenKey.CardUpDesk, new KeyValuesUpdate(Enum_CardUpDeskType.RondAttUpCard.ToString(), Game.C_CfgData.DataCfg_Treasure[_id].TriggerType));
                            break;
                        case 5:
                            Game.C_MsgEvent.SendMessage(Enum_EvenKey.CardUpDesk, new KeyValuesUpdate(Enum_CardUpDeskType.DeleteCard.ToString(), Game.C_CfgData.DataCfg_Treasure[_id].TriggerType));
                            break;
                        case 6:
                            Game.C_MsgEvent.SendMessage(Enum_EvenKey.CardUpDesk, new KeyValuesUpdate(Enum_CardUpDeskType.UpCard.ToString(), Game.C_CfgData.DataCfg_Treasure[_id].TriggerType));
                            break;
                        case 7:
                            Game.C_MsgEvent.SendMessage(Enum_EvenKey.CardUpDesk, new KeyValuesUpdate(Enum_CardUpDeskType.UpAll.ToString(), Game.C_CfgData.DataCfg_Treasure[_id].TriggerType));
                            break;
                        case 8:
                            Game.C_MsgEvent.SendMessage(Enum_EvenKey.CardUpDesk, new KeyValuesUpdate(Enum_CardUpDeskType.Deleteall.ToString(), Game.C_CfgData.DataCfg_Treasure[_id].TriggerType));
                            break;
                        case 9:
                            Game.C_MsgEvent.SendMessage(Enum_EvenKey.CardUpDesk, new KeyValuesUpdate(Enum_CardUpDeskType.RondCopy.ToString(), Game.C_CfgData.DataCfg_Treasure[_id].TriggerType));
                            break;
                    }
                }else if(Game.C_CfgData.DataCfg_Treasure[_id].TriggerType <= 20)
                {
                    for (int i = 0; i < Game.C_CfgData.DataCfg_Treasure[_id].TriggerVal; i++)
                    {
                        RandUpCard(Game.C_CfgData.DataCfg_Treasure[_id].TriggerType - 10);
                    }
                }else if (Game.C_CfgData.DataCfg_Treasure[_id].TriggerType <= 30)
                {
                    for (int i = 0; i < Game.C_CfgData.DataCfg_Treasure[_id].TriggerVal; i++)
                    {
                        GetCard(-Game.C_CfgData.DataCfg_Treasure[_id].TriggerType+20);
                    }
                }
            }
            // Every treasure gained, bought ones included, sends TreaAward and AttUpData and
            // raises GameSumTrea for the achievement 3 check.
            Debug.Log("Trea=" + _id);
            Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("TreaAward", _id));
            Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("AttUpData", 0));
            Game.C_PlayerData.Play.playSaveData.GameSumTrea++;
            Game.C_PlayerData.Play.TryAchieve(3, Game.C_PlayerData.Play.playSaveData.GameSumTrea);
        }
        /// <summary>
        /// 随机强化卡片
        /// </summary>
        /// <param name="type"></param>
        void RandUpCard(int type)
        {
            // Candidates are deck keys whose card config allows an upgrade (UpCard not 1) and,
            // when type is nonzero, whose config Type matches. With no candidates nothing happens.
            // Otherwise RandUesSeedList picks one key, and that card goes to UpCard.
            List<int> _uplist = new List<int>();
            foreach (KeyValuePair<int, CardData> kvp in Game.C_PlayerData.Desk.Dic_CardsDeskData)
            {
                if (Game.C_CfgData.DataCfg_Card[kvp.Value.CardCfgId].UpCard == 1)
                {
                    continue;
                }
                if (type != 0)
                {
                    if (Game.C_CfgData.DataCfg_Card[kvp.Value.CardCfgId].Type != type)
                    {
                        continue;
                    }
                }
                _uplist.Add(kvp.Key);
            }
            if (_uplist.Count == 0)
            {
                return;
            }
            int UpCardID = Game.C_RandSeed.RandUesSeedList(_uplist);
            UpCard(Game.C_PlayerData.Desk.Dic_CardsDeskData[UpCardID]);
        }
        #endregion
    }
}
