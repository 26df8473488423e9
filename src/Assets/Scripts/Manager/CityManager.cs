/*
 * Runs the city map scene: it listens for UI and maze-event messages, builds or loads the island
 * map, and changes the player's card desk, treasures and hero attributes. Awake registers the
 * listeners before Start sets up the map. Start finds the first activated island, stores its id
 * and seed in temp data, and sends one of the Mod0, Mod1 or Mod2 award messages to the UI. Maze
 * events change Dic_CardsDeskData, which is keyed by CardId, and new ids come from the hero's
 * m_CardCreatId counter. A CardAddBless message must arrive before CardAddBase for the new card to
 * carry that bless id.
 */
using UnityEngine;
using System.Collections.Generic;

namespace WELRINOR
{
    public class CityManager : MonoBehaviour
    {

        /// <summary>
        /// Static, so it lives across scene loads and is shared by every CityManager. It is
        /// replaced by the saved map, or filled in place by NewCityIsLandMap when the city is new.
        /// </summary>
        private static CityMapData _InstanceCity = new CityMapData();
        /// <summary>
        /// Holds the config id of the last card sent with CardAddBless. It keeps the int default
        /// until such a message arrives, and it is copied into every card created by CardAddBase.
        /// </summary>
        private int BlessCardCfgId;

        /// <summary>
        /// Unity calls Start after Awake, so both message listeners are already registered when the
        /// map is initialised.
        /// </summary>
        void Start()
        {
            iniCityMapIsLand();
        }

        void Awake()
        {
            // The UI channel is matched on string keys. A key that fits none of the checks is
            // ignored, and one message can match only one branch.
            Game.C_MsgEvent.AddMsgListener(Enum_EvenKey.UI, delegate (KeyValuesUpdate p)
            {

                // Both the initial island message and an island click save all player data and
                // leave for the maze scene.
                if (p.Key == "CityIsLandIni" || p.Key == "ClickIsLand")
                {
                    ClickIsLand();
                }
                if (p.Key == "CardAddBless")
                {
                    // Only the config id is kept from the incoming card, and it is remembered here
                    // for the next CardAddBase.
                    BlessCardCfgId = ((CardData)p.Values).CardCfgId;
                }
                if (p.Key == "CardAddBase")
                {
                    CardData cardData;
                    cardData = new CardData();
                    cardData.CardCfgId = ((CardData)p.Values).CardCfgId;
                    // Post-increment: if the counter is 15, this card gets id 15 and the counter
                    // moves to 16. Dictionary.Add throws if that id is already on the desk.
                    cardData.CardId = Game.C_PlayerData.Hero.heroSaveData.m_CardCreatId++;
                    cardData.Bless = BlessCardCfgId;
                    Game.C_PlayerData.Desk.Dic_CardsDeskData.Add(cardData.CardId, cardData);
                    Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("CardBlessShow", cardData));
                    //统计数据--本局一 
                   Game.C_PlayerData.Play.playSaveData.GameSumCard++;
                   // Achievement key 2 is checked against the running card total for this run.
                   // GetCard reports to the same key.
                   Game.C_PlayerData.Play.TryAchieve(2, Game.C_PlayerData.Play.playSaveData.GameSumCard);
                }
            });
            //更新宝物
            Game.C_MsgEvent.AddMsgListener(Enum_EvenKey.MazeEvenCall, delegate (KeyValuesUpdate p)
            {
                // The key is parsed as an int, so a key that is not numeric throws
                // FormatException. Values is cast to the type each case expects.
                switch (int.Parse(p.Key))
                {
                    //老祖的宝具
                    case (int)Enum_MazeEventState.BossTrea:
                        // Here Values carries a treasure config id as a boxed int.
                        GetTrea((int)p.Values);
                        break;
                    case 71:// 升级卡牌
                        UpCard((CardData)p.Values);
                        break;
                    case 72:// 移除卡牌
                        MazeManager.RemoveCard((CardData)p.Values);
                        break;
                    case 73:// 改变卡牌
                        ChangeCard((CardData)p.Values);
                        break;
                    case 74:// 卡牌复制
                        MazeManager.CopyCard((CardData)p.Values);
                        break;
                    case 75:// 卡牌首先
                        // The card's own Frist flag is passed along with the card.
                        MazeManager.FristCard((CardData)p.Values, ((CardData)p.Values).Frist);
                        break;
                    default:
                        break;
                }
            });

        }
        //点击岛屿后的返回操作
        void ClickIsLand()
        {
            // All four data sets are saved before the maze scene loads, so that scene starts from
            // the stored state.
            Game.C_PlayerData.Desk.SaveCardsDeskData();
            Game.C_PlayerData.Hero.SaveHeroSaveData();
            Game.C_PlayerData.Trea.SaveTreaDeskData();
            Game.C_PlayerData.Play.SavePlayData();
            Game.C_Scene.LoadScene((int)Enum_BuildModel.Maze);
        }



        //初始化地图岛屿
        void iniCityMapIsLand()
        {

            // A saved city is reused as it is. A new city is generated and saved at once, so its
            // seeds stay the same when the scene is reloaded.
            if (!Game.C_PlayerData.City.IsNewCity)
            {
                _InstanceCity = Game.C_PlayerData.City.mazeCityData;
            }
            else
            {
                _InstanceCity.NewCityIsLandMap();
                Game.C_PlayerData.City.SaveCityData(_InstanceCity);
            }
            // Only the first island in Activate state, in dictionary enumeration order, is
            // handled. The break at the end of the branch stops the loop after it.
            foreach (var item in _InstanceCity.List_CityIsLand)
            {
                if (item.Value.IsLandState == CityIsLandState.Activate)
                {
                    // The selected island's id and seed are put in temp data for the maze scene to
                    // read.
                    Game.C_TempData.str_MainCity.SeletLandId = item.Value.IsLandId;
                    Game.C_TempData.str_MainCity.SeletLandSeed = item.Value.IniSeed;
                    AreaAwardData m_award;
                    m_award = new AreaAwardData();

                    // Island 1 offers the bless award. If the hero has no bless, Mod0 is sent;
                    // otherwise Mod1 is sent with the hero's bless cards.
                    if (item.Value.IsLandId == 1)//第一关判断是否祝福
                    {
                        if (!Game.C_PlayerData.Hero.heroSaveData.m_Bless)
                        {
                            Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("Mod0", 0));//无祝福的情况
                        }
                        else
                        {
                            m_award.Cards = new List<CardData>();
                            // The award holds the hero's own m_BlessCard list object, so any
                            // change to it through the award also changes the saved hero list.
                            m_award.Cards = Game.C_PlayerData.Hero.heroSaveData.m_BlessCard;

                            Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("Mod1", m_award));
                        }
                    }
                    else
                    {
                        m_award.Treasure = new List<int>();
                        // Takes the first three ids from m_BossTrea and removes them, so later
                        // calls get the next ones. For example, [5, 8, 2, 9] yields [5, 8, 2] and
                        // leaves [9]. With fewer than three entries it throws
                        // ArgumentOutOfRangeException.
                        for (int i = 0; i < 3; i++)
                        {
                            m_award.Treasure.Add(Game.C_PlayerData.Hero.heroSaveData.m_BossTrea[0]);
                            Game.C_PlayerData.Hero.heroSaveData.m_BossTrea.RemoveAt(0);
                        }
                        Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("Mod2", m_award));
                    }
                    break;
                }
            }
        }


        //stopid:老祖的宝物
        void GetTrea(int Id)
        {
            // Counts copies per treasure id. The first copy of an id is added with a count of 1.
            if (Game.C_PlayerData.Trea.Dic_TreasureDeskData.ContainsKey(Id))
            {
                Game.C_PlayerData.Trea.Dic_TreasureDeskData[Id]++;
            }
            else
            {
                Game.C_PlayerData.Trea.Dic_TreasureDeskData.Add(Id, 1);
            }
            //宝物效果掉落
            for (int j = 0; j < Game.C_CfgData.DataCfg_Treasure[Id].AttType.Length; j++)
            {
                // AttType and AttVal are parallel arrays, and a type of 0 is skipped. For example,
                // AttType [3, 0] with AttVal [5, 9] adds 5 to maze attribute 3 only.
                if (Game.C_CfgData.DataCfg_Treasure[Id].AttType[j] != 0)
                {
                    Game.C_PlayerData.Hero.heroSaveData.m_HeroMazeAtt[(Enum_HeroMazeAtt)Game.C_CfgData.DataCfg_Treasure[Id].AttType[j]] +=
    Game.C_CfgData.DataCfg_Treasure[Id].AttVal[j];
                }
            }
            // Battle attributes follow the same parallel-array rule, using BattleAttType and
            // BattleAttVal.
            for (int j = 0; j < Game.C_CfgData.DataCfg_Treasure[Id].BattleAttType.Length; j++)
            {
                if (Game.C_CfgData.DataCfg_Treasure[Id].BattleAttType[j] != 0)
                {
                    Game.C_PlayerData.Hero.heroSaveData.m_HeroBatleAtt[(Enum_HeroBattleAtt)Game.C_CfgData.DataCfg_Treasure[Id].BattleAttType[j]]
                        += Game.C_CfgData.DataCfg_Treasure[Id].BattleAttVal[j];
                }
            }

            // TriggerType bands: 1–10 open the card-upgrade desk for a category, 11–20 upgrade
            // TriggerVal random cards of type TriggerType−10, and 21–30 give TriggerVal cards from
            // the boss queue. Values above 30 do nothing here.
            if (Game.C_CfgData.DataCfg_Treasure[Id].TriggerType > 0)
            {
                //随机升级卡牌--WarlockCard_Up
                if (Game.C_CfgData.DataCfg_Treasure[Id].TriggerType <= 10)
                {
                    // The form is shown before its message is sent, so it is open when the
                    // category key arrives.
                    Game.C_UI.ShowUIForms(ConstPro.UIMaze_CardUpDesk);

                    // Each case sends the Enum_UpDeskType value as a string key, with TriggerType
                    // as the value. TriggerType 10 falls to default, which opens the desk and
                    // sends no message.
                    switch (Game.C_CfgData.DataCfg_Treasure[Id].TriggerType)
                    {
                        case 1://法术--Wizard_Spell

                            Game.C_MsgEvent.SendMessage(Enum_EvenKey.CardUpDesk,new KeyValuesUpdate(((int)Enum_UpDeskType.Spell).ToString (),
                                Game.C_CfgData.DataCfg_Treasure[Id].TriggerType));
                            break;
                        case 2://召唤--Warlock_SummonUnit
                            Game.C_MsgEvent.SendMessage(Enum_EvenKey.CardUpDesk, new KeyValuesUpdate(((int)Enum_UpDeskType.Summon).ToString(),
                               Game.C_CfgData.DataCfg_Treasure[Id].TriggerType));
                            break;
                        case 3://施法--Warlock_SpellUnit
                            Game.C_MsgEvent.SendMessage(Enum_EvenKey.CardUpDesk, new KeyValuesUpdate(((int)Enum_UpDeskType.Cast).ToString(),
                               Game.C_CfgData.DataCfg_Treasure[Id].TriggerType));
                            break;
                        case 4://地裂斩
                            Game.C_MsgEvent.SendMessage(Enum_EvenKey.CardUpDesk, new KeyValuesUpdate(((int)Enum_UpDeskType.Break).ToString(),
                               Game.C_CfgData.DataCfg_Treasure[Id].TriggerType));
                            break;
                        case 5://法力--Mage_Mana
                            Game.C_MsgEvent.SendMessage(Enum_EvenKey.CardUpDesk, new KeyValuesUpdate(((int)Enum_UpDeskType.Energy).ToString(),
                               Game.C_CfgData.DataCfg_Treasure[Id].TriggerType));
                            break;
                        case 6://近战单位--Warrior_Attack
                            Game.C_MsgEvent.SendMessage(Enum_EvenKey.CardUpDesk, new KeyValuesUpdate(((int)Enum_UpDeskType.Attack).ToString(),
                               Game.C_CfgData.DataCfg_Treasure[Id].TriggerType));
                            break;
                        case 7://远程单位--Ranger_Range
                            Game.C_MsgEvent.SendMessage(Enum_EvenKey.CardUpDesk, new KeyValuesUpdate(((int)Enum_UpDeskType.Range).ToString(),
                               Game.C_CfgData.DataCfg_Treasure[Id].TriggerType));
                            break;
                        case 8://治疗单位--Bishop_Protect
                            Game.C_MsgEvent.SendMessage(Enum_EvenKey.CardUpDesk, new KeyValuesUpdate(((int)Enum_UpDeskType.Protect).ToString(),
                               Game.C_CfgData.DataCfg_Treasure[Id].TriggerType));
                            break;
                        case 9://法师释放速度--Mage_Speed
                            Game.C_MsgEvent.SendMessage(Enum_EvenKey.CardUpDesk, new KeyValuesUpdate(((int)Enum_UpDeskType.Speed).ToString(),
                               Game.C_CfgData.DataCfg_Treasure[Id].TriggerType));
                            break;
                        default:
                            break;
                    }
                }
                //获得指定职业卡牌(祭司银钱,牧师瘟疫,法师冰霜)
                else if (Game.C_CfgData.DataCfg_Treasure[Id].TriggerType <= 20)
                {
                    // For example, TriggerType 13 with TriggerVal 2 calls RandUpCard(3) twice, and
                    // each call picks its card again from the current desk.
                    for (int n = 0; n < Game.C_CfgData.DataCfg_Treasure[Id].TriggerVal; n++)
                    {
                        RandUpCard(Game.C_CfgData.DataCfg_Treasure[Id].TriggerType - 10);
                    }
                }
                //给于卡牌奖励
                else if (Game.C_CfgData.DataCfg_Treasure[Id].TriggerType <= 30)
                {
                    for (int n = 0; n < Game.C_CfgData.DataCfg_Treasure[Id].TriggerVal; n++)
                    {
                        // Each call takes the next card from the hero's m_BossCard queue, so
                        // TriggerVal cards are drawn in queue order.
                        GetCard(-Game.C_CfgData.DataCfg_Treasure[Id].TriggerType + 20);
                    }
                }
            }


            Debug.Log("Trea=" + Id);

            // The UI is refreshed only after every attribute and card change above has been
            // applied.
            Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("TreaAward", Id));//刷新宝物显示
            Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("AttUpData", 0));//更新属性信息  


            //统计数据--本局三 
            Game.C_PlayerData.Play.playSaveData.GameSumTrea++;
            // Achievement key 3 is checked against the running treasure total for this run.
            Game.C_PlayerData.Play.TryAchieve(3, Game.C_PlayerData.Play.playSaveData.GameSumTrea);
        }
        //获得一张卡牌
        void GetCard(int id)
        {
            CardData cardData;
            cardData = new CardData();
            // Takes the head of m_BossCard and removes it. An empty queue throws
            // ArgumentOutOfRangeException.
            cardData.CardCfgId = Game.C_PlayerData.Hero.heroSaveData.m_BossCard[0];
            Game.C_PlayerData.Hero.heroSaveData.m_BossCard.RemoveAt(0);

            // Each new card gets a fresh id from the shared counter, the same way as in
            // CardAddBase.
            cardData.CardId = Game.C_PlayerData.Hero.heroSaveData.m_CardCreatId++;
            Game.C_PlayerData.Desk.Dic_CardsDeskData.Add(cardData.CardId, cardData);


            Debug.Log("GetCard=" + cardData.CardCfgId);
            Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("CardAward", cardData));//刷新卡片显示


            //统计数据--本局2 
            Game.C_PlayerData.Play.playSaveData.GameSumCard++;
            Game.C_PlayerData.Play.TryAchieve(2, Game.C_PlayerData.Play.playSaveData.GameSumCard);
        }

        //改变卡牌:换成一张老祖的卡牌
        void ChangeCard(CardData carddata)
        {
            // The replacement takes the next boss card's config id and keeps only the old CardId.
            // Frist and Bless are not carried over from the old card.
            CardData _changeCard = new CardData();
            _changeCard.CardCfgId = Game.C_PlayerData.Hero.heroSaveData.m_BossCard[0];
            Game.C_PlayerData.Hero.heroSaveData.m_BossCard.RemoveAt(0);
            _changeCard.CardId = carddata.CardId;
            // Indexer assignment puts the new card in the old card's slot, and adds the entry if
            // the id is absent.
            Game.C_PlayerData.Desk.Dic_CardsDeskData[carddata.CardId] = _changeCard;
            Debug.Log("ChangeCard=" + _changeCard.CardCfgId);
            Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("CardChange", _changeCard));
        }

        //随机升级一张卡牌
        void RandUpCard(int type)
        {
            // Candidates are desk card ids whose config UpCard is not 1. A nonzero type also
            // requires the config Type to match.
            List<int> List_cards = new List<int>();
            foreach (var item in Game.C_PlayerData.Desk.Dic_CardsDeskData)
            {
                if (Game.C_CfgData.DataCfg_Card[item.Value.CardCfgId].UpCard == 1)
                {
                    continue;
                }
                else
                {
                    if (type != 0)
                    {
                        if (Game.C_CfgData.DataCfg_Card[item.Value.CardCfgId].Type != type)
                        {
                            continue;
                        }
                    }
                }
                List_cards.Add(item.Key);
            }
            // With no candidates the call returns without any change or UI message.
            if (List_cards.Count == 0)
            {
                return;
            }

            // Uses the game's seeded random, so the pick follows the run's seed.
            int RandId = Game.C_RandSeed.RandUesSeedList<int>(List_cards);
            UpCard(Game.C_PlayerData.Desk.Dic_CardsDeskData[RandId]);


        }
        //卡牌升级
        void UpCard(CardData carddata)
        {
            CardData OldCard = carddata;
            CardData newCard = new CardData();
            // The upgraded config id is the old one plus Card_Up_Change (20000); for example,
            // 10105 becomes 30105. CardId, Frist and Bless are kept.
            newCard.CardCfgId = OldCard.CardCfgId + ConstPro.Card_Up_Change;
            newCard.CardId = OldCard.CardId;
            newCard.Frist = OldCard.Frist;
            newCard.Bless = OldCard.Bless;

            // A new CardData object replaces the desk entry; the object passed in is left
            // unchanged.
            Game.C_PlayerData.Desk.Dic_CardsDeskData[OldCard.CardId] = newCard;

            Debug.Log("CardUp=" + Game.C_PlayerData.Desk.Dic_CardsDeskData[newCard.CardId].CardCfgId);
            Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("CardAward", newCard));//显示
        }
    }

}
