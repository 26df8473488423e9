/*
 * Hero selection screen that builds a new run. Hero buttons set SeletHeroId, and ShowHeroDes then
 * redraws the model, stats, starting treasure and experience bar. The two mode buttons choose
 * between level 0 and the hero's saved game level through ShowStar. A seed can arrive by UI
 * message from the input popup. Btn_Start wipes the current run's saves, initialises hero, deck
 * and treasures with the chosen id, seed and level, adds treasure bonuses to the hero, and then
 * loads scene 2.
 */
using UnityEngine;
using UnityEngine.UI;

namespace WELRINOR
{
    public class UISeletHero : BaseUIForm
    {

        public Transform[] HeroIcon;
        public Transform HeroBG;
        public Transform[] HeroPrefab;
        public Sprite StarBg, StarGold;
        public Transform[] StarTra;
        public Transform StarPanle;
        public Transform UpLevel;
        public Text UpLevelText;

        public Transform HeroPanle, HeroDesPanle;
        public Transform StartBtn;
        public Text Name, HpVal, GoldVal, HeroDes;
        public Text TreName, Tredes;
        public Image TreIcon;
        public Transform ExpPlane;
        public Text Level, Exp;
        public Slider ExpSlider;
        public Transform TextPrefab;
        public Text seedShowText;
        /// <summary>
        /// Hero id used directly as an index into HeroPrefab, the hero config and the per-hero save
        /// arrays. Hero 1 is selected at start.
        /// </summary>
        int SeletHeroId = 1;
        /// <summary>
        /// Game level applied to the new run. It stays 0 unless the upgraded mode is on.
        /// </summary>
        int GameHeroLeve = 0;
        /// <summary>
        /// A value of 0 means no seed was set; the value is passed to IniPlayerHeroData on start.
        /// </summary>
        ulong seedShow = 0;
        void Awake()
        {
            CurrentUIType.UIForms_Type = UIFormType.Normal;
            CurrentUIType.UIForms_ShowMode = UIFormShowMode.HideOther;
            CurrentUIType.UIForm_LucencyType = UIFormLucenyType.Lucecy;
            Game.C_Localization.AllBulitText(this.gameObject, null);
            RigisterButtonObjectEvent("Btn_Rerturn", p =>
            {
                Game.C_UI.CloseUIForms("UISeletHero");
            });

            RigisterButtonObjectEvent("Btn_Start", p =>
            {
                // The maze, city, hero, deck and treasure saves are removed before the new data is
                // built; logs and settings are not touched here.
                Game.C_PlayerData.Maze.DeleteMazeData();
                Game.C_PlayerData.City.DeleteCityData();
                Game.C_PlayerData.Hero.DeleteHeroData();
                Game.C_PlayerData.Desk.DeleteDeskData();
                Game.C_PlayerData.Trea.DeleteTreaData();

                Game.C_PlayerData.Hero.IniPlayerHeroData(SeletHeroId,seedShow);
                // The level is written after initialisation so it applies to the freshly built
                // hero save.
                Game.C_PlayerData.Hero.heroSaveData.m_GameHeroLevel = GameHeroLeve;

                Game.C_PlayerData.Desk.IniCardsDeskData();
                Game.C_PlayerData.Trea.IniTreaDeskData();

                // Treasures must already be initialised, because these loops read
                // Dic_TreasureDeskData, and key 0 is skipped. AttType and AttVal are parallel
                // arrays: entry i adds AttVal[i] to the maze attribute named by AttType[i], so a
                // type listed twice adds both values.
                foreach (var item in Game.C_PlayerData.Trea.Dic_TreasureDeskData)
                {
                    if (item.Key == 0)
                    {
                        continue;
                    }
                    for (int i = 0; i < Game.C_CfgData.DataCfg_Treasure[item.Key].AttType.Length; i++)
                    {
                        Game.C_PlayerData.Hero.heroSaveData.m_HeroMazeAtt[(Enum_HeroMazeAtt)Game.C_CfgData.DataCfg_Treasure[item.Key].AttType[i]] += Game.C_CfgData.DataCfg_Treasure[item.Key].AttVal[i];
                    }
                }
                foreach (var item in Game.C_PlayerData.Trea.Dic_TreasureDeskData)
                {
                    if (item.Key == 0)
                    {
                        continue;
                    }
                    // Battle attributes use the same pairing, with BattleAttType and BattleAttVal.
                    for (int i = 0; i < Game.C_CfgData.DataCfg_Treasure[item.Key].BattleAttType.Length; i++)
                    {
                        Game.C_PlayerData.Hero.heroSaveData.m_HeroBatleAtt[(Enum_HeroBattleAtt)Game.C_CfgData.DataCfg_Treasure[item.Key].BattleAttType[i]] += Game.C_CfgData.DataCfg_Treasure[item.Key].BattleAttVal[i];
                    }
                }

                Game.C_Scene.LoadScene(2);
            });
            RigisterButtonObjectEvent("Btn_SetSeed", p =>
            {
                Game.C_UI.ShowUIForms("UIInputPop");

            });
            // Normal mode hides the stars and runs at level 0. The saved level is left unchanged.
            RigisterButtonObjectEvent("Btn_NormalType", p =>
            {
                StarPanle.gameObject.SetActive(false);
                UpLevelText.gameObject.SetActive(false);
                GameHeroLeve = 0;
            });
            // Upgraded mode reads the saved level again through ShowStar.
            RigisterButtonObjectEvent("Btn_UpType", p =>
            {
                ShowStar();
            });

            RigisterButtonObjectEvent("Btn_Hero1", p =>
            {
                SeletHeroId = 1;
                ShowHeroDes();
            });

            RigisterButtonObjectEvent("Btn_Hero2", p =>
            {
                SeletHeroId = 2;
                ShowHeroDes();
            });

            RigisterButtonObjectEvent("Btn_Hero3", p =>
            {
                // With GameMod 1, heroes 3 and 4 are refused: a floating message appears and the
                // current selection stays as it was.
                if (Game.GameMod == 1)
                {
                    ShowText(1003);//Demo限制提示
                }
                else
                {
                    SeletHeroId = 3;
                    ShowHeroDes();
                }
            });

            RigisterButtonObjectEvent("Btn_Hero4", p =>
            {
                if (Game.GameMod == 1)
                {
                    ShowText(1003);//Demo限制提示
                }
                else
                {
                    SeletHeroId = 4;
                    ShowHeroDes();
                }
            });

            Game.C_MsgEvent.AddMsgListener(Enum_EvenKey.UI, p =>
            {
                if (p.Key == "SetSeed")
                {
                    // For SetSeed, Values carries a ulong. ClearSeed returns the seed to 0, the
                    // no-seed value.
                    seedShow =(ulong)p.Values; 
                    seedShowText.text = seedShow.ToString();
                }
                if (p.Key == "ClearSeed")
                {
                    seedShow = 0;
                    seedShowText.text = string.Empty;
                }
            });
        }

        void Start()
        {
            ShowHeroDes();

            // With GameMod 1, icons 0 and 1 keep working toggles and visible images, while icons 2
            // and 3 get disabled toggles and hidden images. Index i matches the child named
            // Image_(i+1).
            if (Game.GameMod == 1)
            {
                for (int i = 0; i < HeroIcon.Length; i++)
                {
                    switch (i)
                    {
                        case 0:
                            HeroIcon[i].GetComponent<Toggle>().enabled = true;
                            UnityHelps.FindTheChild(HeroIcon[i].gameObject, "Image_1").gameObject.SetActive(true);
                            break;
                        case 1:
                            HeroIcon[i].GetComponent<Toggle>().enabled = true;
                            UnityHelps.FindTheChild(HeroIcon[i].gameObject, "Image_2").gameObject.SetActive(true);
                            break;
                        case 2:
                            HeroIcon[i].GetComponent<Toggle>().enabled = false;
                            UnityHelps.FindTheChild(HeroIcon[i].gameObject, "Image_3").gameObject.SetActive(false);
                            break;
                        case 3:
                            HeroIcon[i].GetComponent<Toggle>().enabled = false;
                            UnityHelps.FindTheChild(HeroIcon[i].gameObject, "Image_4").gameObject.SetActive(false);
                            break;
                        default:
                            break;
                    }

                }
            }
        }
        void ShowText(int id)
        {
            // The message text is parented to the form and destroyed after two seconds.
            Transform text = Instantiate(TextPrefab);
            text.SetParent(transform);
            text.transform.localScale = Vector3.one;
            Game.C_Localization.BulitText(text.GetComponent<Text>(), id);
            GameObject.Destroy(text.gameObject, 2);
        }
        void ShowHeroDes()
        {
            for (int i = 0; i < HeroBG.transform.childCount; i++)
            {
                GameObject childObj = HeroBG.transform.GetChild(i).gameObject;
                GameObject.Destroy(childObj);
            }

            // HeroPrefab is indexed by hero id, so the hero buttons never reach index 0. The model
            // is turned 180 degrees around Y.
            Transform heroModel = Instantiate(HeroPrefab[SeletHeroId]);
            heroModel.SetParent(HeroBG);
            heroModel.transform.localPosition = Vector3.zero;
            heroModel.transform.eulerAngles = new Vector3(0, 180, 0);
            heroModel.transform.localScale = Vector3.one;
            // A saved game level of 1 or more shows the upgrade toggle switched on and loads that
            // level. Otherwise the toggle is hidden and the run uses level 0. Switching heroes
            // therefore resets the mode to match the new hero's save.
            if (Game.C_PlayerData.Play.playSaveData.HeroGameLevel[SeletHeroId] >= 1)
            {
                UpLevel.gameObject.SetActive(true);
                UpLevel.GetComponent<Toggle>().isOn = true;
                ShowStar();
            }
            else
            {
                UpLevel.gameObject.SetActive(false);
                GameHeroLeve = 0;
            }



            // A camera shake with value 0.1 is sent on every redraw.
            Game.C_MsgEvent.SendMessage(Enum_EvenKey.Camera, new KeyValuesUpdate("ShakeUICamera", 0.1f));

            Cfg_Hero hero = Game.C_CfgData.DataCfg_Hero[SeletHeroId];
            Game.C_Localization.BulitText(Name, hero.Name);
            // HP shows WallHp as both the current and the maximum value.
            HpVal.text = hero.WallHp.ToString() + "/" + hero.WallHp.ToString();
            GoldVal.text = hero.IniGold.ToString();
            Game.C_Localization.BulitText(HeroDes, hero.Des);

            // Only the first entry of IniTreasure is shown.
            Cfg_Treasure treasure = Game.C_CfgData.DataCfg_Treasure[hero.IniTreasure[0]];
            Game.C_Localization.BulitText(TreName, treasure.Name);
            Game.C_Localization.BulitText(Tredes, treasure.Des);

            // The icon comes from a Resources prefab named IconSprite/Treasure_<Icon>, taking the
            // sprite from its SpriteRenderer.
            TreIcon.sprite = Resources.Load<GameObject>("IconSprite/" + "Treasure_" + treasure.Icon).GetComponent<SpriteRenderer>().sprite;

            int[] LevelNum = Game.C_CfgData.DataCfg_Setting[10000].ValArray;
            int ExpVal = Game.C_PlayerData.Play.playSaveData.HeroExp[SeletHeroId];

            int posId = -1;
            // There is no break, so posId ends at the last threshold the experience reaches. With
            // thresholds 100, 300, 600 and 150 exp, posId is 0 and level 1 is shown; below 100,
            // posId is -1 and level 0 is shown.
            for (int i = 0; i < LevelNum.Length; i++)
            {
                if (ExpVal >= LevelNum[i])
                {
                    posId = i;
                }
            }
            Level.text = (posId + 1).ToString();
            // At the last threshold there is no next level to measure against, so the bar is
            // hidden.
            if (posId >= LevelNum.Length - 1)
            {
                ExpPlane.gameObject.SetActive(false);
            }
            else
            {
                ExpPlane.gameObject.SetActive(true);
                int maxVal = 0;
                int nowVal = 0;

                // Progress is measured within the current band. With 150 exp and thresholds 100
                // and 300, the bar shows 50/200 and a value of 0.25. Before the first threshold,
                // 50 exp gives 50/100.
                if (posId == -1)
                {
                    maxVal = LevelNum[posId + 1];
                    nowVal = ExpVal;
                }
                else
                {
                    maxVal = LevelNum[posId + 1] - LevelNum[posId];
                    nowVal = ExpVal - LevelNum[posId];
                }
                Exp.text = nowVal + "/" + maxVal;
                ExpSlider.value = (float)nowVal / (float)maxVal;
            }

        }

        void ShowStar()
        {
            // Reads the saved level every time it runs, which replaces any 0 set by normal mode.
            GameHeroLeve = Game.C_PlayerData.Play.playSaveData.HeroGameLevel[SeletHeroId];
            StarPanle.gameObject.SetActive(true);
            UpLevelText.gameObject.SetActive(true);
            // The text id is offset by the level, so level 2 uses text 222.
            Game.C_Localization.BulitText(UpLevelText, 220 + GameHeroLeve);
            for (int i = 0; i < StarTra.Length; i++)
            {
                // The first GameHeroLeve stars are gold and the rest are plain. For example, level
                // 2 lights indices 0 and 1.
                if (i < GameHeroLeve)
                {
                    StarTra[i].GetComponent<Image>().sprite = StarGold;
                }
                else
                {
                    StarTra[i].GetComponent<Image>().sprite = StarBg;
                }
            }
        }

    }
}
