/*
 * Runs the maze shop. When a ShopAward message delivers an AreaAwardData, it fills a scrolling
 * panel with card and treasure items. It also sells card removal and card change. Start computes
 * both prices once, from hero level and earlier purchase counts. A click checks gold and then
 * opens UIMaze_CardUpDesk in the matching mode. Gold is deducted only when that form answers with
 * CardRemove or CardChange; the answer also raises the purchase count and hides that button.
 */
using static WELRINOR.Game;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace WELRINOR
{
    public class UIMaze_Shop : BaseUIForm
    {
        public Transform CardPrefab;
        public Transform TreaPrefab;
        public Transform CardPanel;
        public Transform ScrollPanel;
        public Transform BtnRemoveCard;
        public Text RemoveCardGold;
        public Transform BtnChangeCard;
        public Text ChangeCardGold;

        /// <summary>
        /// Payload of the last ShopAward message, read by ShowShopItem; it stays null until such a
        /// message arrives.
        /// </summary>
        private AreaAwardData data;
        /// <summary>
        /// Set once in Start and used twice: for the click-time gold check and for the later
        /// deduction.
        /// </summary>
        private int RemovePrice;
        private int ChangePrice;

        private void Awake()
        {
            CurrentUIType.UIForms_Type = UIFormType.Normal;
            CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
            CurrentUIType.UIForm_LucencyType = UIFormLucenyType.Lucecy;
            C_Localization.AllBulitText(gameObject);
            // Given the names that the registrations below use.
            BtnRemoveCard.name = "Btn_Remove";
            BtnChangeCard.name = "Btn_Change";
            RigisterButtonObjectEvent("Btn_Remove", p =>
            {
                // Gold is only checked here, not spent; the deduction waits for the CardRemove
                // reply. With too little gold, ShowText with 1000 is sent instead.
                if (C_PlayerData.Hero.heroSaveData.m_HeroGold >= RemovePrice)
                {
                    C_UI.ShowUIForms("UIMaze_CardUpDesk");
                    C_MsgEvent.SendMessage(Enum_EvenKey.CardUpDesk, new KeyValuesUpdate(((int)Enum_CardUpDeskType.DeleteCard).ToString(), 0));
                }
                else
                {
                    C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("ShowText", 1000));
                }
            });

            RigisterButtonObjectEvent("Btn_Change", p =>
            {
                if (C_PlayerData.Hero.heroSaveData.m_HeroGold >= ChangePrice)
                {
                    C_UI.ShowUIForms("UIMaze_CardUpDesk");
                    C_MsgEvent.SendMessage(Enum_EvenKey.CardUpDesk, new KeyValuesUpdate(((int)Enum_CardUpDeskType.ChangeCardOne).ToString(), 0));
                }
                else
                {
                    C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("ShowText", 1000));
                }
            });

            RigisterButtonObjectEvent("Btn_Ok", p =>
            {
                C_UI.CloseUIForms("UIMaze_Shop");
                C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("ShopExit", 0));
            });



            C_MsgEvent.AddMsgListener(Enum_EvenKey.UI, p =>
            {
                if (p.Key == "ShopAward")
                {
                    data = (AreaAwardData)p.Values;
                    ShowShopItem();
                }

                if (p.Key == "CardRemove")
                {
                    // Spends the price fixed in Start. The raised ShopRemoveCount makes the next
                    // price Start computes higher. GoldUpData announces the change.
                    C_PlayerData.Hero.heroSaveData.m_HeroGold -= RemovePrice;
                    C_PlayerData.Hero.heroSaveData.ShopRemoveCount++;
                    BtnRemoveCard.gameObject.SetActive(false);
                    C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("GoldUpData", 0));
                }

                if (p.Key == "CardChange")
                {
                    C_PlayerData.Hero.heroSaveData.m_HeroGold -= ChangePrice;
                    C_PlayerData.Hero.heroSaveData.ShopChangeCount++;
                    BtnChangeCard.gameObject.SetActive(false);
                    C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("GoldUpData", 0));
                }
            });
        }

        private void Start()
        {
            // At level 3 or above, removal costs 150 plus 150 per earlier removal, and change
            // costs 100 plus 50 per earlier change, so two earlier changes give 200. Below level
            // 3, removal costs 50 plus 100 each and change costs 25 plus 25 each, so one earlier
            // removal gives 150.
            if(C_PlayerData.Hero.heroSaveData.m_GameHeroLevel>= 3)
            {
                RemovePrice = 150 + (C_PlayerData.Hero.heroSaveData.ShopRemoveCount) * 150;
                ChangePrice = 100 + (C_PlayerData.Hero.heroSaveData.ShopChangeCount) * 50;
            }
            else
            {
                RemovePrice = 50 + (C_PlayerData.Hero.heroSaveData.ShopRemoveCount) * 100;
                ChangePrice = 25 + (C_PlayerData.Hero.heroSaveData.ShopChangeCount) * 25;
            }


            ChangeCardGold.text = ChangePrice.ToString();
            RemoveCardGold.text = RemovePrice.ToString();
        }

        private void ShowShopItem()
        {
            // Clears the previous items. Unity's Destroy is deferred to the end of the frame, so
            // indexing against childCount while destroying still visits every child.
            for(int i =0; i < CardPanel.transform.childCount; i++)
            {
                GameObject child = CardPanel.transform.GetChild(i).gameObject;
                Destroy(child);
            }
            //计算滚动偏移
            float stepY = Mathf.Max(((data.Cards.Count + data.Treasure.Count) / 5 - 2), 0) * -280;
            // stepY divides the item total into rows of five with integer division and leaves two
            // rows free. For example, 14 items give 14/5=2, then 2-2=0, so no shift; 15 items give
            // one extra row, so -280. Setting offsetMin.y to that value moves the panel's bottom
            // edge down.
            ScrollPanel.GetComponent<RectTransform>().offsetMin =
                new Vector2(ScrollPanel.GetComponent<RectTransform>().offsetMin.x, stepY);
            for (int i = 0; i < data.Cards.Count; i++)
            {
                CardData temp = data.Cards[i];
                // Cards are added before treasures, so they come first in child order. Scale is
                // reset after SetParent, which by default keeps world scale. TouchCardShop is
                // added at runtime and linked to the item's SmallCard.
                Transform go = Instantiate(CardPrefab);
                go.SetParent(CardPanel);
                go.transform.localScale = Vector3.one;
                go.gameObject.AddComponent<TouchCardShop>().smallcard = go.GetComponent<CardItem>().SmallCard;
                go.GetComponent<CardItem>().C_ShowCardItem(temp, true, false);
            }

            for (int i = 0; i < data.Treasure.Count; i++)
            {
                // Treasures are plain ids, shown through C_ShowTreaItem with a TouchTreaShop
                // handler.
                int temp = data.Treasure[i];
                Transform TreaItem = Instantiate(TreaPrefab);
                TreaItem.SetParent(CardPanel);
                TreaItem.transform.localScale = Vector3.one;
                TreaItem.gameObject.AddComponent<TouchTreaShop>().smallcard = TreaItem.GetComponent<CardItem>().SmallCard;
                TreaItem.GetComponent<CardItem>().C_ShowTreaItem(temp, true, 1);
            }
        }
    }
}
