/*
 * Shared constants: scene tags, UI form names, resource and save paths, animation names, and
 * numeric battle and card settings.
 */
using UnityEngine;

namespace WELRINOR
{
	public class ConstPro   //常量管理
	{
		
		//场景标题
		public const string SYS_TAG_CANVAS = "TagCanvas";				
		public const string SYS_TAG_CameraUI = "TagUICamera";
		public const string SYS_TAG_CameraBattle = "MainCamera";
		public const string SYS_TAG_HpPanel = "TagUIPanelHp";


		//UI路径
		// UI配置
		public const string UILogon = "UILogon";
		/// <summary>
		/// UI form names are passed to Game.C_UI.ShowUIForms; CityManager opens UIMaze_CardUpDesk
		/// this way.
		/// </summary>
		public const string UISeletHero = "UISeletHero";
		public const string UIRecordDesk = "UIRecordDesk";
		public const string UIAllCardDesk = "UIAllCardDesk";
		public const string UIAllTreaDesk = "UIAllTreaDesk";
		public const string UILogsDataShow = "UILogsDataShow";
		public const string UISetting = "UISetting";
		public const string UICardDesk = "UICardDesk";
		public const string UIGameEnd = "UIGameEnd";
		public const string UITouchNotile = "UITouchNotile";
		public const string UIInputPop = "UIInputPop";

		public const string UIMainCity = "UIMainCity";
		public const string UIMainCity_UI = "UIMainCity_UI";

		public const string UIMaze_Map = "UIMaze_Map";
		public const string UIMaze_UI = "UIMaze_UI";
		public const string UIMaze_MazeEven = "UIMaze_MazeEven";
		public const string UIMaze_Rest = "UIMaze_Rest";
		public const string UIMaze_Treasure = "UIMaze_Treasure";
		public const string UIMaze_NPC = "UIMaze_NPC";
		public const string UIMaze_Shop = "UIMaze_Shop";
		public const string UIMaze_CardUpDesk = "UIMaze_CardUpDesk";
		public const string UIMaze_CardUp = "UIMaze_CardUp";

		public const string UIAward = "UIAward";
		public const string UISeletCards = "UISeletCards";

		public const string UIBattle = "UIBattle";
		public const string UIBattle_UI = "UIBattle_UI";
		public const string UIBattle_Discovery = "UIBattle_Discovery";


		//公用路径
		public const string PATH_R_CANVAS = "UIPrefab/Canvas";
		/// <summary>
		/// Paths relative to a Resources folder. Tools.GetData appends a table name to
		/// PATH_R_CfgData and loads it as a TextAsset.
		/// </summary>
		public const string PATH_R_UIPrefab = "UIPrefab/";
		public const string PATH_R_FORM = "01_Config/UIForm/UIFormsConfigInfo";
		public const string PATH_R_CfgData = "01_Config/CfgTable/";
		public const string PATH_R_Font = "Font/SIMHEI";

		/// <summary>
		/// Project paths under Assets, as opposed to the Resources-relative paths above.
		/// </summary>
		public const string PATH_F_CfgTable = "Assets/Resources/01_Config/CfgTable";
		public const string PATH_F_CfgTableScripts = "Assets/Scirpt/02_Project/01_CfgData/";

		//动画名称
		public const string Anim_Move = "Move";
		public const string Anim_Attack = "Attack";
		public const string Anim_Idle = "Idle";
		public const string Anim_Enter = "Enter";

		//存档名称
		public const string Save_R_Maze = "SaveMaze";
		/// <summary>
		/// Save names are turned into files by Tools as persistentDataPath + "//" + name + ".json";
		/// for example, SaveCity becomes SaveCity.json there.
		/// </summary>
		public const string Save_R_City = "SaveCity";
		public const string Save_R_Desk = "SaveDesk";
		public const string Save_R_Hero = "SaveHero";
		public const string Save_R_Trea = "SaveTrea";
		public const string Save_R_Logs = "SaveLogs";
		public const string Save_R_Play = "SavePlay";



		public const int Battle_IniLayer = 10;
		public const int Battle_IniLong = 27;

		public const int Battle_Hero_AttMax = 20;

		/// <summary>
		/// CityManager.UpCard adds this to a card config id to get the upgraded card, for example
		/// 10105 to 30105.
		/// </summary>
		public const int Card_Up_Change = 20000;

		public const int Unit_Up_Change = 1000;

		public const int Hero_Up_Level = 7;  //升级法师等级加速 

		/// <summary>
		/// Pairs of lower and upper bounds for battle layer and length values.
		/// </summary>
		public const int Battle_MinLayer = 2;
		public const int Battle_MaxLayer = 7;
		public const int Battle_MinLong = 5;
		public const int Battle_MaxLong = 21;
		public const int Battle_Mud = 2;

	}

}
