/*
 * Sets up a maze NPC panel: pressing "Btn_Into" opens the maze shop and, on the first press only,
 * sends a maze event with key "98" and the current area id, while "Btn_GoOn" sends key "0" and a
 * "ShopExit" UI message hides the into button.
 */
using UnityEngine;

namespace WELRINOR
{
    public class UIMaze_NPC : BaseUIForm
    {
        private int count;
        public Transform Into;

        void Awake()
        {
            CurrentUIType.UIForms_Type = UIFormType.Normal;
            CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
            CurrentUIType.UIForm_LucencyType = UIFormLucenyType.Lucecy;
            Game.C_Localization.AllBulitText(gameObject, null);
            // The name set here matches the one passed to the button registration below.
            Into.name = "Btn_Into";

            RigisterButtonObjectEvent("Btn_Into", p =>
            {
                count++;
                Game.C_UI.ShowUIForms("UIMaze_Shop");
                // Since count is incremented first, only the first press gives 1 here.
                if (count <= 1)
                {
                    Game.C_MsgEvent.SendMessage(Enum_EvenKey.MazeEvenCall, new KeyValuesUpdate("98", Game.C_PlayerData.Maze.mazeMapData.NowIntoArea.AreaId));

                }
            });
            RigisterButtonObjectEvent("Btn_GoOn", p =>
            {
                Game.C_MsgEvent.SendMessage(Enum_EvenKey.MazeEvenCall, new KeyValuesUpdate("0", 0));
            });
            Game.C_MsgEvent.AddMsgListener(Enum_EvenKey.UI, p =>
            {
                if (p.Key == "ShopExit")
                {
                    Into.gameObject.SetActive(false);
                }
            });

        }
    }
}
