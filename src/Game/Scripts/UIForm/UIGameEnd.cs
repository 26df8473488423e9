/*
 * Drives the end-of-run screen. UI-channel messages deliver the win or lose title with its score
 * list, the hero's experience data and an optional treasure award. Pressing GoOn lists the score
 * rows and, if experience was gained, starts a per-frame bar animation in Update. At each level
 * threshold the animation pauses, CreatExp recomputes the level and reward card, and the award
 * panel shows that card until Btn_Get resumes through closedAward.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace WELRINOR
{
    public class UIGameEnd : BaseUIForm
    {
        public Text EndTile;
        public Transform Btn_GoOn;
        public Transform Btn_Return;
        public Transform Btn_LogShow;
        public Button Btn_Get;
        public Transform ScorePrefab;
        public Transform ScorePanel;
        public Transform ScoreSum;
        /// <summary>
        /// Filled by GameEndWin or GameEndLose. showScore iterates this list, so one of those
        /// messages must arrive before GoOn is pressed.
        /// </summary>
        private List<ScoreData> scoreData;
        /// <summary>
        /// Set by HeroExp. Update spends AddExp as the bar moves, and CreatExp zeroes it at max
        /// level.
        /// </summary>
        private ExpData expData;

        public Transform expPlane;
        public Text Level;
        public Text Exp;
        public Slider ExpSlider;
        public Transform AwardPlane;
        public Transform CardPlane;
        public Transform CardPrefab;

        public Transform AwardTreaPlane;
        public Transform TreaPlane;
        public Transform TreaPrefab;
        private bool expAnim = false;
        /// <summary>
        /// expAnimLast and expAnimMax are the total-experience thresholds bounding the current
        /// level, and expAnimVal is the animated total between them.
        /// </summary>
        private int expAnimVal;
        private int expAnimMax;
        private int expAnimLast;
        private int cardid;

        void Awake()
        {
            CurrentUIType.UIForms_Type = UIFormType.Fixed;
            CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
            CurrentUIType.UIForm_LucencyType = UIFormLucenyType.Lucecy;

            Game.C_Localization.AllBulitText(gameObject);

            RigisterButtonObjectEvent("Btn_Return", p =>
            {
                Game.C_Scene.LoadScene(1);
            });

            RigisterButtonObjectEvent("Btn_LogShow", p =>
            {
                Game.C_UI.ShowUIForms("UILogsDataShow");
                Btn_LogShow.gameObject.SetActive(false);
                int maxUidIndex = Game.C_PlayerData.Logs.List_LogRecordData.Count - 1;
                Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("LogData",Game.C_PlayerData.Logs.List_LogRecordData[maxUidIndex] ));
               
            });
            RigisterButtonObjectEvent("Btn_GoOn", p =>
            {
                Btn_GoOn.gameObject.SetActive(false);
                AwardTreaPlane.gameObject.SetActive(false);
                // With no experience gained, the bar stays hidden and Return stays visible; only
                // the score list appears.
                if (expData.AddExp != 0)
                {
                    expPlane.gameObject.SetActive(true);
                    expAnimVal = expData.OldExp;
                    CreatExp(expData.OldExp);
                    expAnim = true;
                    Btn_Return.gameObject.SetActive(false);
                }
                showScore();
            });
            Game.C_MsgEvent.AddMsgListener(Enum_EvenKey.UI, p =>
            {
                if (p.Key == "GameEndWin")
                {
                    Game.C_Localization.BulitText(EndTile, 404);
                    scoreData = (List<ScoreData>)p.Values;
                }
                if (p.Key == "GameEndLose")
                {
                    Game.C_Localization.BulitText(EndTile, 400);
                    scoreData = (List<ScoreData>)p.Values;
                }
                
                if (p.Key == "TreaLockAward")
                {
                    StartCoroutine(ShowTrea((int)p.Values));
                    
                }
                if (p.Key == "HeroExp")
                {
                    expData = (ExpData)p.Values; 
                }
            });
        }
        
        void Start()
        {
            Btn_Get.onClick.AddListener(closedAward);
        }

        void Update()
        {
            if (!expAnim)
                return;

            if (expData.AddExp > 0)
            {
                // Each frame moves a thirtieth of the current level's span, but at least 2. A span
                // of 300 advances 10 per frame, while any span under 60 advances 2.
                expAnimVal+=Mathf.Max((expAnimMax-expAnimLast)/30,2);
                // AddExp falls by the same step, so an overshoot past the threshold still counts
                // against the remaining experience.
                expData.AddExp -= Mathf.Max((expAnimMax-expAnimLast)/30,2);
                // Reaching the threshold pauses the animation. CreatExp, called with the new
                // total, moves the bounds to the next level and picks that level's reward card,
                // and closedAward later resumes the animation.
                if (expAnimVal >= expAnimMax)
                {
                    AwardPlane.gameObject.SetActive(true);
                    expAnim = false;
                    CreatExp(expAnimVal);

                    ShowCard(cardid);
                }
                else
                {
                    // Label and slider show progress within the level. For example, a total of 350
                    // between 300 and 600 shows 50/300 and a slider value of about 0.17.
                    Exp.text = (expAnimVal-expAnimLast) + "/" + (expAnimMax-expAnimLast);
                    ExpSlider.value = (expAnimVal-expAnimLast) *1.0f / (expAnimMax-expAnimLast);
                }

            }
            else
            {
                expAnim = false;
                Btn_Return.gameObject.SetActive(true);
            }
        }

        private void closedAward()
        {
            expAnim = true;
            AwardPlane.gameObject.SetActive(false);
        }
        
        /// <summary>
        /// Each row reads Setting[s.id]: ValArray[0] caps the count, [1] divides s.Count, [2] gives
        /// base points per count, [3] gives bonus percent per count, and a nonzero [4] adds a
        /// tooltip. A cap of 999 also switches the label to Name[0] with the raw count.
        /// </summary>
        private void showScore()
        {
          
            int score = 0;
            int rare = 0;
            //求和
            foreach (ScoreData s in scoreData)
            {
                Cfg_Setting cfg = Game.C_CfgData.DataCfg_Setting[s.id];
                // Example: ValArray {3, 2, 10, 5, 0} with Count 5 gives min(3, 5/2) = 2, which
                // adds 20 to score and 10 to rare.
                int count = Mathf.Min(cfg.ValArray[0],s.Count / cfg.ValArray[1]);
                score += count * cfg.ValArray[2];
                rare += count * cfg.ValArray[3];
            }
            
            // This second pass needs the full score from the first, because each row's bonus is a
            // share of the total base score.
            foreach (ScoreData s in scoreData)
            {
                Cfg_Setting cfg = Game.C_CfgData.DataCfg_Setting[s.id];
                int count = Mathf.Min(cfg.ValArray[0],s.Count / cfg.ValArray[1]);
                //国际化文本
                if (count <= 0)
                    continue;
                Transform tran = Instantiate(ScorePrefab);
                tran.SetParent(ScorePanel);
                tran.localScale = Vector3.one;
                if (cfg.ValArray[0] == 999)
                {
                    Game.C_Localization.BulitText(tran.GetComponent<Text>(), cfg.Name[0],null,"（"+s.Count+"）");
                }
                else
                {
                    // Capped entries have one name id per count level, so a count of 2 uses
                    // Name[1].
                    Game.C_Localization.BulitText(tran.GetComponent<Text>(), cfg.Name[count-1]);
                }
                
               if (cfg.ValArray[4] != 0 )
               {
                   int[] show = new int[1];
                   if (cfg.ValArray[0] == 999)
                   {
                       show[0] = cfg.Name[0] + cfg.ValArray[4];
                   }
                   else
                   {
                       show[0] = cfg.Name[count-1] + cfg.ValArray[4];
                   }
                   tran.gameObject.AddComponent<TouchShowItem>().IdText = show;
               }
                
                //得分
                tran.Find("Num").GetComponent<Text>().text =
                    (count * cfg.ValArray[2] + (int) (score*count*cfg.ValArray[3] / 100.0f)).ToString();
            }

            //设置总分
            ScoreSum.GetComponent<Text>().enabled = true;
            ScoreSum.Find("Text_403").GetComponent<Text>().enabled = true;
            // The total applies the summed bonus percent to the base score: score 20 with rare 10
            // gives (int)(20 * 1.1) = 22. Rows show count*[2] plus score*count*[3]/100, so they
            // add up to this total apart from truncation; the example row shows 20 + 2.
            ScoreSum.GetComponent<Text>().text = ((int) (score * (1f + rare/100f))).ToString();
        }

        /// <summary>
        /// Setting 10000 holds total-experience thresholds, and level is the last index whose
        /// threshold heroexp reaches, or -1 if none; the label shows level + 1. With thresholds
        /// {100, 300, 600}, a total of 350 gives label 2 with bounds 300..600, and 50 gives label 0
        /// with bounds 0..100.
        /// </summary>
        private void CreatExp(int heroexp)
        {
            int[] levelarray = Game.C_CfgData.DataCfg_Setting[10000].ValArray;

            int level = -1;

            for (int r = 0; r < levelarray.Length; r++)
            {
                if (heroexp >= levelarray[r])
                {
                    level = r;
                }
            }

            Level.text = (level + 1).ToString();

            // The reward card comes from Setting 10000 plus the hero id, indexed by level with -1
            // clamped to 0.
            cardid = Game.C_CfgData.DataCfg_Setting[10000 + expData.id].ValArray[Mathf.Max(level,0)];
            // At max level the bar hides and AddExp is zeroed, so Update's next run stops the
            // animation and shows Return.
            if (level >= levelarray.Length - 1)//满级
            {
                expPlane.gameObject.SetActive(false);
                expData.AddExp = 0;
            }
            else
            {
                int maxVal = 0;
                int nowVal = 0;
                if (level == -1)
                {
                    maxVal = levelarray[level + 1];
                    nowVal = heroexp;
                    expAnimLast = 0;
                }
                else
                {
                    maxVal = levelarray[level + 1] - levelarray[level];
                    nowVal = heroexp - levelarray[level];
                    expAnimLast = levelarray[level];
                }

                Exp.text = nowVal + "/" + maxVal;
                ExpSlider.value = nowVal * 1.0f / maxVal;
                 expAnimVal = heroexp;
                expAnimMax = levelarray[level + 1];
            }
        }

        private void ShowCard(int cardId)
        {
            for (int i = 0; i < CardPlane.transform.childCount; i++)
            {
                GameObject obj = CardPlane.transform.GetChild(i).gameObject;
                Destroy(obj);
            }

                CardData data;
                    data = new CardData();
                    data.CardCfgId = cardId;

                    Transform tran = Instantiate(CardPrefab);
                    tran.SetParent(CardPlane);
                    tran.transform.localScale = new Vector3(2,2,2);
                    tran.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
                    
                    tran.GetComponent<CardItem>().C_ShowCardItem(data,false,false,false,false);
        }
        
      /// <summary>
      /// Waits three seconds after TreaLockAward, then shows the award panel holding a single
      /// treasure at 1.5 scale.
      /// </summary>
      private System.Collections.IEnumerator ShowTrea(int treaId)
        {
          yield return new WaitForSeconds(3);
          AwardTreaPlane.gameObject.SetActive(true);
          for (int i = 0; i < TreaPlane.transform.childCount; i++)
            {
                GameObject obj = TreaPlane.transform.GetChild(i).gameObject;
                Destroy(obj);
            }

            
                Transform tran = Instantiate(TreaPrefab);
                tran.SetParent(TreaPlane);
                tran.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                tran.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
                tran.GetComponent<CardItem>().C_ShowTreaItem(treaId,false,1,false);
                
                yield return null;
        }
    }
}
