/*
 * Record screen that switches one scrolling panel between the player's run logs and the
 * achievement list. Both views clear LogsPanel and resize ScrollPanel before filling it. Start
 * shows the logs, and the two buttons swap between the views.
 */
using UnityEngine;
using UnityEngine.UI;

namespace WELRINOR
{
    public class UIRecordDesk : BaseUIForm
    {
        public Transform AchievePrefab;
        public Transform LogsPrefab;
        public Transform LogsPanel;

        public Transform ScrollPanel;

        public Transform LogText;

        void Awake()
        {
            CurrentUIType.UIForms_Type = UIFormType.Fixed;
            CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
            CurrentUIType.UIForm_LucencyType = UIFormLucenyType.Lucecy;

            Game.C_Localization.AllBulitText(this.gameObject, null);

            RigisterButtonObjectEvent("Btn_Ok", p =>
            {
                Game.C_UI.CloseUIForms("UIRecordDesk");
            });
            RigisterButtonObjectEvent("Btn_Logs", p =>
            {
                ShowLogsData();
            });
            RigisterButtonObjectEvent("Btn_Achieve", p =>
            {
                ShowAchieveData();
            });
        }

        void Start()
        {
            ShowLogsData();
        }

        void ShowLogsData()
        {
            for (int i = 0; i < LogsPanel.transform.childCount; i++)
            {
                GameObject childObj = LogsPanel.transform.GetChild(i).gameObject;
                GameObject.Destroy(childObj);
            }

            // The first five entries fit, and each further entry lowers the bottom by 130. For
            // example, 8 logs give 3 * -130 = -390.
            int getOverCount = Mathf.Max((Game.C_PlayerData.Logs.List_LogRecordData.Count - 5), 0);
            int yVal = getOverCount * -130;
            ScrollPanel.GetComponent<RectTransform>().offsetMin = new Vector2(ScrollPanel.GetComponent<RectTransform>().offsetMin.x, yVal);
            // With no logs, LogText shows localized text 147 in place of the list.
            if (Game.C_PlayerData.Logs.List_LogRecordData.Count == 0)
            {
                LogText.gameObject.SetActive(true);
                Game.C_Localization.BulitText(LogText.GetComponent<Text>(), 147);
            }
            else
            {
                LogText.gameObject.SetActive(false);
            }
            // Iterating backward lists the last entry of List_LogRecordData first.
            for (int i = Game.C_PlayerData.Logs.List_LogRecordData.Count - 1; i >= 0; i--)
            {
                Transform log = Instantiate(LogsPrefab);
                log.SetParent(LogsPanel);
                log.transform.localScale = Vector3.one;
                LogRecordData logData = Game.C_PlayerData.Logs.List_LogRecordData[i];
                // idTemp carries the entry's list index, which differs from its display position
                // because the loop runs in reverse.
                logData.idTemp = i;

                // The list view passes true, while the single-record view passes false.
                log.GetComponent<LogsRecordItem>().C_ShowLogsItem(logData, true);
            }
        }

        void ShowAchieveData()
        {
            for (int i = 0; i < LogsPanel.transform.childCount; i++)
            {
                GameObject childObj = LogsPanel.transform.GetChild(i).gameObject;
                GameObject.Destroy(childObj);
            }

            // Uses the same sizing as the log view, counted over all configured achievements.
            int getOverCount = Mathf.Max((Game.C_CfgData.DataCfg_Achieve.Count - 5), 0);
            int yVal = getOverCount * -130;
            ScrollPanel.GetComponent<RectTransform>().offsetMin = new Vector2(ScrollPanel.GetComponent<RectTransform>().offsetMin.x, yVal);
            // LogText belongs only to the empty log list, so it is hidden in this view.
            LogText.gameObject.SetActive(false);

            foreach (var item in Game.C_CfgData.DataCfg_Achieve)
            {
                Transform Achieve = Instantiate(AchievePrefab);
                Achieve.SetParent(LogsPanel);
                Achieve.transform.localScale = Vector3.one;

                bool unLock = false;
                if (Game.C_PlayerData.Play.playSaveData.UnLockAchieve.Contains(item.Key) == true)
                {
                    unLock = true;
                    // Unlocked achievements move to the top, each new one ahead of the one before,
                    // so they appear in reverse config order above the locked ones.
                    Achieve.SetAsFirstSibling();
                }

                Achieve.GetComponent<AchieveRecordItem>().C_ShowAchieveItem(item.Key, unLock);
            }
        }

    }
}
