/*
 * Drives the maze rest screen. Each time the form is enabled, it shows the rest and card-upgrade
 * choices. The treasure, power, attack and card-removal choices appear only when the hero's
 * matching maze counter is above zero, with that count beside them. Rest, treasure, power and
 * attack act at once: they hide every choice and start RestAnim. Card upgrade and removal instead
 * open UIMaze_CardUpDesk and wait for UI messages from it. ClosedAnim and the CardUpFinish message
 * then reveal Btn_Exit, and Btn_GoOn saves all player data before loading the Table scene.
 */
using static WELRINOR.Game;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace WELRINOR
{
    public class UIMaze_Rest : BaseUIForm
    {
        public Image Bg;
        public Button Btn_Rest;
        public Button Btn_UPCard;
        public Button Btn_GetTreasure;
        public Button Btn_UPPower;
        public Button Btn_UPAttack;
        public Button Btn_RemoveCard;
        public Button Btn_Exit;

        /// <summary>
        /// Labels that OnEnable fills with the remaining uses in parentheses.
        /// </summary>
        public Text Btn_GetTreasure_num;
        public Text Btn_RemoveCard_num;
        public Text Btn_UPPower_num;
        public Text Btn_UPAttack_num;

        /// <summary>
        /// Shown by the immediate choices and hidden again by ClosedAnim.
        /// </summary>
        public Transform RestAnim;

        private int MazeEvenId;

        private void Awake()
        {
            CurrentUIType.UIForms_Type = UIFormType.Normal;
            CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
            CurrentUIType.UIForm_LucencyType = UIFormLucenyType.Lucecy;
            C_Localization.AllBulitText(gameObject);

            // Hides all six choices but not Btn_Exit, which OnEnable left hidden, so a way out
            // appears only through ClosedAnim. Key "5" goes out on MazeEvenCall before the buttons
            // change, and UITouchNotile is closed last.
            RigisterButtonObjectEvent("Btn_Rest", p =>
            {
                RestAnim.gameObject.SetActive(true);
                C_MsgEvent.SendMessage(Enum_EvenKey.MazeEvenCall, new KeyValuesUpdate("5", 0));
                Btn_Rest.gameObject.SetActive(false);
                Btn_UPCard.gameObject.SetActive(false);
                Btn_GetTreasure.gameObject.SetActive(false);
                Btn_UPPower.gameObject.SetActive(false);
                Btn_UPAttack.gameObject.SetActive(false);
                Btn_RemoveCard.gameObject.SetActive(false);
                C_UI.CloseUIForms("UITouchNotile");
            });

            // Choices stay visible here. The deck form reports back through CardUpFinish, which
            // the listener below handles. The mode travels as the enum's integer written as a
            // string.
            RigisterButtonObjectEvent("Btn_UPCard", p =>
            {
                C_UI.ShowUIForms("UIMaze_CardUpDesk");
                C_MsgEvent.SendMessage(Enum_EvenKey.CardUpDesk, new KeyValuesUpdate(((int)Enum_CardUpDeskType.UpCard).ToString(), 0));
            });

            RigisterButtonObjectEvent("Btn_GetTreasure", p =>
            {
                // Spends one use at click time with no check of its own; the button only appears
                // when the count is above zero. A count of 1 drops to 0, and the next OnEnable
                // hides this button.
                C_PlayerData.Hero.heroSaveData.m_HeroMazeAtt[Enum_HeroMazeAtt.RestGetTreasure]--;
                RestAnim.gameObject.SetActive(true);
                Btn_Rest.gameObject.SetActive(false);
                Btn_UPCard.gameObject.SetActive(false);
                Btn_GetTreasure.gameObject.SetActive(false);
                Btn_UPPower.gameObject.SetActive(false);
                Btn_UPAttack.gameObject.SetActive(false);
                Btn_RemoveCard.gameObject.SetActive(false);
                C_MsgEvent.SendMessage(Enum_EvenKey.MazeEvenCall, new KeyValuesUpdate("12", 0));
                C_UI.CloseUIForms("UITouchNotile");
            });

            RigisterButtonObjectEvent("Btn_UPPower", p =>
            {
                // Trades one RestUPPower use for +1 Power, then announces the change with
                // AttUpData on the UI channel.
                C_PlayerData.Hero.heroSaveData.m_HeroMazeAtt[Enum_HeroMazeAtt.RestUPPower]--;
                C_PlayerData.Hero.heroSaveData.m_HeroBatleAtt[Enum_HeroBattleAtt.Power]++;
                C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("AttUpData", 0));
                RestAnim.gameObject.SetActive(true);
                Btn_Rest.gameObject.SetActive(false);
                Btn_UPCard.gameObject.SetActive(false);
                Btn_GetTreasure.gameObject.SetActive(false);
                Btn_UPPower.gameObject.SetActive(false);
                Btn_UPAttack.gameObject.SetActive(false);
                Btn_RemoveCard.gameObject.SetActive(false);
                C_UI.CloseUIForms("UITouchNotile");
            });

            RigisterButtonObjectEvent("Btn_UPAttack", p =>
            {
                // Same pattern as power, applied to RestUPAttack and Attack.
                C_PlayerData.Hero.heroSaveData.m_HeroMazeAtt[Enum_HeroMazeAtt.RestUPAttack]--;
                C_PlayerData.Hero.heroSaveData.m_HeroBatleAtt[Enum_HeroBattleAtt.Attack]++;
                C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("AttUpData", 0));
                RestAnim.gameObject.SetActive(true);
                Btn_Rest.gameObject.SetActive(false);
                Btn_UPCard.gameObject.SetActive(false);
                Btn_GetTreasure.gameObject.SetActive(false);
                Btn_UPPower.gameObject.SetActive(false);
                Btn_UPAttack.gameObject.SetActive(false);
                Btn_RemoveCard.gameObject.SetActive(false);
                C_UI.CloseUIForms("UITouchNotile");
            });

            // Unlike the other counters, RestRemoveCard is not spent on click. It drops only when
            // a CardRemove message arrives, so if none comes the count stays.
            RigisterButtonObjectEvent("Btn_RemoveCard", p =>
            {
                C_UI.ShowUIForms("UIMaze_CardUpDesk");
                C_MsgEvent.SendMessage(Enum_EvenKey.CardUpDesk, new KeyValuesUpdate(((int)Enum_CardUpDeskType.DeleteCard).ToString(), 0));
            });



            // Writes maze, deck, hero, treasure and play data first, then loads the Table scene.
            RigisterButtonObjectEvent("Btn_GoOn", p =>
            {
                C_PlayerData.Maze.SaveMazeData();
                C_PlayerData.Desk.SaveCardsDeskData();
                C_PlayerData.Hero.SaveHeroSaveData(true);
                C_PlayerData.Trea.SaveTreaDeskData();
                C_PlayerData.Play.SavePlayData();
                C_Scene.LoadScene((int)Enum_Scene.Table);
            });

            // Receives every UI-channel message and reacts only to the two keys below; any other
            // key does nothing here.
            C_MsgEvent.AddMsgListener(Enum_EvenKey.UI, p =>
            {
                if (p.Key == "CardUpFinish")
                {
                    // After the deck form finishes, all choices go away and only Btn_Exit remains.
                    Btn_Rest.gameObject.SetActive(false);
                    Btn_UPCard.gameObject.SetActive(false);
                    Btn_GetTreasure.gameObject.SetActive(false);
                    Btn_UPPower.gameObject.SetActive(false);
                    Btn_UPAttack.gameObject.SetActive(false);
                    Btn_RemoveCard.gameObject.SetActive(false);
                    Btn_Exit.gameObject.SetActive(true);
                }

                if (p.Key == "CardRemove")
                {
                    C_PlayerData.Hero.heroSaveData.m_HeroMazeAtt[Enum_HeroMazeAtt.RestRemoveCard]--;
                }
            });
        }

        /// <summary>
        /// Runs on every enable and rebuilds visibility from the saved counters, so choices hidden
        /// by earlier clicks return when the form is shown again.
        /// </summary>
        private void OnEnable()
        {
            Btn_Rest.gameObject.SetActive(true);
            // Below hero level 1, the first IdText entry of the rest button's TouchShowItem is set
            // to 900.
            if (C_PlayerData.Hero.heroSaveData.m_GameHeroLevel < 1)
            {
                Btn_Rest.GetComponent<TouchShowItem>().IdText[0] = 900;
            }
            Btn_UPCard.gameObject.SetActive(true);
            // Each counter gates its button. The label shows the count in parentheses, so a
            // RestGetTreasure of 2 gives "(2)".
            if (C_PlayerData.Hero.heroSaveData.m_HeroMazeAtt[Enum_HeroMazeAtt.RestGetTreasure] > 0)
            {
                Btn_GetTreasure.gameObject.SetActive(true);
                Btn_GetTreasure_num.gameObject.SetActive(true);
                Btn_GetTreasure_num.text = "(" + C_PlayerData.Hero.heroSaveData.m_HeroMazeAtt[Enum_HeroMazeAtt.RestGetTreasure].ToString() + ")";
            }
            else
            {
                Btn_GetTreasure.gameObject.SetActive(false);
            }

            if (C_PlayerData.Hero.heroSaveData.m_HeroMazeAtt[Enum_HeroMazeAtt.RestUPPower] > 0)
            {
                Btn_UPPower.gameObject.SetActive(true);
                Btn_UPPower_num.gameObject.SetActive(true);
                Btn_UPPower_num.text = "(" + C_PlayerData.Hero.heroSaveData.m_HeroMazeAtt[Enum_HeroMazeAtt.RestUPPower].ToString() + ")";
            }
            else
            {
                Btn_UPPower.gameObject.SetActive(false);
            }
            if (C_PlayerData.Hero.heroSaveData.m_HeroMazeAtt[Enum_HeroMazeAtt.RestUPAttack] > 0)
            {
                Btn_UPAttack.gameObject.SetActive(true);
                Btn_UPAttack_num.gameObject.SetActive(true);
                Btn_UPAttack_num.text = "(" + C_PlayerData.Hero.heroSaveData.m_HeroMazeAtt[Enum_HeroMazeAtt.RestUPAttack].ToString() + ")";
            }
            else
            {
                Btn_UPAttack.gameObject.SetActive(false);
            }
            if (C_PlayerData.Hero.heroSaveData.m_HeroMazeAtt[Enum_HeroMazeAtt.RestRemoveCard] > 0)
            {
                Btn_RemoveCard.gameObject.SetActive(true);
                Btn_RemoveCard_num.gameObject.SetActive(true);
                Btn_RemoveCard_num.text = "(" + C_PlayerData.Hero.heroSaveData.m_HeroMazeAtt[Enum_HeroMazeAtt.RestRemoveCard].ToString() + ")";
            }
            else
            {
                Btn_RemoveCard.gameObject.SetActive(false);
            }
            // Exit starts hidden. Within this class it is revealed only by ClosedAnim,
            // ExitMazeRest and the CardUpFinish listener.
            Btn_Exit.gameObject.SetActive(false);
        }

        /// <summary>
        /// Reaches the same end state as the CardUpFinish listener: no choices, only the exit.
        /// </summary>
        private void ExitMazeRest()
        {
            Btn_Rest.gameObject.SetActive(false);
            Btn_UPCard.gameObject.SetActive(false);
            Btn_GetTreasure.gameObject.SetActive(false);
            Btn_UPPower.gameObject.SetActive(false);
            Btn_UPAttack.gameObject.SetActive(false);
            Btn_RemoveCard.gameObject.SetActive(false);
            Btn_Exit.gameObject.SetActive(true);
        }

        /// <summary>
        /// Hides RestAnim and offers Btn_Exit, which the rest, treasure, power and attack handlers
        /// left hidden.
        /// </summary>
        public void ClosedAnim()
        {
            RestAnim.gameObject.SetActive(false);
            Btn_Exit.gameObject.SetActive(true);
        }
    }
}
