/*
 * Pop-up that pauses the battle and lays out a set of discovery cards received with the
 * DiscoveryCards key. Each card gets a TouchCardDiscovery component for selection. A toggle button
 * hides or shows the card panel without closing the form, so the field can be inspected.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace WELRINOR
{
    public class UIBattle_Discovery : BaseUIForm
    {
        public Transform CardPanel;
        public Transform CardPrefab;
        List<BattleCardIniData> CardDatas;
        /// <summary>
        /// True means the next button press hides the panel; the value flips on every press.
        /// </summary>
        bool Hide = true;

        void Awake()
        {
            CurrentUIType.UIForms_Type = UIFormType.PopUp;
            CurrentUIType.UIForms_ShowMode = UIFormShowMode.ReverseChange;
            CurrentUIType.UIForm_LucencyType = UIFormLucenyType.Lucecy;
            Game.C_Localization.AllBulitText(gameObject);
            RigisterButtonObjectEvent("Btn_Hide", (p) =>
            {
                if (Hide)
                {
                    CardPanel.gameObject.SetActive(false);
                }
                else
                {
                    CardPanel.gameObject.SetActive(true);
                }
                Hide = !Hide;
            });
            Game.C_MsgEvent.AddMsgListener(Enum_EvenKey.UICard, (p) =>
            {
                if (p.Key == "DiscoveryCards")
                {
                    // The pause is set here; this form contains nothing that clears it.
                    Game.C_TempData.Battle.Pause = true;
                    // Destroy is deferred until the end of the frame, so childCount stays constant
                    // during the loop and each old card is visited by index.
                    for (int i = 0; i < CardPanel.transform.childCount; i++)
                    {
                        GameObject go = CardPanel.transform.GetChild(i).gameObject;
                        Destroy(go);
                    }
                    // The payload must be a List<BattleCardIniData>; its count sets how many cards
                    // are shown.
                    CardDatas = (List<BattleCardIniData>)p.Values;
                    for (int i = 0; i < CardDatas.Count; i++)
                    {
                        Transform card = Instantiate(CardPrefab);
                        card.SetParent(CardPanel);
                        card.transform.localScale = Vector3.one;
                        card.gameObject.AddComponent<TouchCardDiscovery>();
                        card.GetComponent<CardItem>().C_ShowCardItem(CardDatas[i], false, true);
                    }
                }
            });
        }

    }
}
