/*
 * Builds the scrollable list of desk cards from which the player picks a card for a maze card
 * operation. A CardUpDesk message names the operation by an Enum_CardUpDeskType name. The listener
 * sets the title and calls one of five list builders, passing the message value as a card Type
 * filter or Frist value where needed. Each builder clears CardPanel and walks the player's desk,
 * filtering cards and adding one view per remaining card with a touch component specific to that
 * operation. It shows a no-cards notice when nothing qualifies and stretches ScrollPanel to fit
 * the count.
 */
using static WELRINOR.Game;
using UnityEngine;
using UnityEngine.UI;

namespace WELRINOR
{
    public class UIMaze_CardUpDesk : BaseUIForm
    {
        public Transform CardPrefab;
        public Transform CardRemovePrefab;
        public Transform CardPanel;
        public Transform ScrollPanel;
        public Text Tile;
        public Text NoCardTile;

        private void Awake()
        {
            CurrentUIType.UIForms_Type = UIFormType.Fixed;
            CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
            CurrentUIType.UIForm_LucencyType = UIFormLucenyType.Lucecy;
            
            C_Localization.AllBulitText(gameObject);
            RigisterButtonObjectEvent("Btn_Return", p =>
            {
                C_UI.CloseUIForms("UIMaze_CardUpDesk");
            });

            // Both buttons only close the list; no card operation is sent from here.
            RigisterButtonObjectEvent("Btn_Ok", p =>
            {
                C_UI.CloseUIForms("UIMaze_CardUpDesk");
            });
            //构建卡牌列表
            C_MsgEvent.AddMsgListener(Enum_EvenKey.CardUpDesk, p =>
            {
                // p.Key must be a name in Enum_CardUpDeskType and is switched on its integer
                // value. Enum.Parse throws for an unknown name, and a value outside 0 to 11
                // matches no case and leaves the list as it was.
                switch ((int)System.Enum.Parse(typeof(Enum_CardUpDeskType), p.Key))
                {
                    case 0:
                    {
                        //卡牌升级
                        C_Localization.BulitText(Tile, 321);
                        // p.Values is the card Type to list, where 0 means every type.
                        CardUpDesk((int)p.Values);
                        break;
                    }
                    case 1:
                    {
                        //卡牌移除
                        C_Localization.BulitText(Tile, 320);
                        CardRemoveDesk();
                        break;
                    }
                    case 2:
                    {
                        //任意卡牌固定先手化
                        C_Localization.BulitText(Tile, 322);
                        // Cases 2 and 5 to 10 all call CardFristDesk with p.Values as the card
                        // Type filter. Each passes a fixed Frist target: 1, 2, 3, 4, 5, 13 or 14.
                        CardFristDesk((int)p.Values,1);
                        break;
                    }
                    case 3:
                    {
                        //卡牌改造
                        C_Localization.BulitText(Tile, 323);
                        CardChangeDesk();
                        break;
                    }
                    case 4:
                    {
                        //卡牌复制
                        C_Localization.BulitText(Tile, 324);
                        CardCopyDesk();
                        break;
                    }
                    case 5:
                    {
                        //卡牌固定先手
                        C_Localization.BulitText(Tile, 325);
                        CardFristDesk((int)p.Values,2);
                        break;
                    }
                    case 6:
                    {
                        //卡牌固定后手
                        C_Localization.BulitText(Tile, 326);
                        CardFristDesk((int)p.Values,3);
                        break;
                    }
                    case 7:
                    {
                        //卡牌固定主动
                        C_Localization.BulitText(Tile, 327);
                        CardFristDesk((int)p.Values,4);
                        break;
                    }
                    case 8:
                    {
                        //卡牌固定被动
                        C_Localization.BulitText(Tile, 328);
                        CardFristDesk((int)p.Values,5);
                        break;
                    }
                    case 9:
                    {
                        C_Localization.BulitText(Tile, 358);
                        CardFristDesk((int)p.Values,13);
                        break;
                    }
                    case 10:
                    {
                        C_Localization.BulitText(Tile, 359);
                        CardFristDesk((int)p.Values,14);
                        break;
                    }
                    case 11:
                    {
                        // Here p.Values sets both the title and the Frist target, while the card
                        // Type is fixed at 3. For p.Values 1, the title id is 352 and the target
                        // is 7.
                        C_Localization.BulitText(Tile, 351+((int)p.Values));
                        CardFristDesk(3,(int)p.Values+6);
                        break;
                    }
                }
            });
        }

        /// <summary>
        /// Lists desk cards that can be upgraded: those of the given Type (0 for all) whose config
        /// UpCard is below 1. Each view gets a TouchCardUp.
        /// </summary>
        private void CardUpDesk(int type)
        {
            int cardNumber = 0;
            for (int i = 0; i < CardPanel.transform.childCount; i++)
            {
                GameObject childObj = CardPanel.transform.GetChild(i).gameObject;
                Destroy(childObj);
            }

            foreach (var item in C_PlayerData.Desk.Dic_CardsDeskData)
            {
                CardData tempData = item.Value;
                // The desk key is written into the card data so the view built from it carries the
                // card's desk id.
                tempData.CardId = item.Key;
                // Every desk card's CardCfgId is looked up in DataCfg_Card before any filtering,
                // so each one must have a config entry.
                Cfg_Card card = C_CfgData.DataCfg_Card[tempData.CardCfgId];
                if (type!=0&&card.Type!=type)
                {
                    continue;
                }
                // Cards whose config UpCard is 1 or more are left out of the upgrade list.
                if (card.UpCard >= 1)
                {
                    continue;
                }

                cardNumber++;
                Transform cardItem = Instantiate(CardPrefab);
                cardItem.SetParent(CardPanel);
                cardItem.transform.localScale = Vector3.one;
                
                cardItem.gameObject.AddComponent<TouchCardUp>();
                
                cardItem.GetComponent<CardItem>().C_ShowCardItem(tempData, false);
            }

            // When no card qualifies, the localized notice 350 is shown instead.
            if (cardNumber == 0)
            {
                NoCardTile.gameObject.SetActive(true); 
                C_Localization.BulitText(NoCardTile,350);
            }
            else
            {
                NoCardTile.gameObject.SetActive(false);
            }

            // Integer division counts full groups of five cards, and the bottom offset drops 280
            // for each group after the first. For example, 12 cards give 2 groups and y = -280,
            // while 4 cards give y = 0.
            int y = Mathf.Max((cardNumber / 5 - 1), 0) * -280;
            ScrollPanel.GetComponent<RectTransform>().offsetMin =
                new Vector2(ScrollPanel.GetComponent<RectTransform>().offsetMin.x, y);
        }

        /// <summary>
        /// Lists every desk card, unfiltered, each with a TouchCardChange component.
        /// </summary>
        private void CardChangeDesk()
        {
            int cardNumber = 0;
            for (int i = 0; i < CardPanel.transform.childCount; i++)
            {
                GameObject childObj = CardPanel.transform.GetChild(i).gameObject;
                Destroy(childObj);
            }

            foreach (var item in C_PlayerData.Desk.Dic_CardsDeskData)
            {
                CardData tempData = item.Value;
                tempData.CardId = item.Key;
                Cfg_Card card = C_CfgData.DataCfg_Card[tempData.CardCfgId];

                cardNumber++;
                Transform cardItem = Instantiate(CardPrefab);
                cardItem.SetParent(CardPanel);
                cardItem.transform.localScale = Vector3.one;
                
                cardItem.gameObject.AddComponent<TouchCardChange>();
                
                cardItem.GetComponent<CardItem>().C_ShowCardItem(tempData, false);
            }

            if (cardNumber == 0)
            {
                NoCardTile.gameObject.SetActive(true); 
                C_Localization.BulitText(NoCardTile,350);
            }
            else
            {
                NoCardTile.gameObject.SetActive(false);
            }

            // Same sizing as the upgrade list, but only groups after the second count, and y drops
            // a further 100. For example, 12 cards give y = -100 and 17 give y = -380.
            int y = Mathf.Max((cardNumber / 5 - 2), 0) * -280-100;
            ScrollPanel.GetComponent<RectTransform>().offsetMin =
                new Vector2(ScrollPanel.GetComponent<RectTransform>().offsetMin.x, y);
        }

          /// <summary>
          /// Lists desk cards that can be set to Frist value FristType. Cards already at that value
          /// are skipped, as are cards whose config Type differs from Cardtype, unless Cardtype is
          /// 0.
          /// </summary>
          private void CardFristDesk(int Cardtype,int FristType)
        {
            int cardNumber = 0;
            for (int i = 0; i < CardPanel.transform.childCount; i++)
            {
                GameObject childObj = CardPanel.transform.GetChild(i).gameObject;
                Destroy(childObj);
            }

            foreach (var item in C_PlayerData.Desk.Dic_CardsDeskData)
            {
                CardData tempData = item.Value;
                tempData.CardId = item.Key;
                Cfg_Card card = C_CfgData.DataCfg_Card[tempData.CardCfgId];
                if (tempData.Frist==FristType)
                {
                    continue;
                }
                if (Cardtype!=0&&card.Type!=Cardtype)
                {
                    continue;
                }
                cardNumber++;
                Transform cardItem = Instantiate(CardPrefab);
                cardItem.SetParent(CardPanel);
                cardItem.transform.localScale = Vector3.one;
                
                // The target Frist value is stored on each list item through the type field of its
                // TouchCardFrist.
                cardItem.gameObject.AddComponent<TouchCardFrist>().type =FristType;
                
                cardItem.GetComponent<CardItem>().C_ShowCardItem(tempData, false);
            }

            if (cardNumber == 0)
            {
                NoCardTile.gameObject.SetActive(true); 
                C_Localization.BulitText(NoCardTile,350);
            }
            else
            {
                NoCardTile.gameObject.SetActive(false);
            }

            int y = Mathf.Max((cardNumber / 5 - 2), 0) * -280-100;
            ScrollPanel.GetComponent<RectTransform>().offsetMin =
                new Vector2(ScrollPanel.GetComponent<RectTransform>().offsetMin.x, y);
        }

        /// <summary>
        /// Lists every desk card using CardRemovePrefab, each with a TouchCardRemove component.
        /// </summary>
        private void CardRemoveDesk()
        {

            int cardNumber = 0;
            for (int i = 0; i < CardPanel.transform.childCount; i++)
            {
                GameObject childObj = CardPanel.transform.GetChild(i).gameObject;
                Destroy(childObj);
            }

            foreach (var item in C_PlayerData.Desk.Dic_CardsDeskData)
            {
                CardData tempData = item.Value;
                tempData.CardId = item.Key;
                Cfg_Card card = C_CfgData.DataCfg_Card[tempData.CardCfgId];

                cardNumber++;
                Transform cardItem = Instantiate(CardRemovePrefab);
                cardItem.SetParent(CardPanel);
                cardItem.transform.localScale = Vector3.one;
                cardItem.gameObject.AddComponent<TouchCardRemove>();
                
                cardItem.GetComponent<CardItem>().C_ShowCardItem(tempData, false);
            }

            if (cardNumber == 0)
            {
                NoCardTile.gameObject.SetActive(true); 
                C_Localization.BulitText(NoCardTile,350);
            }
            else
            {
                NoCardTile.gameObject.SetActive(false);
            }

            int y = Mathf.Max((cardNumber / 5 - 2), 0) * -280-100;
            ScrollPanel.GetComponent<RectTransform>().offsetMin =
                new Vector2(ScrollPanel.GetComponent<RectTransform>().offsetMin.x, y);
        }

        /// <summary>
        /// Lists every desk card using the same CardRemovePrefab as removal, each with a
        /// TouchCardCopy component.
        /// </summary>
        private void CardCopyDesk()
        {

            int cardNumber = 0;
            for (int i = 0; i < CardPanel.transform.childCount; i++)
            {
                GameObject childObj = CardPanel.transform.GetChild(i).gameObject;
                Destroy(childObj);
            }

            foreach (var item in C_PlayerData.Desk.Dic_CardsDeskData)
            {
                CardData tempData = item.Value;
                tempData.CardId = item.Key;
                Cfg_Card card = C_CfgData.DataCfg_Card[tempData.CardCfgId];

                cardNumber++;
                Transform cardItem = Instantiate(CardRemovePrefab);
                cardItem.SetParent(CardPanel);
                cardItem.transform.localScale = Vector3.one;
                
                cardItem.gameObject.AddComponent<TouchCardCopy>();
                
                cardItem.GetComponent<CardItem>().C_ShowCardItem(tempData, false);
            }

            if (cardNumber == 0)
            {
                NoCardTile.gameObject.SetActive(true); 
                C_Localization.BulitText(NoCardTile,350);
            }
            else
            {
                NoCardTile.gameObject.SetActive(false);
            }

            int y = Mathf.Max((cardNumber / 5 - 2), 0) * -280-100;
            ScrollPanel.GetComponent<RectTransform>().offsetMin =
                new Vector2(ScrollPanel.GetComponent<RectTransform>().offsetMin.x, y);
        }
    }
}
