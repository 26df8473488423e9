/*
 * Shows either the player's current card deck or treasure collection in one shared panel, switched
 * by two buttons. Both views clear the panel, resize the scroll area from the collection's count
 * and instantiate one item per dictionary entry, each with a touch preview. Start opens the card
 * view once, and after that only the buttons redraw.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace WELRINOR
{
    public class UICardDesk : BaseUIForm
    {
        public Transform CardPrefab;
        public Transform TreaPrefab;
        public Transform Panel;
        public Transform ScrollPanel;

        void Awake()
        {
            CurrentUIType.UIForms_Type = UIFormType.Fixed;
            CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
            CurrentUIType.UIForm_LucencyType = UIFormLucenyType.Lucecy;

            Game.C_Localization.AllBulitText(gameObject);

            RigisterButtonObjectEvent("Btn_Ok", p =>
            {
                Game.C_UI.CloseUIForms("UICardDesk");
            });

            RigisterButtonObjectEvent("Btn_CardDesk", p =>
            {
                ShowCardDesk();
            });
            RigisterButtonObjectEvent("Btn_TreaDesk", p =>
            {
                ShowTreaDesk();
            });
        }

        void Start()
        {
            ShowCardDesk();
        }

        private void ShowCardDesk()
        {
            // Destroyed children linger until the frame ends, so the count this loop reads does
            // not shrink while it iterates.
            for (int i = 0; i < Panel.transform.childCount; i++)
            {
                GameObject obj = Panel.transform.GetChild(i).gameObject;
                Destroy(obj);
            }

            // Bottom offset drops by 280 for each full group of five cards beyond the first. For
            // example, 14 cards give (14/5 - 1) * -280 = -280.
            int len = Mathf.Max(Game.C_PlayerData.Desk.Dic_CardsDeskData.Count / 5 - 1, 0) * (-280);
            ScrollPanel.GetComponent<RectTransform>().offsetMin = new Vector2(ScrollPanel.GetComponent<RectTransform>().offsetMin.x, len);

            foreach (var item in Game.C_PlayerData.Desk.Dic_CardsDeskData)
            {
                CardData data = item.Value;

                Transform tran = Instantiate(CardPrefab);
                tran.SetParent(Panel);
                tran.transform.localScale = Vector3.one;
                tran.gameObject.AddComponent<TouchCardShow>().smallcard = tran.GetComponent<CardItem>().SmallCard;
                tran.GetComponent<CardItem>().C_ShowCardItem(data,false,false,false,false);
            }
        }
        private void ShowTreaDesk()
        {
            for (int i = 0; i < Panel.transform.childCount; i++)
            {
                GameObject obj = Panel.transform.GetChild(i).gameObject;
                Destroy(obj);
            }

            // Treasures subtract two groups instead of one, so 14 treasures give max(2 - 2, 0) = 0
            // and 23 give -560.
            int len = Mathf.Max(Game.C_PlayerData.Trea.Dic_TreasureDeskData.Count / 5 - 2, 0) * (-280);
            ScrollPanel.GetComponent<RectTransform>().offsetMin = new Vector2(ScrollPanel.GetComponent<RectTransform>().offsetMin.x, len);

            foreach (var item in Game.C_PlayerData.Trea.Dic_TreasureDeskData)
            {
                Transform tran = Instantiate(TreaPrefab);
                tran.SetParent(Panel);
                tran.transform.localScale = Vector3.one;
                tran.gameObject.AddComponent<TouchCardShow>().smallcard = tran.GetComponent<CardItem>().SmallCard;
                // The dictionary key is passed as the treasure id and the entry's value as the
                // third argument.
                tran.GetComponent<CardItem>().C_ShowTreaItem(item.Key,false,item.Value,false);
            }
        }
    }
}
