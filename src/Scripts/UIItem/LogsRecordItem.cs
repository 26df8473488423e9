/*
 * Renders one run record as a row showing hero portrait, run type, win or loss, score, seed and
 * time. An optional button opens the log detail form and sends it this record as LogData.
 */
using UnityEngine;
using UnityEngine.UI;

namespace WELRINOR
{
    public class LogsRecordItem : BaseUIItem {

        public LogRecordData data;
        //角色图像，新增战绩分享
        public Transform btnShow;
        public Image HeroIcon;
        public Text TypeText;
        public Text TypeName;
        public Text Win;
        public Text ScoreText;
        public Text Score;
        public Text SeedText;
        public Text Seed;
        public Text TimeText;
        public Text Time;
        public Sprite[] HeroIocn;

        /// <summary>
        /// show only toggles the detail button; every other field is filled either way.
        /// </summary>
        public void C_ShowLogsItem(LogRecordData _logsData,bool show = true)
        {
            data = _logsData;
            btnShow.GetComponent<Button>().onClick.AddListener(BtnShow);
            if (show)
            {
                btnShow.gameObject.SetActive(true);
            }
            else
            {
                btnShow.gameObject.SetActive(false);
            }
            
            // HeroId indexes the HeroIocn array directly, so it must stay within that array's
            // length.
            HeroIcon.sprite = HeroIocn[data.HeroId];
            
            Game.C_Localization.BulitText(TypeText,148);
            // Type 0 uses its own label, and any other type shows label 150 with the type number
            // inserted.
            if(data.Type == 0)
                Game.C_Localization.BulitText(TypeName,149);
            else
            {
                Game.C_Localization.BulitText(TypeName,150,null,data.Type.ToString());
            }
            // Wins are drawn red with text 404, and losses green with text 405.
            if (data.Win)
            {
                Game.C_Localization.BulitText(Win,404);
                Win.color = Color.red;
            }
            else
            {
                Game.C_Localization.BulitText(Win,405);
                Win.color = Color.green;
            }
            
            Game.C_Localization.BulitText(ScoreText,118);
            Score.text = data.Score.ToString();
            
            Game.C_Localization.BulitText(SeedText,119);

            // When AutoSeed is set the seed shows as the bare number; otherwise it gets a leading
            // asterisk, as in *12345.
            if (data.AutoSeed)
            {
                Seed.text = data.IniSeed.ToString();
            }
            else
            {
                Seed.text = "*" + data.IniSeed;
            }

            Game.C_Localization.BulitText(TimeText,140);
            Time.text = data.time.ToString();
        }

        public void BtnShow()
        {
            Game.C_UI.ShowUIForms("UILogsDataShow");
            Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("LogData",data));
        }
    }
}
