/*
 * Lists every card id held in one setting entry's ValArray, and buttons switch between several
 * such entries. Each button stores a setting id in showCardSetId and rebuilds the grid through
 * showCards. showCards also runs whenever the form is enabled, so reopening the form redraws the
 * last chosen set. Each card's lock state is checked against its base card's Lock flag and the
 * player's unlocked list, and only unlocked cards get a touch preview.
 */
using UnityEngine;

namespace WELRINOR
{
    public class UIAllCardDesk : BaseUIForm
    {
        public Transform CardPrefab;
        public Transform CardPanel;
        public Transform ScrollPanel;

        /// <summary>
        /// Setting id whose ValArray is drawn. It survives disable and enable, so the last button
        /// choice is kept when the form reopens.
        /// </summary>
        private int showCardSetId = 11001;

        void Awake()
        {
            CurrentUIType.UIForms_Type = UIFormType.Fixed;
            CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
            CurrentUIType.UIForm_LucencyType = UIFormLucenyType.Lucecy;

            Game.C_Localization.AllBulitText(gameObject);
            
            RigisterButtonObjectEvent("Btn_Ok", p =>
            {
                Game.C_UI.CloseUIForms("UIAllCardDesk");
            });

            RigisterButtonObjectEvent("Btn_Class1", p =>
            {
                showCardSetId = 11001;
                showCards();
            });
            
            RigisterButtonObjectEvent("Btn_Class2", p =>
            {
                showCardSetId = 11002;
                showCards();
            });
            RigisterButtonObjectEvent("Btn_Class3", p =>
            {
                showCardSetId = 11003;
                showCards();
            });
            RigisterButtonObjectEvent("Btn_Class4", p =>
            {
                showCardSetId = 11004;
                showCards();
            });
            RigisterButtonObjectEvent("Btn_Class0", p =>
            {
                showCardSetId = 11010;
                showCards();
            });
            RigisterButtonObjectEvent("Btn_ClassOther", p =>
            {
                showCardSetId = 11011;
                showCards();
            });
            
        }

        void OnEnable()
        {
            showCards();
        }

        void showCards()
        {
            // Destroy takes effect at the end of the frame, so childCount stays fixed while this
            // loop runs and every old card gets removed.
            for (int i = 0; i < CardPanel.transform.childCount; i++)
            {
                GameObject obj = CardPanel.transform.GetChild(i).gameObject;
                Destroy(obj);
            }

            int count = Game.C_CfgData.DataCfg_Setting[showCardSetId].ValArray.Length;
            // Lowers the scroll area's bottom edge by 280 for each full group of five ids after
            // the first. For example, 12 ids give 12/5 - 1 = 1, so -280, and nine or fewer ids
            // give 0.
            int len = Mathf.Max(count / 5 - 1, 0) * (-280);
            ScrollPanel.GetComponent<RectTransform>().offsetMin = new Vector2(ScrollPanel.GetComponent<RectTransform>().offsetMin.x, len);
            
            foreach (var item in Game.C_CfgData.DataCfg_Setting[showCardSetId].ValArray)
            {
                CardData data;
                data = new CardData();
                data.CardId = 1;
                data.CardCfgId = item;

                bool Lock = false;
                
                
                Transform tran = Instantiate(CardPrefab);
                tran.SetParent(CardPanel);
                tran.transform.localScale = Vector3.one;

                int realCardId;
                
                // Upgraded entries (UpCard 1) are mapped back to a base id by subtracting
                // ConstPro.Card_Up_Change, so the lock check reads the base card rather than the
                // upgraded one.
                if (Game.C_CfgData.DataCfg_Card[data.CardCfgId].UpCard == 1)
                {
                    realCardId = data.CardCfgId - ConstPro.Card_Up_Change;
                }
                else
                {
                    realCardId = data.CardCfgId;
                }
                
                if (Game.C_CfgData.DataCfg_Card[realCardId].Lock == 1 &&
                    !Game.C_PlayerData.Play.playSaveData.UnLockCard.Contains(realCardId))
                {
                    Lock = true;
                }
                else
                {
                    // Each unlocked card is moved to the front, so unlocked cards end up ahead of
                    // locked ones, in reverse of their order in ValArray.
                    tran.SetAsFirstSibling();
                    tran.gameObject.AddComponent<TouchCardShow>().smallcard = tran.GetComponent<CardItem>().SmallCard;
                }
                
                tran.GetComponent<CardItem>().C_ShowCardItem(data,false,false,Lock,false);
            }
        }
    }
}
