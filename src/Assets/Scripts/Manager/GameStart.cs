/*
 * Bootstraps the game: keeps this object across scene loads, builds each manager into Game's
 * static fields, then loads build index 1.
 */
using UnityEngine;

namespace WELRINOR
{
    /// <summary>
    /// 启动场景: 创建游戏管理, 进入登录场景
    /// </summary>
    public class GameStart : MonoBehaviour
    {
        void Awake()
        {
            DontDestroyOnLoad(gameObject);
            Game.C_SetData = new SetData();
            Game.C_Audio = new AudioManager();
            // Settings keep volume as 0 to 100 and the audio manager as 0 to 1, so the default 80
            // becomes 0.8.
            Game.C_Audio.MusicVolume = Game.C_SetData.MusicVolume / 100f;
            Game.C_Audio.SoundVolume = Game.C_SetData.SoundVolume / 100f;
            Game.C_RandSeed = new RandSeed();
            Game.C_CfgData = new StaticData();
            Game.C_Localization = new Localization();
            Game.C_MsgEvent = new MsgEvent();
            Game.C_Resource = new ResourceManager();
            Game.C_UI = new UIManager();
            Game.C_TempData = new TempData();
            Game.C_PlayerData = new PlayerData();
            // Created after MsgEvent and UIManager because the scene-unload handler its
            // constructor registers calls both.
            Game.C_Scene = new SceneControl();
            Game.C_Scene.LoadScene(1);
        }
    }
}
