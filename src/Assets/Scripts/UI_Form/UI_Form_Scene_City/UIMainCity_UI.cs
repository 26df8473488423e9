/*
 * Drives the main city form: it sets the form's display type, localizes its texts, wires the start
 * button to send a "CityIsLandIni" message, and reacts to keyed UI messages. These messages switch
 * between the start button, a two-step card reward (boost cards first, then base cards) and a
 * treasure reward. Reward panels are cleared and refilled with prefabs carrying touch scripts,
 * whose clicks send keys such as "CardAddBless" that this same listener later handles. Each step
 * also pops a short-lived localized dialogue through ShowDialogue.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace WELRINOR
{
    /// <summary>
    /// UI主城界面逻辑脚本
    /// </summary>
    public class UIMainCity_UI : BaseUIForm
    {
        //开始探索按钮
        public Transform StartBtn;
        //宝箱奖励设置界面
        public Transform AwardPanel;
        //卡牌增益奖励设置
        public Transform CardsAddPanel;
        //卡牌基础奖励设置
        public Transform CardsBasePanel;

        public Transform DialoguePrefab;

        public Transform TreaPrefab;
        public Transform CardPrefab;

        void Awake()
        {
            // Sets the form to fixed, normal show mode and the Lucecy lucency type.
            this.CurrentUIType.UIForms_Type = UIFormType.Fixed;
            this.CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
            this.CurrentUIType.UIForm_LucencyType = UIFormLucenyType.Lucecy;
            Game.C_Localization.AllBulitText(this.gameObject);
            // Renamed to the exact string the registration call below receives, so the two must
            // stay in step.
            StartBtn.name = "btn_Start";
            RigisterButtonObjectEvent("btn_Start", p =>
            {
                Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("CityIsLandIni",0));
            });
            // One listener on the UI channel handles every key through separate if checks; each
            // key is distinct, so one block runs per message and unknown keys do nothing.
            Game.C_MsgEvent.AddMsgListener(Enum_EvenKey.UI, delegate (KeyValuesUpdate p)
            {
                if (p.Key == "Mod0")
                {
                    StartBtn.gameObject.SetActive(true);
                    ShowDialogue(801);
                }
                if (p.Key == "Mod1")
                {
                    StartBtn.gameObject.SetActive(false);
                    ShowDialogue(802);
                    // Mod1 casts p.Values to AreaAwardData and reads at least six cards from it:
                    // indices 0–2 fill the boost panel and 3–5 fill the base panel.
                    List<CardData> cards = ((AreaAwardData)p.Values).Cards;
                    // Destroy takes effect at the end of the frame, so this enumeration still
                    // visits every old child and removes each one.
                    foreach (Transform item in CardsAddPanel)
                    {
                        Destroy(item.gameObject);
                    }
                    foreach (Transform item in CardsBasePanel)
                    {
                        Destroy(item.gameObject);
                    }
                    for (int i = 0; i < 3; i++)
                    {
                        Transform card = Instantiate(CardPrefab);
                        card.SetParent(CardsAddPanel);
                        // SetParent keeps the world transform, which can alter local scale, so the
                        // scale is reset to one after parenting.
                        card.transform.localScale = Vector3.one;
                        card.gameObject.AddComponent<TouchCardAddBless>();
                        card.GetComponent<CardItem>().C_ShowCardItem(cards[i]);
                    }
                    for (int i = 3; i < 6; i++)
                    {
                        Transform card = Instantiate(CardPrefab);
                        card.SetParent(CardsBasePanel);
                        card.transform.localScale = Vector3.one;
                        card.gameObject.AddComponent<TouchCardAddBase>();
                        card.GetComponent<CardItem>().C_ShowCardItem(cards[i]);
                    }
                    // Only the boost panel shows at first; clicking one of its cards sends
                    // "CardAddBless", and the branch below then swaps to the base panel.
                    CardsAddPanel.gameObject.SetActive(true);
                    CardsBasePanel.gameObject.SetActive(false);
                }
                if (p.Key == "Mod2")
                {
                    AwardPanel.gameObject.SetActive(true);
                    ShowDialogue(803);
                    List<int> treasure = ((AreaAwardData)p.Values).Treasure;
                    // A rising GetChild(i) index works here because Destroy is deferred and
                    // childCount does not drop during the loop.
                    for (int i = 0; i < AwardPanel.transform.childCount; i++)
                    {
                        var go = AwardPanel.transform.GetChild(i).gameObject;
                        Destroy(go);
                    }
                    for (int i = 0; i < treasure.Count; i++)
                    {
                        Transform trea = Instantiate(TreaPrefab);
                        trea.SetParent(AwardPanel);
                        trea.transform.localScale = Vector3.one;
                        trea.gameObject.AddComponent<TouchTreaSelet>();
                        trea.GetComponent<CardItem>().C_ShowTreaItem(treasure[i]);
                    }
                }
                if (p.Key == "TreaAward")
                {
                    AwardPanel.gameObject.SetActive(false);
                    StartBtn.gameObject.SetActive(true);
                }
                if (p.Key == "CardAddBless")
                {
                    CardsAddPanel.gameObject.SetActive(false);
                    CardsBasePanel.gameObject.SetActive(true);
                    ShowDialogue(804);
                }
                if (p.Key == "CardAddBase")
                {
                    CardsBasePanel.gameObject.SetActive(false);
                    StartBtn.gameObject.SetActive(true);
                }
            });
        }
        /// <summary>
        /// Spawns a dialogue under this form 150 units above its anchor, fills its Name text with
        /// id 800 and its Des text with textId, and destroys it after four seconds; quick
        /// successive calls stack separate dialogues.
        /// </summary>
        void ShowDialogue(int textId)
        {
            Transform Dialogue = Instantiate(DialoguePrefab);
            Dialogue.SetParent(this.transform);
            Dialogue.transform.localScale = Vector3.one;
            Dialogue.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 150f);
            Game.C_Localization.BulitText(Dialogue.Find("Name").GetComponent<Text>(), 800);
            Game.C_Localization.BulitText(Dialogue.Find("Des").GetComponent<Text>(), textId);
            Destroy(Dialogue.gameObject, 4f);
        }
    }
}
