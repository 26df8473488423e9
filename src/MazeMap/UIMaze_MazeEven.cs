/*
 * Shows one maze event as a panel with a picture, name, description and up to four choice buttons.
 * A MazeEven "UpData" message carrying an event id fills the panel from DataCfg_MazeEven and
 * stores that id. A UI "GoldUpData" message refills it with the stored id, so each choice's
 * conditions are checked again. Clicking a choice shakes the UI camera, then either uses the
 * randomized result lists or the fixed ones. Each result is sent as a MazeEvenCall message whose
 * key is the type number as text and whose value is the paired value. The four buttons and
 * handlers are identical apart from their _1 to _4 config fields.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace WELRINOR
{
    public class UIMaze_MazeEven : BaseUIForm
    {
        public Image Bg;
        public Text MazeEvenName, MazeEvenDes;
        public Button Btn_Selet_1, Btn_Selet_2, Btn_Selet_3, Btn_Selet_4;
        /// <summary>
        /// This is the id of the event last shown. It is read by every button handler and by the
        /// GoldUpData refresh, and stays 0 until the first UpData.
        /// </summary>
        private int MazeEvenId;

        private void Awake()
        {
            CurrentUIType.UIForms_Type = UIFormType.Normal;
            CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
            CurrentUIType.UIForm_LucencyType = UIFormLucenyType.Lucecy;
            // The buttons are renamed to the exact names that the registrations below use.
            Btn_Selet_1.name = "Bnt_1";
            Btn_Selet_2.name = "Bnt_2";
            Btn_Selet_3.name = "Bnt_3";
            Btn_Selet_4.name = "Bnt_4";
            RigisterButtonObjectEvent("Bnt_1", p =>
            {
                // The config is looked up at click time, so a click always acts on whatever event
                // was shown last.
                Cfg_MazeEven cfg = Game.C_CfgData.DataCfg_MazeEven[MazeEvenId];

                Game.C_MsgEvent.SendMessage(Enum_EvenKey.Camera, new KeyValuesUpdate("ShakeUICamera", 0.5f));

                // Rand_1 is a percentage. With Rand_1 = 30 the threshold is 0.3, and a RandUesSeed
                // result of 0.3 or more picks the SeletRandType_1 list. When Rand_1 is 0 or less,
                // the && short-circuits, no roll is drawn, and the fixed list is always used.
                if (cfg.Rand_1 > 0 && (Game.C_RandSeed.RandUesSeed() >= (cfg.Rand_1 / 100f)))
                {
                    for (int i = 0; i < cfg.SeletRandType_1.Length; i++)
                    {
                        // The type and value arrays are paired by index, so SeletRandVal_1 must be
                        // at least as long as SeletRandType_1. The same holds for the fixed pair
                        // below.
                        Game.C_MsgEvent.SendMessage(Enum_EvenKey.MazeEvenCall, new KeyValuesUpdate(cfg.SeletRandType_1[i].ToString(), cfg.SeletRandVal_1[i]));
                    }
                }
                else
                {
                    for (int i = 0; i < cfg.SeletType_1.Length; i++)
                    {
                        Game.C_MsgEvent.SendMessage(Enum_EvenKey.MazeEvenCall, new KeyValuesUpdate(cfg.SeletType_1[i].ToString(), cfg.SeletVal_1[i]));
                    }
                }
            });
            RigisterButtonObjectEvent("Bnt_2", p =>
            {
                Cfg_MazeEven cfg = Game.C_CfgData.DataCfg_MazeEven[MazeEvenId];

                Game.C_MsgEvent.SendMessage(Enum_EvenKey.Camera, new KeyValuesUpdate("ShakeUICamera", 0.5f));

                if (cfg.Rand_2 > 0 && (Game.C_RandSeed.RandUesSeed() >= (cfg.Rand_2 / 100f)))
                {
                    for (int i = 0; i < cfg.SeletRandType_2.Length; i++)
                    {
                        Game.C_MsgEvent.SendMessage(Enum_EvenKey.MazeEvenCall, new KeyValuesUpdate(cfg.SeletRandType_2[i].ToString(), cfg.SeletRandVal_2[i]));
                    }
                }
                else
                {
                    for (int i = 0; i < cfg.SeletType_2.Length; i++)
                    {
                        Game.C_MsgEvent.SendMessage(Enum_EvenKey.MazeEvenCall, new KeyValuesUpdate(cfg.SeletType_2[i].ToString(), cfg.SeletVal_2[i]));
                    }
                }

            });
            RigisterButtonObjectEvent("Bnt_3", p =>
            {
                Cfg_MazeEven cfg = Game.C_CfgData.DataCfg_MazeEven[MazeEvenId];

                Game.C_MsgEvent.SendMessage(Enum_EvenKey.Camera, new KeyValuesUpdate("ShakeUICamera", 0.5f));

                if (cfg.Rand_3 > 0 && (Game.C_RandSeed.RandUesSeed() >= (cfg.Rand_3 / 100f)))
                {
                    for (int i = 0; i < cfg.SeletRandType_3.Length; i++)
                    {
                        Game.C_MsgEvent.SendMessage(Enum_EvenKey.MazeEvenCall, new KeyValuesUpdate(cfg.SeletRandType_3[i].ToString(), cfg.SeletRandVal_3[i]));
                    }
                }
                else
                {
                    for (int i = 0; i < cfg.SeletType_3.Length; i++)
                    {
                        Game.C_MsgEvent.SendMessage(Enum_EvenKey.MazeEvenCall, new KeyValuesUpdate(cfg.SeletType_3[i].ToString(), cfg.SeletVal_3[i]));
                    }
                }
            });
            RigisterButtonObjectEvent("Bnt_4", p =>
            {
                Cfg_MazeEven cfg = Game.C_CfgData.DataCfg_MazeEven[MazeEvenId];

                Game.C_MsgEvent.SendMessage(Enum_EvenKey.Camera, new KeyValuesUpdate("ShakeUICamera", 0.5f));

                if (cfg.Rand_4 > 0 && (Game.C_RandSeed.RandUesSeed() >= (cfg.Rand_4 / 100f)))
                {
                    for (int i = 0; i < cfg.SeletRandType_4.Length; i++)
                    {
                        Game.C_MsgEvent.SendMessage(Enum_EvenKey.MazeEvenCall, new KeyValuesUpdate(cfg.SeletRandType_4[i].ToString(), cfg.SeletRandVal_4[i]));
                    }
                }
                else
                {
                    for (int i = 0; i < cfg.SeletType_4.Length; i++)
                    {
                        Game.C_MsgEvent.SendMessage(Enum_EvenKey.MazeEvenCall, new KeyValuesUpdate(cfg.SeletType_4[i].ToString(), cfg.SeletVal_4[i]));
                    }
                }
            });

            Game.C_MsgEvent.AddMsgListener(Enum_EvenKey.MazeEven, p =>
            {
                if (p.Key == "UpData")
                {
                    // The payload must be a boxed int event id.
                    UpdataMazeEven((int)p.Values);
                }
            });

            Game.C_MsgEvent.AddMsgListener(Enum_EvenKey.UI, p =>
            {
                if (p.Key == "GoldUpData")
                {
                    // This re-runs the refresh with the stored id, so buttons whose gold or HP
                    // condition changed are enabled or disabled again.
                    UpdataMazeEven(MazeEvenId);
                }
            });
        }


        #region 刷新
        private void UpdataMazeEven(int evenId)
        {
            Cfg_MazeEven cfg = Game.C_CfgData.DataCfg_MazeEven[evenId];
            // The id is stored only after the lookup succeeds, so an unknown id leaves the
            // previous one in place.
            MazeEvenId = evenId;
            // The sign of Icon picks the folder. For example, -3 loads "IconSprite/MazeEven_3" and
            // 12 loads "IconSprite/Card_12". Either resource must be a prefab with a
            // SpriteRenderer.
            if (cfg.Icon < 0)
            {
                Bg.sprite = Resources.Load<GameObject>("IconSprite/MazeEven_" + -cfg.Icon).GetComponent<SpriteRenderer>().sprite;
            }
            else
            {
                Bg.sprite = Resources.Load<GameObject>("IconSprite/Card_" + cfg.Icon).GetComponent<SpriteRenderer>().sprite;
            }
            Game.C_Localization.BulitText(MazeEvenName, cfg.Name, null);
            Game.C_Localization.BulitText(MazeEvenDes, cfg.Des, null);

            //第一个选项
            if (cfg.SeletDes_1 != 0)
            {
                // A zero SeletDes_1 means the event has no first choice, so the button is hidden.
                // Otherwise the value is used as the localization key for the button text.
                Btn_Selet_1.gameObject.SetActive(true);
                Game.C_Localization.BulitText(Btn_Selet_1.transform.Find("Text").GetComponent<Text>(), cfg.SeletDes_1, null);
                // A choice whose condition fails stays visible but turns grey, ignores raycasts
                // and cannot be clicked.
                if (ConEven(cfg.ContGold_1))
                {
                    Btn_Selet_1.interactable = true;
                    Btn_Selet_1.transform.Find("Text").GetComponent<Text>().color = Color.white;
                    Btn_Selet_1.GetComponent<Image>().raycastTarget = true;
                }
                else
                {
                    Btn_Selet_1.interactable = false;
                    Btn_Selet_1.transform.Find("Text").GetComponent<Text>().color = Color.gray;
                    Btn_Selet_1.GetComponent<Image>().raycastTarget = false;
                }
            }
            else
            {
                Btn_Selet_1.gameObject.SetActive(false);
            }
            //第二个选项
            if (cfg.SeletDes_2 != 0)
            {
                Btn_Selet_2.gameObject.SetActive(true);
                Game.C_Localization.BulitText(Btn_Selet_2.transform.Find("Text").GetComponent<Text>(), cfg.SeletDes_2, null);
                if (ConEven(cfg.ContGold_2))
                {
                    Btn_Selet_2.interactable = true;
                    Btn_Selet_2.transform.Find("Text").GetComponent<Text>().color = Color.white;
                    Btn_Selet_2.GetComponent<Image>().raycastTarget = true;
                }
                else
                {
                    Btn_Selet_2.interactable = false;
                    Btn_Selet_2.transform.Find("Text").GetComponent<Text>().color = Color.gray;
                    Btn_Selet_2.GetComponent<Image>().raycastTarget = false;
                }
            }
            else
            {
                Btn_Selet_2.gameObject.SetActive(false);
            }
            //第三个选项
            if (cfg.SeletDes_3 != 0)
            {
                Btn_Selet_3.gameObject.SetActive(true);
                Game.C_Localization.BulitText(Btn_Selet_3.transform.Find("Text").GetComponent<Text>(), cfg.SeletDes_3, null);
                if (ConEven(cfg.ContGold_3))
                {
                    Btn_Selet_3.interactable = true;
                    Btn_Selet_3.transform.Find("Text").GetComponent<Text>().color = Color.white;
                    Btn_Selet_3.GetComponent<Image>().raycastTarget = true;
                }
                else
                {
                    Btn_Selet_3.interactable = false;
                    Btn_Selet_3.transform.Find("Text").GetComponent<Text>().color = Color.gray;
                    Btn_Selet_3.GetComponent<Image>().raycastTarget = false;
                }
            }
            else
            {
                Btn_Selet_3.gameObject.SetActive(false);
            }
            //第四个选项
            if (cfg.SeletDes_4 != 0)
            {
                Btn_Selet_4.gameObject.SetActive(true);
                Game.C_Localization.BulitText(Btn_Selet_4.transform.Find("Text").GetComponent<Text>(), cfg.SeletDes_4, null);
                if (ConEven(cfg.ContGold_4))
                {
                    Btn_Selet_4.interactable = true;
                    Btn_Selet_4.transform.Find("Text").GetComponent<Text>().color = Color.white;
                    Btn_Selet_4.GetComponent<Image>().raycastTarget = true;
                }
                else
                {
                    Btn_Selet_4.interactable = false;
                    Btn_Selet_4.transform.Find("Text").GetComponent<Text>().color = Color.gray;
                    Btn_Selet_4.GetComponent<Image>().raycastTarget = false;
                }
            }
            else
            {
                Btn_Selet_4.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Con is a flat list of (type, value) pairs and must have at least one element; a leading
        /// 0 means no condition. Types 4 and below need a deck card of that type. Type 5 needs gold
        /// of at least the value, and type 6 needs HP above the value. Other types are skipped.
        /// Example: {5, 100, 2, 1} passes only with 100 or more gold and a type-2 card whose UpCard
        /// is 0.
        /// </summary>
        private bool ConEven(int[] Con)
        {
            bool flag = true;
            if (Con[0] == 0)
            {
                return true;
            }

            //与卡组和财富判定
            for (int i = 0; i < Con.Length; i += 2)
            {
                //卡牌判定
                if (Con[i] <= 4)
                {
                    // flag is reset for every card pair, so each card type in the list must be
                    // matched on its own.
                    flag = false;
                    foreach (KeyValuePair<int, CardData> item in Game.C_PlayerData.Desk.Dic_CardsDeskData)
                    {
                        if (Game.C_CfgData.DataCfg_Card[item.Value.CardCfgId].Type == Con[i])
                        {
                            // A non-zero value in a card pair means only cards with UpCard equal
                            // to 0 count toward it.
                            if (Con[i + 1] != 0 && Game.C_CfgData.DataCfg_Card[item.Value.CardCfgId].UpCard != 0)
                            {
                                continue;
                            }
                            flag = true;
                        }
                    }
                    if (!flag)
                    {
                        return false;
                    }
                }
                //金钱判定
                if (Con[i] == 5 && Game.C_PlayerData.Hero.heroSaveData.m_HeroGold < Con[i + 1])
                {
                    return false;
                }
                // The check is strict: HP 10 against a value of 10 fails.
                if (Con[i] == 6 && Game.C_PlayerData.Hero.heroSaveData.m_HeroHp <= Con[i + 1])
                {
                    return false;
                }
            }
            // Every failing pair has already returned, so reaching here means all pairs passed.
            return flag;

        }
        #endregion

    }
}
