/*
 * Handles a maze treasure area. Claiming opens UIAward, sends MazeEvenCall key "99" with an area
 * id and reveals Btn_GoOn. Going on checks the current tile. On the map's last layer, it completes
 * the city and loads scene 2. Otherwise it saves progress and returns to the Table scene.
 */
using static WELRINOR.Game;
using UnityEngine;
using UnityEngine.EventSystems;

namespace WELRINOR
{
    public class UIMaze_Treasure : BaseUIForm
    {
        public Transform Btn_GoOn;
        public Transform Btn_Trea;

        private void Awake()
        {
            CurrentUIType.UIForms_Type = UIFormType.Normal;
            CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
            CurrentUIType.UIForm_LucencyType = UIFormLucenyType.Lucecy;
            C_Localization.AllBulitText(gameObject);
            // Given the name that the registration below uses.
            Btn_Trea.name = "Btn_GetTreasure";
            RigisterButtonObjectEvent("Btn_GetTreasure", p =>
            {
                C_UI.ShowUIForms("UIAward");
                // The id comes from the current area when that area is a Treasure area, and from
                // GetAwardArea otherwise.
                if(C_PlayerData.Maze.mazeMapData.NowIntoArea.AreaType == MazeAreaType.Treasure)
                {
                    C_MsgEvent.SendMessage(Enum_EvenKey.MazeEvenCall, new KeyValuesUpdate("99", C_PlayerData.Maze.mazeMapData.NowIntoArea.AreaId));
                }
                else//如果通过操纵奖励页面来该表了当前所处区域不是宝箱区
                {
                    C_MsgEvent.SendMessage(Enum_EvenKey.MazeEvenCall, new KeyValuesUpdate("99", C_PlayerData.Maze.mazeMapData.GetAwardArea.AreaId));
                }
                
                Btn_GoOn.gameObject.SetActive(true);
            });

            RigisterButtonObjectEvent("Btn_GoOn", p => {
                MazeTile TargetTile = C_PlayerData.Maze.mazeMapData.NowIntoArea.Tile;
                // With MapMaxLayer 5, a tile at Y 4 takes this branch. Here maze data is deleted
                // rather than saved, and city data is saved as well.
                if (C_PlayerData.Maze.mazeMapData.MapMaxLayer == TargetTile.Y + 1)//如果是最终区域
                {
                    C_PlayerData.City.mazeCityData.FinishCityIsLand(C_PlayerData.Maze.mazeMapData.MapId);//处理城市数据
                    C_Scene.LoadScene(2);
                    C_PlayerData.Maze.DeleteMazeData();//处理迷宫数据
                    C_PlayerData.Desk.SaveCardsDeskData();//传统处理
                    C_PlayerData.Hero.SaveHeroSaveData(true);
                    C_PlayerData.Trea.SaveTreaDeskData();
                    C_PlayerData.City.SaveCityData();
                    C_PlayerData.Play.SavePlayData();
                }
                else
                {
                    // Cleared before SaveMazeData, so the null is in place when maze data is
                    // saved.
                    C_PlayerData.Maze.mazeMapData.GetAwardArea = null;
                    C_PlayerData.Maze.SaveMazeData();
                    C_PlayerData.Desk.SaveCardsDeskData();
                    C_PlayerData.Hero.SaveHeroSaveData(true);
                    C_PlayerData.Trea.SaveTreaDeskData();
                    C_PlayerData.Play.SavePlayData();
                    C_Scene.LoadScene((int)Enum_Scene.Table);
                }
            });
            C_MsgEvent.AddMsgListener(Enum_EvenKey.UI, p =>
            {
                // Hides the claim button, leaving Btn_GoOn as the way forward.
                if (p.Key == "ColsedTrea")
                {
                    Btn_Trea.gameObject.SetActive(false);
                }
            });
        }



    }
}
