/*
 * Fixed battle HUD covering the player's hand fanned along an arc, both sides' mana, the monster's
 * hand count, treasure icons, the draw timer slider, and transient text and dialogue. Every update
 * arrives through message listeners registered in Awake, which read Game.C_TempData.Battle.
 * List_Player[1] is treated as the local player and [0] as the monster side, matching Carp 1
 * versus any other value. Hand layout is recalculated by CardSort, either directly or three frames
 * after a CardSort message via Update.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
namespace WELRINOR
{
    public class UIBattle_UI : BaseUIForm
    {
        public Transform CardPrefab;
        public Transform CardPland;
        public Transform TreaPland;
        public Transform TreaMonsterPland;
        public Transform TreaShow;
        public Slider slider;
        public Text Mana;
        public Transform HandlePlane;
        public Text MonsterMana;
        public Text MonsterHandCardNum;
        public Transform TextBtn;

        private float _FloRotateAngel;
        private bool Sort;
        public Transform TextPrefab;
        public Transform DialoguePrefab;

        /// <summary>
        /// Left-to-right fan order of the player's card objects. CardUpAtt pairs these by index
        /// with List_Player[1].M_List_Cards_Hand, so both lists must stay in the same order.
        /// </summary>
        public List<UnityEngine.GameObject> List_CardsHand = new List<GameObject>();
        /// <summary>
        /// Largest gap between neighbouring card centres; with few cards the fan spacing is capped
        /// here.
        /// </summary>
        private float CardMaxwidth = 300;
        /// <summary>
        /// Total spread shared by all cards once they no longer fit at the maximum gap (more than 4
        /// cards).
        /// </summary>
        private float CardsAllWidth = 1200;
        /// <summary>
        /// Per-card sideways push applied to neighbours while one card is selected.
        /// </summary>
        private float CardSeletwidth = 15;
        /// <summary>
        /// Radius of the circle whose top arc the hand follows.
        /// </summary>
        private float CardsLongR = 2500;
        /// <summary>
        /// Frame countdown before a deferred CardSort runs.
        /// </summary>
        private int SortTime = 3;
        void Awake()
        {
            CurrentUIType.UIForms_Type = UIFormType.Fixed;
            CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
            CurrentUIType.UIForm_LucencyType = UIFormLucenyType.Lucecy;
            Game.C_Localization.AllBulitText(gameObject);
            // Debug buttons that send Win or Lose directly. They are moved under TextBtn so Start
            // can show or hide them together based on GameMod.
            RigisterButtonObjectEvent("btn_Win", (p) =>
            {
                Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("Win","Win"));
            });
            RigisterButtonObjectEvent("btn_Lose", (p) =>
            {
                Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("Lose", "Lose"));
            });
            UnityHelps.FindTheChild(gameObject, "btn_Win").SetParent(TextBtn);
            UnityHelps.FindTheChild(gameObject, "btn_Lose").SetParent(TextBtn);
            // Desk ids follow the same player indices: 1 for the hero, 0 for the monster.
            UnityHelps.FindTheChild(gameObject, "HeroDesk").GetComponent<HeroDeskTouch>().playerId = 1;
            UnityHelps.FindTheChild(gameObject, "MonsterDesk").GetComponent<HeroDeskTouch>().playerId = 0;
            Game.C_MsgEvent.AddMsgListener(Enum_EvenKey.TreaShow, (p) =>
            {
                // The payload is an int[3] of treasure id, type and side. Side 1 goes to the
                // player's panel; any other side goes to the monster's panel.
                if (p.Key == "Create")
                {
                    var TreaId = ((int[])p.Values)[0];
                    var TreaType = ((int[])p.Values)[1];
                    var TreaCarp = ((int[])p.Values)[2];
                    var temp = Instantiate(TreaShow);
                    if (TreaCarp == 1)
                    {
                        temp.SetParent(TreaPland);
                    }
                    else
                    {
                        temp.SetParent(TreaMonsterPland);
                    }
                    temp.transform.localScale = Vector3.one;
                    // The touch handler receives the treasure's name and description text ids from
                    // config.
                    temp.gameObject.AddComponent<TouchShowItem>().IdText = new int[2] { Game.C_CfgData.DataCfg_Treasure[TreaId].Name, Game.C_CfgData.DataCfg_Treasure[TreaId].Des };
                    temp.GetComponent<TreaShowItem>().C_ShowTreaItem(TreaId, TreaType, TreaCarp);
                }
            });
            Game.C_MsgEvent.AddMsgListener(Enum_EvenKey.UICard, (p) =>
            {
                // Only Carp 1 spawns a card object; other sides just refresh the monster hand
                // count. The new card is appended to the right end before mana tinting and the
                // re-fan.
                if (p.Key == "GetCard")
                {
                    var CardData = (BattleCardIniData)p.Values;
                    if (CardData.Carp == 1)
                    {
                        var card = Instantiate(CardPrefab);
                        card.SetParent(CardPland);
                        card.transform.localScale = Vector3.one;
                        card.GetComponent<CardItem>().C_ShowCardItem(CardData, false, true);
                        var temp = card.GetComponent<DragableCard>();
                        temp.CfgId = CardData.CfgId;
                        temp.HandlePlane = HandlePlane;
                        temp.Uid = CardData.UId;
                        List_CardsHand.Add(card.gameObject);
                        CardMana();
                        CardSort();
                    }
                    else
                    {
                        MonsterHandCardNum.text = Game.C_TempData.Battle.List_Player[0].M_List_Cards_Hand.Count.ToString();
                    }
                }
                else if (p.Key == "ClearCard")
                {
                    // The payload is an int side. Clearing the player side destroys every hand
                    // card and empties the list.
                    if ((int)p.Values == 1)
                    {
                        for (int i = 0; i < List_CardsHand.Count; i++)
                        {
                            Destroy(List_CardsHand[i]);
                        }
                        List_CardsHand.Clear();
                    }
                    else
                    {
                        MonsterHandCardNum.text = Game.C_TempData.Battle.List_Player[0].M_List_Cards_Hand.Count.ToString();
                    }

                }
                else if (p.Key == "DiscardCard")
                {
                    var CardData = (BattleCardIniData)p.Values;
                    if (CardData.Carp == 1)
                    {
                        UseCardAnimation(CardData.UId);
                    }
                    else
                    {
                        MonsterHandCardNum.text = Game.C_TempData.Battle.List_Player[0].M_List_Cards_Hand.Count.ToString();
                    }
                }
                else if (p.Key == "UseCard")
                {
                    // Mana text is refreshed and cards are re-tinted before the used card is
                    // removed and the hand re-fanned.
                    Mana.text = Game.C_TempData.Battle.List_Player[1].M_Mana.ToString() + "/" + Game.C_TempData.Battle.List_Player[1].M_ManaMax.ToString();
                    CardMana();
                    UseCardAnimation((int)p.Values);
                }
                else if (p.Key == "AIUseCard")
                {
                    MonsterMana.text = Game.C_TempData.Battle.List_Player[0].M_Mana.ToString() + "/" + Game.C_TempData.Battle.List_Player[0].M_ManaMax.ToString();
                    MonsterHandCardNum.text = Game.C_TempData.Battle.List_Player[0].M_List_Cards_Hand.Count.ToString();
                }
                else if (p.Key == "CardSort")
                {
                    // Only flags a deferred sort; Update runs it three frames later.
                    Sort = true;
                }
                else if (p.Key == "CardSeletSort")
                {
                    // Applies the selection layout and cancels any pending deferred sort, so that
                    // sort cannot undo the spread.
                    CardSortSelet((int)p.Values);
                    Sort = false;
                    SortTime = 3;
                }
                else if (p.Key == "ManaGrow")
                {
                    // The payload is a player index. The scale is reset to 1 first so ScaleFrom
                    // tweens from 1.5× back to 1× even when a previous pop was still running.
                    var i = (int)p.Values;
                    if (i == 1)
                    {
                        Mana.transform.localScale = Vector3.one;
                        iTween.ScaleFrom(Mana.gameObject, new Vector3(1.5f, 1.5f, 1.5f), 0.5f);
                        Mana.text = Game.C_TempData.Battle.List_Player[i].M_Mana.ToString() + "/" + Game.C_TempData.Battle.List_Player[i].M_ManaMax.ToString();
                        CardMana();
                    }
                    else
                    {
                        MonsterMana.transform.localScale = Vector3.one;
                        iTween.ScaleFrom(MonsterMana.gameObject, new Vector3(1.5f, 1.5f, 1.5f), 0.5f);
                        MonsterMana.text = Game.C_TempData.Battle.List_Player[i].M_Mana.ToString() + "/" + Game.C_TempData.Battle.List_Player[i].M_ManaMax.ToString();
                    }
                }
                else if (p.Key == "CardUpAtt")
                {
                    // Refreshes each card from the battle hand entry at the same index.
                    for (int i = 0; i < List_CardsHand.Count; i++)
                    {
                        List_CardsHand[i].GetComponent<CardItem>().ShowChangeCardAtt(Game.C_TempData.Battle.List_Player[1].M_List_Cards_Hand[i]);
                    }
                    CardMana();
                }
            });
            Game.C_MsgEvent.AddMsgListener(Enum_EvenKey.DrawCardTime, (p) =>
            {
                // The payload must be a boxed float; it is written straight into the slider value.
                var time = (float)p.Values;
                slider.value = time;
            });
            Game.C_MsgEvent.AddMsgListener(Enum_EvenKey.UI, (p) =>
            {
                if (p.Key == "ShowText")
                {
                    int TextId = (int)p.Values;
                    Transform temp = Instantiate(TextPrefab);
                    temp.SetParent(transform);
                    temp.transform.localScale = Vector3.one;
                    Game.C_Localization.BulitText(temp.GetComponent<Text>(), TextId);
                    // The text object removes itself after 2 seconds.
                    Destroy(temp.gameObject,2f);
                }
            });
            Game.C_MsgEvent.AddMsgListener(Enum_EvenKey.Dialogue, (p) =>
            {
                if (p.Key == "ShowDialogue")
                {
                    int Dialogue = (int)p.Values;
                    var TeamData = Game.C_CfgData.DataCfg_Teams[Game.C_PlayerData.Maze.mazeMapData.NowIntoTeam];
                    // Negative ids index the current team's dialogue list: −1 gives
                    // TeamData.Dialogue[0] and −3 gives [2]. Non-negative ids are used directly as
                    // dialogue config keys.
                    if (Dialogue < 0)
                    {
                        Dialogue = TeamData.Dialogue[-Dialogue - 1];
                    }
                    var Dia = Game.C_CfgData.DataCfg_Dialogue[Dialogue];
                    Transform temp = Instantiate(DialoguePrefab);
                    temp.SetParent(transform);
                    temp.transform.localScale = Vector3.one;
                    // Shown at a fixed spot for 4 seconds, with the team name as speaker.
                    temp.GetComponent<RectTransform>().anchoredPosition = new Vector2(350, 150);
                    Game.C_Localization.BulitText(temp.Find("Name").GetComponent<Text>(), TeamData.Name);
                    Game.C_Localization.BulitText(temp.Find("Des").GetComponent<Text>(), Dia.Des);
                    Destroy(temp.gameObject, 4);
                }
            });
        }
        /// <summary>
        /// Counts frames, not seconds: a flagged sort runs on the third Update after the flag is
        /// set.
        /// </summary>
        private void Update()
        {
            if (Sort)
            {
                SortTime--;
                if (SortTime <= 0)
                {
                    CardSort();
                    SortTime = 3;
                    Sort = false;
                }
            }
        }
        void Start()
        {
            // GameMod 0 shows the Win/Lose debug buttons; any other mode hides them.
            if (Game.GameMod == 0)
            {
                TextBtn.gameObject.SetActive(true);
            }
            else
            {
                TextBtn.gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// Returns while paused. Because Update clears Sort regardless, a deferred sort requested
        /// during a pause is dropped. Example with 4 cards: Arm = min(300, 300) = 300, card 0 gets
        /// x = −450, y = √(2500² − 450²) − 2500 ≈ −40.8, and tilt ≈ +10.4°. With 8 cards Arm drops
        /// to 150.
        /// </summary>
        private void CardSort()
        {
            if (Game.C_TempData.Battle.Pause)
            {
                return;
            }
            int AllCardsNum = List_CardsHand.Count;
            float Arm = Mathf.Min(CardsAllWidth / AllCardsNum, CardMaxwidth);
            for (int i = 0; i < List_CardsHand.Count; i++)
            {
                float MoveX = -(Arm * ((AllCardsNum - 1) / 2.0f - i));
                float MoveY = Mathf.Sqrt(CardsLongR * CardsLongR - MoveX * MoveX) - CardsLongR;
                // Reordering siblings in index order makes each card draw over the one to its
                // left.
                List_CardsHand[i].transform.SetAsLastSibling();
                List_CardsHand[i].GetComponent<DragableCard>().smallCard.gameObject.SetActive(true);
                List_CardsHand[i].GetComponent<RectTransform>().DOLocalMove(new Vector3(MoveX, MoveY, 0), 0.3f);
                // Tilts each card to the arc's tangent: −asin(x / radius) in degrees, so cards
                // left of centre lean one way and cards right of centre the other.
                List_CardsHand[i].GetComponent<RectTransform>().eulerAngles = new Vector3(0, 0, -Mathf.Asin(MoveX / CardsLongR) / Mathf.PI * 180.0f);
            }
        }
        /// <summary>
        /// Shows the Costef highlight on cards whose cost is no more than the player's current
        /// mana. The cost is parsed from the card's Cost text, so a non-numeric value throws.
        /// </summary>
        private void CardMana()
        {
            for (int i = 0; i < List_CardsHand.Count; i++)
            {
                if (int.Parse(List_CardsHand[i].GetComponent<CardItem>().Cost.text) > Game.C_TempData.Battle.List_Player[1].M_Mana)
                {
                    List_CardsHand[i].GetComponent<CardTouch>().Costef.gameObject.SetActive(false);
                }
                else
                {
                    List_CardsHand[i].GetComponent<CardTouch>().Costef.gameObject.SetActive(true);
                }
            }
        }
        /// <summary>
        /// Finds the index of the card with the given uid (the last match, or 0 if none). With 5 or
        /// more cards, cards left of it shift left and cards right of it shift right by 15 × count;
        /// for 6 cards that is 90 units. The selected card moves to y 0 with no tilt. With fewer
        /// than 5 cards no push is applied.
        /// </summary>
        private void CardSortSelet(int uid)
        {
            int selet = 0;
            int AllCardsNum = List_CardsHand.Count;
            float Arm = Mathf.Min(CardsAllWidth / AllCardsNum, CardMaxwidth);
            float FloMove = 0f;
            for (int i = 0; i < AllCardsNum; i++)
            {
                if (List_CardsHand[i].GetComponent<DragableCard>().Uid != uid) continue;
                selet = i;
            }
            for (int i = List_CardsHand.Count - 1; i >= 0; i--)
            {
                if (AllCardsNum >= 5)
                {
                    if (i < selet)
                    {
                        FloMove = CardSeletwidth * AllCardsNum * -1f;
                    }
                    else
                    {
                        FloMove = CardSeletwidth * AllCardsNum;
                    }
                }
                float MoveX = -(Arm * ((AllCardsNum - 1) / 2.0f - i)) + FloMove;
                float MoveY = Mathf.Sqrt(CardsLongR * CardsLongR - MoveX * MoveX) - CardsLongR;
                if (i != selet)
                {
                    // Walking right to left and moving each unselected card to the front of the
                    // sibling list leaves them in left-to-right order. The selected card then
                    // comes after all of them and draws on top.
                    List_CardsHand[i].transform.SetAsFirstSibling();
                    List_CardsHand[i].GetComponent<RectTransform>().DOLocalMove(new Vector3(MoveX, MoveY, 0), 0.3f);
                    List_CardsHand[i].GetComponent<RectTransform>().eulerAngles = new Vector3(0, 0, -Mathf.Asin(MoveX / CardsLongR) / Mathf.PI * 180.0f);
                }
                else
                {
                    List_CardsHand[i].GetComponent<RectTransform>().DOLocalMove(new Vector3(-(Arm * ((AllCardsNum - 1) / 2.0f - i)), 0, 0), 0.3f);
                    List_CardsHand[i].GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, 0);
                }
            }
        }
        /// <summary>
        /// Destroys the object of the card with the given uid, removes it from the list, then
        /// re-fans the remaining hand.
        /// </summary>
        private void UseCardAnimation(int uid)
        {
            for (int i = 0; i < List_CardsHand.Count; i++)
            {
                if (List_CardsHand[i].GetComponent<DragableCard>().Uid == uid)
                {
                    UnityEngine.Object.Destroy(List_CardsHand[i]);
                    List_CardsHand.Remove(List_CardsHand[i]);
                }
            }
            CardSort();
        }
    }
}
