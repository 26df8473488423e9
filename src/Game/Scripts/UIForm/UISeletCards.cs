/*
 * Popup that renders the card list delivered by a SeletCards message on the UI channel, making
 * each card selectable through TouchCardSelet. The Pass button sends PassCards with 0 and closes
 * the form.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace WELRINOR
{
    public class UISeletCards : BaseUIForm
    {
        public Transform CardPanel;
        public Transform CardPrefab;
         /// <summary>
         /// Holds the last list received; each SeletCards message replaces it.
         /// </summary>
         List<CardData> CardDatas;

        void Awake()
        {
            CurrentUIType.UIForms_Type = UIFormType.PopUp;
            CurrentUIType.UIForms_ShowMode = UIFormShowMode.ReverseChange;
            CurrentUIType.UIForm_LucencyType = UIFormLucenyType.HalfLucecy;

            Game.C_Localization.AllBulitText(gameObject);

            RigisterButtonObjectEvent("Btn_Pass", p =>
            {
                Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("PassCards", 0));
                Game.C_UI.CloseUIForms("UISeletCards");
            });
            
            Game.C_MsgEvent.AddMsgListener(Enum_EvenKey.UI, p =>
            {
                if (p.Key == "SeletCards")
                {
                    CardDatas = (List<CardData>)p.Values;
                
                    // Old cards are destroyed at frame end, so childCount stays constant during
                    // this loop and each old card is removed.
                    for (int i = 0; i < CardPanel.transform.childCount; i++)
                    {
                        GameObject obj = CardPanel.transform.GetChild(i).gameObject;
                        Destroy(obj);
                    }
                    // Creates one card per entry, in list order.
                    for (int i = 0; i < CardDatas.Count; i++)
                    {
                        Transform tran = Instantiate(CardPrefab);
                        tran.SetParent(CardPanel);
                        tran.transform.localScale = Vector3.one;
                        tran.gameObject.AddComponent<TouchCardSelet>();
                        tran.GetComponent<CardItem>().C_ShowCardItem(CardDatas[i],false,false,false,false);
                    
                    }
                }
               
            });
            
        }
    }
}
