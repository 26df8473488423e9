/*
 * Static slots for the one shared instance of each manager; they stay null until GameStart.Awake
 * fills them, so code reading them before the start scene runs gets null.
 */
namespace WELRINOR
{
    /// <summary>
    /// 游戏全局管理 (由启动场景 GameStart 创建)
    /// </summary>
    public static class Game
    {
        /// <summary>
        /// 0 开发版 1 试玩版
        /// </summary>
        public static int GameMod = 1;
        public static PlayerData C_PlayerData;
        public static StaticData C_CfgData;
        public static TempData C_TempData;
        public static MsgEvent C_MsgEvent;
        public static UIManager C_UI;
        public static SceneControl C_Scene;
        public static RandSeed C_RandSeed;
        public static SetData C_SetData;
        public static Localization C_Localization;
        public static AudioManager C_Audio;
        public static ResourceManager C_Resource;
    }
}
