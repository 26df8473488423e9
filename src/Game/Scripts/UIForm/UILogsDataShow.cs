/*
 * Detail view for one recorded run. It fills nothing on its own: it waits for a UI message keyed
 * "LogData" whose value is a LogRecordData, then rebuilds its card list, treasure list and log
 * summary from that record. Each rebuild clears its panel first, so receiving another record
 * replaces the one shown.
 */
using UnityEngine;
using UnityEngine.UI;

namespace WELRINOR
{
    public class UILogsDataShow : BaseUIForm
    {
        public Transform CardPrefab;
        public Transform CardPanel;
        public Transform ScrollPanel;

        public Transform TreaPrefab;
        public Transform TreaPanel;

        public Transform LogsPanel;
        public Transform LogsPrefab;

        /// <summary>
        /// Holds the record last received by the listener. The three show methods read it, so it
        /// must be set before they run.
        /// </summary>
        LogRecordData logRecordData;


        void Awake()
        {
            CurrentUIType.UIForms_Type = UIFormType.Fixed;
            CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
            CurrentUIType.UIForm_LucencyType = UIFormLucenyType.Lucecy;

            Game.C_Localization.AllBulitText(this.gameObject, null);

            RigisterButtonObjectEvent("Btn_Ok", p =>
            {
                Game.C_UI.CloseUIForms("UILogsDataShow");
            });

            // The listener is added in Awake, so records are received from then on. Any other key
            // on the UI channel is ignored.
            Game.C_MsgEvent.AddMsgListener(Enum_EvenKey.UI, p =>
            {
                if (p.Key == "LogData")
                {
                    logRecordData = (LogRecordData)p.Values;
                    showCards();
                    showTreas();
                    showLog();
                }
            });

        }

        void showCards()
        {
           
            // Destroy is deferred until the frame ends, so the index-based loop still reaches
            // every old child.
            for (int i = 0; i < CardPanel.transform.childCount; i++)
            {
                GameObject childObj = CardPanel.transform.GetChild(i).gameObject;
                GameObject.Destroy(childObj);
            }

            int countLen = logRecordData.Dic_CardsDeskData.Count;
            // Five entries fit in a row, and each row beyond the first adds 80 downward. For
            // example, 11 entries give 2 - 1 = 1 row, so the offset is -80.
            int getOverCount = Mathf.Max(((countLen) / 5) - 1, 0);
            int yVal = getOverCount * -80;
            ScrollPanel.GetComponent<RectTransform>().offsetMin = new Vector2(ScrollPanel.GetComponent<RectTransform>().offsetMin.x, yVal);

            foreach (var item in logRecordData.Dic_CardsDeskData)
            {
                Transform card = Instantiate(CardPrefab);
                card.SetParent(CardPanel);
                card.transform.localScale = Vector3.one;
                // A count suffix is added only for duplicates: a value of 3 gives " X3", while a
                // value of 1 adds nothing.
                string numText = string.Empty;
                if (item.Value > 1)
                {
                    numText = " X" + item.Value.ToString();
                }

                Game.C_Localization.BulitText(card.GetComponent<Text>(), Game.C_CfgData.DataCfg_Card[item.Key].Name, null, numText);
            }
           
        }

        void showTreas()
        {
           

            for (int i = 0; i < TreaPanel.transform.childCount; i++)
            {
                GameObject childObj = TreaPanel.transform.GetChild(i).gameObject;
                GameObject.Destroy(childObj);
            }

            foreach (var item in logRecordData.Dic_TreasureDeskData)
            {
                Transform treasure = Instantiate(TreaPrefab);
                treasure.SetParent(TreaPanel);
                treasure.transform.localScale = Vector3.one;
                // Each treasure row gets its id together with the value stored for it in the
                // record.
                treasure.GetComponent<TreaTextItem>().C_ShowTreaItem(item.Key, item.Value);
            }
        }

        void showLog()
        {

            for (int i = 0; i < LogsPanel.transform.childCount; i++)
            {
                GameObject childObj = LogsPanel.transform.GetChild(i).gameObject;
                GameObject.Destroy(childObj);
            }

            Transform log = Instantiate(LogsPrefab);
            log.SetParent(LogsPanel);
            log.transform.localScale = Vector3.one;
            log.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;

            // This detail view passes false, whereas the record list passes true for the same item
            // type.
            log.GetComponent<LogsRecordItem>().C_ShowLogsItem(logRecordData, false);
        }

    }
}
