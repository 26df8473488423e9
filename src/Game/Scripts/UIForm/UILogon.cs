/*
 * Title screen form that hides other forms when shown; its buttons open other forms, resume the
 * saved run or quit. Awake registers every button, and Start shows the resume button only when no
 * new city is pending and picks the logo sprite for the current language.
 */
using UnityEngine;
using UnityEngine.UI;

namespace WELRINOR
{
    public class UILogon : BaseUIForm
    {

        public Transform retGame;
        public Transform newGame;
        public Transform exit;
        public Sprite[] LogoSprite;
        public Image LogoShow;

        void Awake()
        {

            CurrentUIType.UIForms_Type = UIFormType.Normal;
            CurrentUIType.UIForms_ShowMode = UIFormShowMode.HideOther;
            CurrentUIType.UIForm_LucencyType = UIFormLucenyType.Lucecy;
            Game.C_Localization.AllBulitText(this.gameObject, null);
            // Registration below is keyed by object name, so the rename has to come first.
            retGame.name = "btn_Return";
            RigisterButtonObjectEvent("btn_Return", p =>
            {
                // Hero, deck and treasure data are initialised before any scene load; the hero
                // call gets 0 for both arguments here, while hero selection passes a hero id and a
                // seed.
                Game.C_PlayerData.Hero.IniPlayerHeroData(0,0);
                Game.C_PlayerData.Desk.IniCardsDeskData();
                Game.C_PlayerData.Trea.IniTreaDeskData();
                // A nonzero NowIntoTeam resumes in the battle scene. Otherwise a new maze loads
                // scene 2, and any other case returns to the table scene.
                if (Game.C_PlayerData.Maze.mazeMapData.NowIntoTeam != 0)
                {
                    Game.C_Scene.LoadScene((int)Enum_Scene.Battle);
                }
                else if (Game.C_PlayerData.Maze.IsNewMaze)
                {
                    Game.C_Scene.LoadScene(2);
                }
                else
                {
                    Game.C_Scene.LoadScene((int)Enum_Scene.Table);
                }
            });
            RigisterButtonObjectEvent("btn_Cards", p =>
            {
                Game.C_UI.ShowUIForms("UIAllCardDesk");
            });
            RigisterButtonObjectEvent("btn_Treasure", p =>
            {
                Game.C_UI.ShowUIForms("UIAllTreaDesk");
            });
            RigisterButtonObjectEvent("btn_Setting", p =>
            {
                Game.C_UI.ShowUIForms("UISetting");
            });
            RigisterButtonObjectEvent("btn_Record", p =>
            {
                  Game.C_UI.ShowUIForms("UIRecordDesk");
            });
            RigisterButtonObjectEvent("btn_NewGame", p =>
            {
                Game.C_UI.ShowUIForms("UISeletHero");
            });
            RigisterButtonObjectEvent("btn_Exit", p =>
            {
                // With GameMod 0, quitting first resets the settings and deletes the log, maze,
                // city, hero, deck and treasure saves.
                if (Game.GameMod == 0)
                {
                    Game.C_SetData.NewSetData();
                    Game.C_PlayerData.Logs.DeleteLogsData();
                    Game.C_PlayerData.Maze.DeleteMazeData();
                    Game.C_PlayerData.City.DeleteCityData();
                    Game.C_PlayerData.Hero.DeleteHeroData();
                    Game.C_PlayerData.Desk.DeleteDeskData();
                    Game.C_PlayerData.Trea.DeleteTreaData();
                }
                Application.Quit();
            });
        }

        void Start()
        {
            if (Game.C_PlayerData.City.IsNewCity)
            {
                retGame.gameObject.SetActive(false);
            }
            else
            {
                retGame.gameObject.SetActive(true);
            }

            // The Language value is used as an array index, so LogoSprite needs an entry for every
            // value it can take.
            LogoShow.sprite = LogoSprite[(int)Game.C_SetData.Language];
        }

    }
}
