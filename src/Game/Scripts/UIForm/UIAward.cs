/*
 * Shows the rewards won after an area and lets the player take or skip each one. Awake sets the
 * form's display type, wires a take button and a skip button for each reward, and subscribes to UI
 * messages. An "AreaAward" message fills the shared data field, shows a button pair for each
 * reward that is non-zero or non-null, and adds one to AwardNum per shown reward. Every take or
 * skip click hides its pair and calls AwardNumCon, which closes the form when the count reaches
 * zero. Take clicks also forward the reward, and the continue button saves player data and loads
 * the table scene.
 */
using UnityEngine;
using UnityEngine.UI;

namespace WELRINOR
{
    /// <summary>
    /// 关卡胜利奖励页面
    /// </summary>
    public class UIAward : BaseUIForm
    {
        /// <summary>
        /// Each reward has a take button and a matching Btn_Pass skip button; the code always shows
        /// or hides the two of a pair together.
        /// </summary>
        public Transform Btn_Hp;
        public Transform Btn_Gold;
        public Transform Btn_Treasure;
        public Transform Btn_Cards;
        public Transform Btn_PassHp;
        public Transform Btn_PassGold;
        public Transform Btn_PassTreasure;
        public Transform Btn_PassCards;

        public Text HpVal;
        public Text GoldVal;
        public Image TreasureBg;
        public Text TreasureName;
        public Text TreasureDes;
        /// <summary>
        /// Set only by the "AreaAward" message; the take handlers read it, so a click is expected
        /// only after that message has arrived.
        /// </summary>
        private AreaAwardData data;
        /// <summary>
        /// Count of shown rewards still waiting for a take or skip choice: incremented once per
        /// shown reward in the listener, decremented once per click in AwardNumCon.
        /// </summary>
        private int AwardNum;


        void Awake()
        {
            CurrentUIType.UIForms_Type = UIFormType.Normal;
            CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
            CurrentUIType.UIForm_LucencyType = UIFormLucenyType.Lucecy;

            //多语言
            Game.C_Localization.AllBulitText(gameObject);

            //领取生命
            RigisterButtonObjectEvent(
                "Btn_Hp",
                p => {
                    // AwardNumCon may close the form here, but the remaining lines of this handler
                    // still run afterwards, so the reward is still sent.
                    AwardNumCon();
                    // Hiding both buttons of the pair blocks a second click on the same reward,
                    // which would decrement AwardNum a second time.
                    Btn_Hp.gameObject.SetActive(false);
                    Btn_PassHp.gameObject.SetActive(false);
                    // The reward is applied by whatever listens on MazeEvenCall; this form only
                    // forwards the amount from data.
                    Game.C_MsgEvent.SendMessage(Enum_EvenKey.MazeEvenCall, new KeyValuesUpdate("3", data.HP));
                }
            );

            //领取金钱
            RigisterButtonObjectEvent(
                "Btn_Gold",
                p => {
                    AwardNumCon();
                    Btn_Gold.gameObject.SetActive(false);
                    Btn_PassGold.gameObject.SetActive(false);
                    Game.C_MsgEvent.SendMessage(Enum_EvenKey.MazeEvenCall, new KeyValuesUpdate("4", data.Gold));

                });

            //获取宝物
            RigisterButtonObjectEvent(
                "Btn_Treasure",
                p => {
                    AwardNumCon();
                    Btn_Treasure.gameObject.SetActive(false);
                    Btn_PassTreasure.gameObject.SetActive(false);
                    // Only the first treasure id is forwarded, the same one whose name,
                    // description and icon the listener displays.
                    Game.C_MsgEvent.SendMessage(Enum_EvenKey.MazeEvenCall, new KeyValuesUpdate("12", data.Treasure[0]));
                }
        );


            //选择卡牌
            RigisterButtonObjectEvent(
                "Btn_Cards",
                p => {
                    AwardNumCon();
                    Btn_Cards.gameObject.SetActive(false);
                    Btn_PassCards.gameObject.SetActive(false);
                    // The card choice itself happens in the UISeletCards form, which is opened and
                    // then sent the offered cards; AwardNum has already been decremented for this
                    // reward.
                    Game.C_UI.ShowUIForms("UISeletCards");
                    Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("SeletCards", data.Cards));
                });

            // The skip handlers do the same bookkeeping as the take handlers but send no message,
            // so the reward is simply dropped.
            RigisterButtonObjectEvent(
                "Btn_PassHp",
                p => {
                    AwardNumCon();
                    Btn_Hp.gameObject.SetActive(false);
                    Btn_PassHp.gameObject.SetActive(false);
                });

            RigisterButtonObjectEvent(
                "Btn_PassGold",
                p => {
                    AwardNumCon();
                    Btn_Gold.gameObject.SetActive(false);
                    Btn_PassGold.gameObject.SetActive(false);
                });

            RigisterButtonObjectEvent(
                "Btn_PassTreasure",
                p => {
                    AwardNumCon();
                    Btn_Treasure.gameObject.SetActive(false);
                    Btn_PassTreasure.gameObject.SetActive(false);
                });

            RigisterButtonObjectEvent(
                "Btn_PassCards",
                p => {
                    AwardNumCon();
                    Btn_Cards.gameObject.SetActive(false);
                    Btn_PassCards.gameObject.SetActive(false);
                });

            RigisterButtonObjectEvent(
                "Btn_GoOn",
                p => {
                    // Saves maze, deck, hero, treasure and play data before the scene change. This
                    // button does not check AwardNum, so leaving is possible with rewards still
                    // unchosen.
                    Game.C_PlayerData.Maze.SaveMazeData();
                    Game.C_PlayerData.Desk.SaveCardsDeskData();
                    Game.C_PlayerData.Hero.SaveHeroSaveData(true);
                    Game.C_PlayerData.Trea.SaveTreaDeskData();
                    Game.C_PlayerData.Play.SavePlayData();
                    Game.C_Scene.LoadScene((int)Enum_Scene.Table);
                });


            Game.C_MsgEvent.AddMsgListener(Enum_EvenKey.UI, p =>
            {
                if (p.Key == "AreaAward")
                {
                    // The cast expects an AreaAwardData payload under this key; any other payload
                    // type throws InvalidCastException.
                    data = (AreaAwardData)p.Values;
                    //生命
                    if(data.HP == 0)
                    {
                        Btn_Hp.gameObject.SetActive(false);
                        Btn_PassHp.gameObject.SetActive(false);
                    } else
                    {
                        // Example: HP 5, Gold 0, Treasure set, Cards null shows the HP and
                        // treasure pairs, hides the other two, and adds 2 to AwardNum, so two
                        // clicks close the form.
                        AwardNum++;
                        Btn_Hp.gameObject.SetActive(true);
                        Btn_PassHp.gameObject.SetActive(true);
                        HpVal.text = data.HP.ToString();
                    }
                    //金币
                    if (data.Gold == 0)
                    {
                        Btn_Gold.gameObject.SetActive(false);
                        Btn_PassGold.gameObject.SetActive(false);
                    }
                    else
                    {
                        AwardNum++;
                        Btn_Gold.gameObject.SetActive(true);
                        Btn_PassGold.gameObject.SetActive(true);
                        GoldVal.text = data.Gold.ToString();
                    }
                    //宝物
                    if (data.Treasure == null)
                    {
                        Btn_Treasure.gameObject.SetActive(false);
                        Btn_PassTreasure.gameObject.SetActive(false);
                    }
                    else
                    {
                        AwardNum++;
                        Btn_Treasure.gameObject.SetActive(true);
                        Btn_PassTreasure.gameObject.SetActive(true);
                        // Name and description come from the first treasure's config. The icon is
                        // the SpriteRenderer sprite of a prefab loaded from Resources under
                        // "IconSprite/Treasure_" plus the config's Icon.
                        Cfg_Treasure cfg_Treasure = Game.C_CfgData.DataCfg_Treasure[data.Treasure[0]];
                        Game.C_Localization.BulitText(TreasureName, cfg_Treasure.Name);
                        Game.C_Localization.BulitText(TreasureDes, cfg_Treasure.Des);
                        TreasureBg.sprite = Resources.Load<GameObject>("IconSprite/Treasure_" + cfg_Treasure.Icon).GetComponent<SpriteRenderer>().sprite;
                    }
                    //提升卡牌
                    if (data.Cards == null)
                    {
                        Btn_Cards.gameObject.SetActive(false);
                        Btn_PassCards.gameObject.SetActive(false);
                    }
                    else
                    {
                        AwardNum++;
                        Btn_Cards.gameObject.SetActive(true);
                        Btn_PassCards.gameObject.SetActive(true);
                    }
                }
                // Hides the card pair without changing AwardNum.
                if (p.Key == "PassCards")
                {
                    Btn_Cards.gameObject.SetActive(false);
                    Btn_PassCards.gameObject.SetActive(false);
                }
            });
        }

        /// <summary>
        /// Bookkeeping shared by all eight reward buttons.
        /// </summary>
        void AwardNumCon()
        {
            AwardNum--;
            if(AwardNum == 0)
            {
                // The "ColsedTrea" message goes out before the form is closed.
                Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("ColsedTrea", 0));
                Game.C_UI.CloseUIForms("UIAward");
            }
        }

    }
}
