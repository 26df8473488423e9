/*
 * Fixed, normal-mode maze screen that shows the hero's gold, HP, four battle attributes and name,
 * and plays short card and treasure pop-ups. Awake registers the two buttons and the message
 * listeners. Refresh messages update the text at once, while card, text and treasure events are
 * wrapped in Showdata records and pushed onto showList. Update then takes one record every 0.3
 * seconds and hands it to the matching show method. Each show method instantiates a prefab under
 * this form and schedules its destruction.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using WELRINOR;
using DG.Tweening;


namespace WELRINOR
{
    public class UIMaze_UI : BaseUIForm
    {
        public Text GoldVal;
        public Text HPVal;
        public Text HeroName;
        public Text Att_1_Val;
        public Text Att_2_Val;
        public Text Att_3_Val;
        public Text Att_4_Val;

        public Transform Card;
        public Transform CardAward;
        public Transform TreaAward;
        public Transform CardRemove;
        public Transform AchievePrefab;
        public Transform TextPrefab;

        /// <summary>
        /// Countdown to the next pop-up. It only runs while showList has entries and is reset to
        /// 0.3 after each one, so an item queued after an idle spell still waits the remaining
        /// time.
        /// </summary>
        private float showtime =0.3f;
        /// <summary>
        /// Pending pop-ups. The type code picks the Update switch case: 1 award, 2 remove, 3 first,
        /// 4 change, 5 text, 6 treasure.
        /// </summary>
        List<Showdata> showList = new List<Showdata>();

        /// <summary>
        /// 初始化UI
        /// </summary>
        void Awake()
        {
            this.CurrentUIType.UIForms_Type = UIFormType.Fixed;
            this.CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
            this.CurrentUIType.UIForm_LucencyType = UIFormLucenyType.Lucecy;
            Game.C_Localization.AllBulitText(gameObject);

            RigisterButtonObjectEvent("btn_Return", delegate (GameObject p){
                // Leaves for scene index 2.
                Game.C_Scene.LoadScene(2);     
            });
            RigisterButtonObjectEvent("btn_Desk", delegate (GameObject p) {
                Game.C_UI.ShowUIForms("UICardDesk");
            });

            // Achievement pop-ups bypass the queue: each message spawns an item under this form
            // right away, and its scale is reset to 1 after parenting.
            Game.C_MsgEvent.AddMsgListener(Enum_EvenKey.Achieve, delegate (KeyValuesUpdate p) {
                int id = (int)p.Values;
                Transform go = Instantiate(AchievePrefab);
                go.SetParent(transform);
                go.localScale = new Vector3(1,1,1);
                go.GetComponent<AchieveShowItem>().C_ShowAchieveItem(id);         
            });

            // Gold, HP, attribute and bless messages act at once. The other keys only enqueue a
            // Showdata, so their pop-ups appear later, one per 0.3 s tick.
            Game.C_MsgEvent.AddMsgListener(Enum_EvenKey.UI,delegate (KeyValuesUpdate p) {
                if (p.Key == "GoldUpData")
                {
                    GoldUpData();
                }
                if (p.Key == "HpUpData")
                {
                    HpUpData();
                }
                if (p.Key == "AttUpData")
                {
                    AttUpData();
                }
                if (p.Key == "CardAward")
                {
                    Showdata showdata = new Showdata();
                    // Values must hold a CardData for these keys, or the cast throws.
                    showdata.data = (CardData)p.Values;
                    showdata.type = 1;
                    showList.Add(showdata);
                }
                if (p.Key == "CardBlessShow")
                {
                    CardBlessShow((CardData)p.Values);
                }
                if (p.Key == "CardRemove")
                {
                    Showdata showdata = new Showdata();
                    showdata.data = (CardData)p.Values;
                    showdata.type = 2;
                    showList.Add(showdata);
                }
                if (p.Key == "CardFrist")
                {
                    Showdata showdata = new Showdata();
                    showdata.data = (CardData)p.Values;
                    showdata.type = 3;
                    showList.Add(showdata);
                }
                if (p.Key == "CardChange")
                {
                    Showdata showdata = new Showdata();
                    showdata.data = (CardData)p.Values;
                    showdata.type = 4;
                    showList.Add(showdata);
                }
                if (p.Key == "ShowText")
                {
                    Showdata showdata = new Showdata();
                    // ShowText and TreaAward carry an int id, stored in CardCfgId of an empty
                    // CardData so it fits the same queue record. For ShowText it is a localization
                    // id read by TextShow; for TreaAward it is a treasure config id read by
                    // TreaShow.
                    showdata.data = new CardData();
                    showdata.data.CardCfgId = (int)p.Values;
                    showdata.type = 5;
                    showList.Add(showdata);
                }
                if (p.Key == "TreaAward")
                {
                    Showdata showdata = new Showdata();
                    showdata.data = new CardData();
                    showdata.data.CardCfgId = (int)p.Values;
                    showdata.type = 6;
                    showList.Add(showdata);
                }
            });

        }

        /// <summary>
        /// Refreshes all four text groups from the saved hero data each time the form is activated.
        /// </summary>
        private void OnEnable()
        {
            AttUpData();
            GoldUpData();
            HpUpData();
            HeroNameUpData();
        }

        void Update()
        {
            // With nothing queued the timer is left where it is.
            if (showList.Count==0)
            {
                return;
            }

            showtime -= Time.deltaTime;
            if (showtime > 0)
            {
                return;
            }
            showtime = 0.3f;

            // Takes the last entry, so the queue is last-in first-out. An award and a removal
            // queued in the same frame show the removal first and the award 0.3 s later.
            Showdata showdata= showList[showList.Count-1];

            switch (showdata.type)
            {
                case 1:
                    CardAwardShow(showdata.data);
                    break;

                case 2:
                    CardRemoveShow(showdata.data);
                    break;

                case 3:
                    CardFristShow(showdata.data);
                    break;

                case 4:
                    CardChangeShow(showdata.data);
                    break;

                case 5:
                    TextShow(showdata.data);
                    break;

                case 6:
                    TreaShow(showdata.data);
                    break;
                default:
                    break;
            }
            // The entry is removed only after it is shown; an unknown type code is dropped without
            // a pop-up.
            showList.RemoveAt(showList.Count - 1);
        }
              
        void GoldUpData()
        {
            GoldVal.text = Game.C_PlayerData.Hero.heroSaveData.m_HeroGold.ToString();
        }
        void AttUpData()
        {
            Att_1_Val.text = Game.C_PlayerData.Hero.heroSaveData.m_HeroBatleAtt[Enum_HeroBattleAtt.Attack].ToString();
            Att_2_Val.text = Game.C_PlayerData.Hero.heroSaveData.m_HeroBatleAtt[Enum_HeroBattleAtt.Defend].ToString();
            Att_3_Val.text = Game.C_PlayerData.Hero.heroSaveData.m_HeroBatleAtt[Enum_HeroBattleAtt.Power].ToString();
            Att_4_Val.text = Game.C_PlayerData.Hero.heroSaveData.m_HeroBatleAtt[Enum_HeroBattleAtt.Defence_Magic].ToString();
        }
        void HpUpData()
        {
            // Shown as current/max, e.g. 35/50.
            HPVal.text = Game.C_PlayerData.Hero.heroSaveData.m_HeroHp.ToString() + "/" + Game.C_PlayerData.Hero.heroSaveData.m_HeroHpMax.ToString();
        }
        void HeroNameUpData()
        {
            // Looks up the hero config by the saved hero id and localizes its Name key into
            // HeroName.
            Game.C_Localization.BulitText(HeroName,Game.C_CfgData.DataCfg_Hero[Game.C_PlayerData.Hero.heroSaveData.m_HeroId].Name);
        }

        /// <summary>
        /// Award pop-up: a card is placed inside a CardAward canvas, and the whole canvas is
        /// destroyed after 1 s, taking the card with it.
        /// </summary>
        void CardAwardShow(CardData cardData)
        {
            Transform CardCanvas = Instantiate(CardAward);
            CardCanvas.SetParent(transform);
            Transform Card1 = Instantiate(Card);
            Card1.SetParent(CardCanvas);
            Card1.transform.localScale = Vector3.one;
            Card1.GetComponent<CardItem>().C_ShowCardItem(cardData);

            Destroy(CardCanvas.gameObject,1);
        }

        /// <summary>
        /// Runs immediately rather than through the queue. The bless card, whose id comes from
        /// cardData.Bless, slides in from x -300, and the base card slides in from x 300. Both are
        /// at 1.5 scale and meet at the center over 2 s. At 2 s the coroutine shows the original
        /// card as an award. Both sliding cards are destroyed at 2.1 s, so they briefly overlap
        /// that award.
        /// </summary>
        void CardBlessShow(CardData cardData)
        {
            CardData baseCardData = new CardData();
            CardData blessCardData = new CardData();
            baseCardData.CardCfgId =  cardData.CardCfgId;
            blessCardData.CardCfgId = cardData.Bless;
 
            Transform Card1 = Instantiate(Card);
            Card1.SetParent(transform);
            Card1.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            Card1.GetComponent<CardItem>().C_ShowCardItem(blessCardData);
          
            Transform Card2 = Instantiate(Card);
            Card2.SetParent(transform);
            Card2.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            Card2.GetComponent<CardItem>().C_ShowCardItem(baseCardData);


            Card1.GetComponent<RectTransform>().anchoredPosition = new Vector3(-300, 0, 0);
            Card1.GetComponent<RectTransform>().DOAnchorPos( new Vector3(0, 0, 0),2);
            Card2.GetComponent<RectTransform>().anchoredPosition = new Vector3(300, 0, 0);
            Card2.GetComponent<RectTransform>().DOAnchorPos(new Vector3(0, 0, 0), 2);

            StartCoroutine(OnTweenComplete(cardData));

            Destroy(Card1.gameObject,2.1f);
            Destroy(Card2.gameObject, 2.1f);
        }
        IEnumerator OnTweenComplete(CardData cardData)
        {
            // Waits the same 2 s as the slide tweens before showing the award.
            yield return new WaitForSeconds(2);
            CardAwardShow(cardData);
            yield return null;
        }
        /// <summary>
        /// Same as the award pop-up but inside the CardRemove canvas.
        /// </summary>
        void CardRemoveShow(CardData cardData)
        {
            Transform CardCanvas = Instantiate(CardRemove);
            CardCanvas.SetParent(transform);
            Transform Card1 = Instantiate(Card);
            Card1.SetParent(CardCanvas);
            Card1.transform.localScale = Vector3.one;
            Card1.GetComponent<CardItem>().C_ShowCardItem(cardData);

            Destroy(CardCanvas.gameObject, 1);
        }
        /// <summary>
        /// Same layout, CardAward canvas and 1 s lifetime as CardAwardShow.
        /// </summary>
        void CardFristShow(CardData cardData)
        {
            Transform CardCanvas = Instantiate(CardAward);
            CardCanvas.SetParent(transform);
            Transform Card1 = Instantiate(Card);
            Card1.SetParent(CardCanvas);
            Card1.transform.localScale = Vector3.one;
            Card1.GetComponent<CardItem>().C_ShowCardItem(cardData);

            Destroy(CardCanvas.gameObject, 1);
        }
        /// <summary>
        /// Also identical to CardAwardShow.
        /// </summary>
        void CardChangeShow(CardData cardData)
        {
            Transform CardCanvas = Instantiate(CardAward);
            CardCanvas.SetParent(transform);
            Transform Card1 = Instantiate(Card);
            Card1.SetParent(CardCanvas);
            Card1.transform.localScale = Vector3.one;
            Card1.GetComponent<CardItem>().C_ShowCardItem(cardData);

            Destroy(CardCanvas.gameObject, 1);
        }
        /// <summary>
        /// Text tip localized from the id in CardCfgId. It lives 2 s, longer than the 1 s card
        /// pop-ups.
        /// </summary>
        void TextShow(CardData cardData)
        {
            Transform Tips= Instantiate(TextPrefab);
            Tips.SetParent(transform);
            Tips.transform.localScale = Vector3.one;
            Game.C_Localization.BulitText(Tips.GetComponent<Text>(), cardData.CardCfgId);

            Destroy(Tips.gameObject, 2);
        }
        void TreaShow(CardData cardData)
        {
            Transform Tips = Instantiate(TreaAward);
            Tips.SetParent(transform);
            Tips.transform.localScale = Vector3.one;
            CardItem cardItem = Tips.GetComponent<CardItem>();
            // CardCfgId holds a treasure id here, not a card id.
            Cfg_Treasure data = Game.C_CfgData.DataCfg_Treasure[cardData.CardCfgId];
            Game.C_Localization.BulitText(cardItem.Name, data.Name);
            // The icon comes from a Resources prefab named Treasure_ plus the config Icon, taking
            // the sprite of its SpriteRenderer.
            cardItem.CardImgae.sprite = Resources.Load<GameObject>("IconSprite/Treasure_"+data.Icon).GetComponent<SpriteRenderer>().sprite;

            Destroy(Tips.gameObject, 1);
        }


    }
}
