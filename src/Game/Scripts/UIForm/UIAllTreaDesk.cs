/*
 * Shows a grid of treasure cards for one category at a time. Each class button stores a setting
 * entry id and rebuilds the grid, and OnEnable rebuilds it every time the form is shown. A rebuild
 * reads the id list from that setting entry and sizes the scroll area to the number of rows.
 * Unlocked treasures get a touch handler and are placed ahead of locked ones.
 */
using UnityEngine;
using UnityEngine.UI;


namespace WELRINOR
{
    public class UIAllTreaDesk : BaseUIForm
    {

        public Transform CardPrefab;
        public Transform CardPanel;
        public Transform ScrollPanel;
        /// <summary>
        /// Setting entry whose ValArray lists the treasure ids to show. It starts on the first
        /// category and keeps the last chosen one when the form is re-enabled.
        /// </summary>
        int showTreaSetId = 12001;
        private void Awake()
        {
            CurrentUIType.UIForms_Type = UIFormType.Fixed;
            CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
            CurrentUIType.UIForm_LucencyType = UIFormLucenyType.Lucecy;
            Game.C_Localization.AllBulitText(this.gameObject, null);

            RigisterButtonObjectEvent("Btn_Ok", p =>
            {
                Game.C_UI.CloseUIForms("UIAllTreaDesk");
            });
            RigisterButtonObjectEvent("Btn_Class1", p =>
            {
                showTreaSetId = 12001;
                showTreas();
            });
            RigisterButtonObjectEvent("Btn_Class2", p =>
            {
                showTreaSetId = 12002;
                showTreas();
            });
            RigisterButtonObjectEvent("Btn_Class3", p =>
            {
                showTreaSetId = 12003;
                showTreas();
            });
            RigisterButtonObjectEvent("Btn_Class4", p =>
            {
                showTreaSetId = 12004;
                showTreas();
            });
            RigisterButtonObjectEvent("Btn_ClassOther", p =>
            {
                showTreaSetId = 12005;
                showTreas();
            });
        }
        private void OnEnable()
        {
            showTreas();
        }

        private void showTreas()
        {
            // Destroy is deferred to the end of the frame, so childCount stays fixed during the
            // loop and the index reaches every old card.
            for (int i = 0; i < CardPanel.transform.childCount; i++)
            {
                GameObject childObj = CardPanel.transform.GetChild(i).gameObject;
                GameObject.Destroy(childObj);
            }

            int showLen = Game.C_CfgData.DataCfg_Setting[showTreaSetId].ValArray.Length;
            // Five cards fit in a row, and each row past the first lowers the scroll area's bottom
            // by 280. For example, 12 ids give 12/5 = 2, minus 1 = 1 extra row, so the offset is
            // -280; fewer than 10 ids give 0.
            int getOverCount = Mathf.Max((showLen / 5) - 1, 0);
            int yVal = getOverCount * -280;
            ScrollPanel.GetComponent<RectTransform>().offsetMin = new Vector2(ScrollPanel.GetComponent<RectTransform>().offsetMin.x, yVal);
            foreach (var item in Game.C_CfgData.DataCfg_Setting[showTreaSetId].ValArray)
            {
                Transform card = Instantiate(CardPrefab);
                card.SetParent(CardPanel);
                card.transform.localScale = Vector3.one;

                bool isLock = false;
                // A treasure is locked only when its config marks it lockable and the save's
                // UnLockTrea does not contain it.
                if (Game.C_CfgData.DataCfg_Treasure[item].Lock == 1 && (Game.C_PlayerData.Play.playSaveData.UnLockTrea.Contains(item) == false))
                {
                    isLock = true;
                }
                else
                {
                    // Unlocked cards move to the front, so they list before locked cards, in
                    // reverse order of the id list. Locked cards get no touch handler.
                    card.SetAsFirstSibling();

                    card.gameObject.AddComponent<TouchCardShow>().smallcard = card.GetComponent<CardItem>().SmallCard;
                }

                card.GetComponent<CardItem>().C_ShowTreaItem(item, false, 1, isLock);

            }
        }

    }
}
