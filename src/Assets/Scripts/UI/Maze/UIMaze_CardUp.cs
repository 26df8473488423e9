/*
 * Shows a half-transparent popup that previews one maze card operation and lets the player confirm
 * it. A CardUpShow message fills CardPanel with enlarged card views and stores the pending
 * operation in mode and its card in cardData. Btn_OK later reads both fields, so a show message
 * must arrive before the button is pressed. Confirming sends a maze event for that mode carrying
 * cardData, then a CardUpFinish UI event. It then closes this popup and the UIMaze_CardUpDesk
 * list.
 */
using DG.Tweening;
using static WELRINOR.Game;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace WELRINOR
{
    public class UIMaze_CardUp : BaseUIForm
    {
        public Transform CardPanel;
        public Transform CardPrefab;
        public Transform TreaPrefab;
        public Text Btn_OK_Text;
        public Transform Btn_OK;
        /// <summary>
        /// Pending operation: 1 upgrade, 2 remove, 3 change, 4 copy, 5 Frist change. It stays 0
        /// until the first show message, and CardNormalShow leaves it unchanged.
        /// </summary>
        private int mode;
        /// <summary>
        /// Card the pending operation applies to, and the payload of the confirm event. Most shows
        /// replace it with the desk entry, but mode 5 overwrites its fields in place from the
        /// message.
        /// </summary>
        private CardData cardData = new CardData();

        private void Awake()
        {
            CurrentUIType.UIForms_Type = UIFormType.PopUp;
            CurrentUIType.UIForms_ShowMode = UIFormShowMode.ReverseChange;
            CurrentUIType.UIForm_LucencyType = UIFormLucenyType.HalfLucecy;
            
            C_Localization.AllBulitText(gameObject);
            // Closing here sends no event and leaves the desk list open.
            RigisterButtonObjectEvent("Btn_Closed", p =>
            {
                C_UI.CloseUIForms("UIMaze_CardUp");
            });

            RigisterButtonObjectEvent("Btn_OK", p =>
            {
                // Each mode sends its own MazeEvenCall key, "71" for mode 1 up to "75" for mode 5,
                // each carrying cardData. With mode 0 no maze event is sent, but the finish
                // message and closing still happen.
                if (mode == 1)
                {
                    C_MsgEvent.SendMessage(Enum_EvenKey.MazeEvenCall, new KeyValuesUpdate(71.ToString(), cardData));
                }

                else if (mode == 2)
                {
                    C_MsgEvent.SendMessage(Enum_EvenKey.MazeEvenCall, new KeyValuesUpdate(72.ToString(), cardData));
                }
                else if (mode == 3)
                {
                    C_MsgEvent.SendMessage(Enum_EvenKey.MazeEvenCall, new KeyValuesUpdate(73.ToString(), cardData));
                }
                else if (mode == 4)
                {
                    C_MsgEvent.SendMessage(Enum_EvenKey.MazeEvenCall, new KeyValuesUpdate(74.ToString(), cardData));
                }
                else if (mode == 5)
                {
                    C_MsgEvent.SendMessage(Enum_EvenKey.MazeEvenCall, new KeyValuesUpdate(75.ToString(), cardData));
                    Debug.Log(cardData.CardId+"  "+cardData.CardCfgId);
                }
                // Sent for every mode after that mode's own event. Both the popup and the desk
                // list are then closed.
                C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("CardUpFinish", 0));
              
                C_UI.CloseUIForms("UIMaze_CardUp");
                C_UI.CloseUIForms("UIMaze_CardUpDesk");
            });
            //升级卡片数据
            C_MsgEvent.AddMsgListener(Enum_EvenKey.CardUpShow, p =>
            {
                // Clears the previous preview. Destroy takes effect at the end of the frame, so
                // childCount stays constant and the loop reaches every old child.
                for (int i = 0; i < CardPanel.transform.childCount; i++)
                {
                    
                    
                    
                    GameObject childObj = CardPanel.transform.GetChild(i).gameObject;
                    Destroy(childObj);
                }
                // Made visible again on each show because CardNormalShow hides it.
                Btn_OK.gameObject.SetActive(true);

                // The message Key picks one of the layouts below. An unmatched key leaves the
                // panel empty, the button shown and mode unchanged.
                if (p.Key == "CardUpShow")
                {
                   //升级
                   mode = 1;
                    C_Localization.BulitText(Btn_OK_Text,300);
                    // Only the message's CardId is used. The card shown and later confirmed is
                    // looked up again in the player's desk by that id.
                    cardData = C_PlayerData.Desk.Dic_CardsDeskData[((CardData)p.Values).CardId];

                    Transform item1 = Instantiate(CardPrefab);
                    item1.SetParent(CardPanel);
                    item1.transform.localScale = new Vector3(2f, 2f, 2f);
                    item1.GetComponent<CardItem>().C_ShowCardItem(cardData, false);

                    // The second view previews the upgraded card. Its config id is shifted by
                    // ConstPro.Card_Up_Change, and Frist and Bless are carried over.
                    Transform item2 = Instantiate(CardPrefab);
                    item2.SetParent(CardPanel);
                    item2.transform.localScale = new Vector3(2f, 2f, 2f);
                    CardData upCardData = new CardData();
                    upCardData.CardCfgId = cardData.CardCfgId+ConstPro.Card_Up_Change;
                    upCardData.Frist = cardData.Frist;
                    upCardData.Bless = cardData.Bless;
                    item2.GetComponent<CardItem>().C_ShowCardItem(upCardData, false, true);
                }

                if (p.Key == "CardRemoveShow")
                {
                    //移除
                    mode = 2;
                    C_Localization.BulitText(Btn_OK_Text,308);
                    // Removal shows only the current card, with no after-state to preview.
                    cardData = C_PlayerData.Desk.Dic_CardsDeskData[((CardData)p.Values).CardId];

                    Transform item1 = Instantiate(CardPrefab);
                    item1.SetParent(CardPanel);
                    item1.transform.localScale = new Vector3(2f, 2f, 2f);
                    item1.GetComponent<CardItem>().C_ShowCardItem(cardData, false);
                }

                if (p.Key == "CardNormalShow")
                {
                    // Display-only mode. With the confirm button hidden, mode and cardData are
                    // never acted on, and cardData comes straight from the message instead of the
                    // desk.
                    Btn_OK.gameObject.SetActive(false);
                    cardData = (CardData)p.Values;
                    // A CardId of 0 marks a treasure instead of a desk card. It is drawn with
                    // TreaPrefab from its config id alone.
                    if (cardData.CardId == 0)
                    {
                        Transform item1 = Instantiate(TreaPrefab);
                        item1.GetComponent<CardItem>().C_ShowTreaItem(cardData.CardCfgId, false);
                        item1.SetParent(CardPanel);
                        item1.transform.localScale = new Vector3(2f, 2f, 2f);
                    }
                    else
                    {
                        Transform item1 = Instantiate(CardPrefab);
                        item1.GetComponent<CardItem>().C_ShowCardItem(cardData, false);
                        item1.SetParent(CardPanel);
                        item1.transform.localScale = new Vector3(2f, 2f, 2f);
                    }
                }

                //改造
                if (p.Key == "CardChangeShow")
                {
                    mode = 3;
                    C_Localization.BulitText(Btn_OK_Text,318);
                    cardData = C_PlayerData.Desk.Dic_CardsDeskData[((CardData)p.Values).CardId];

                    Transform item1 = Instantiate(CardPrefab);
                    item1.SetParent(CardPanel);
                    item1.transform.localScale = new Vector3(2f, 2f, 2f);
                    item1.GetComponent<CardItem>().C_ShowCardItem(cardData, false);

                    // The preview copies only the config id, not Frist or Bless. A ChangeCardShow
                    // component is added before the view is filled.
                    Transform item2 = Instantiate(CardPrefab);
                    item2.SetParent(CardPanel);
                    item2.transform.localScale = new Vector3(2f, 2f, 2f);
                    CardData changeCardData = new CardData();
                    changeCardData.CardCfgId = cardData.CardCfgId;
                    item2.gameObject.AddComponent<ChangeCardShow>();
                    item2.GetComponent<CardItem>().C_ShowCardItem(changeCardData, false);
                }

                if (p.Key == "CardCopyShow")
                {
                    //复制
                    mode = 4;
                    C_Localization.BulitText(Btn_OK_Text,317);
                    // Like removal, copy previews just the current card.
                    cardData = C_PlayerData.Desk.Dic_CardsDeskData[((CardData)p.Values).CardId];

                    Transform item1 = Instantiate(CardPrefab);
                    item1.SetParent(CardPanel);
                    item1.transform.localScale = new Vector3(2f, 2f, 2f);
                    item1.GetComponent<CardItem>().C_ShowCardItem(cardData, false);
                }

                if (p.Key == "CardFristShow")
                {
                    //固定先手后手
                    mode = 5;
                    CardData temp = (CardData)p.Values;
                    // The button text id depends on the requested Frist value; for example, Frist
                    // 2 gives text id 331.
                    C_Localization.BulitText(Btn_OK_Text,329+temp.Frist);
                    
                    Transform item1 = Instantiate(CardPrefab);
                    item1.SetParent(CardPanel);
                    item1.transform.localScale = new Vector3(2f, 2f, 2f);
                    // The left view shows the card as it is in the desk now. The right view shows
                    // cardData with the message's values, which is the result of confirming.
                    item1.GetComponent<CardItem>().C_ShowCardItem(C_PlayerData.Desk.Dic_CardsDeskData[temp.CardId], false);
                    
                    Transform item2 = Instantiate(CardPrefab);
                    item2.SetParent(CardPanel);
                    item2.transform.localScale = new Vector3(2f, 2f, 2f);
                    // Unlike in the other modes, cardData is not replaced by the desk entry; its
                    // fields are copied from the message in place.
                    cardData.CardCfgId = temp.CardCfgId;
                    cardData.Frist = temp.Frist;
                    cardData.CardId = temp.CardId;
                    cardData.Bless = temp.Bless;
                    item2.GetComponent<CardItem>().C_ShowCardItem(cardData, false);
                }
            });
        }
    }
}
