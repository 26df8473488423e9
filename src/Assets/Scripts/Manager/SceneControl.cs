/*
 * Routes scene changes: LoadScene loads a Unity scene by build index, and Unity's sceneLoaded
 * callback then calls SceneEnter, which records the id and runs the matching manager's
 * SceneLoadRes then SceneEnter. When a scene unloads, all message listeners and UI forms are
 * cleared, so they do not carry into the next scene.
 */
using UnityEngine.SceneManagement;

namespace WELRINOR
{
    /// <summary>
    /// 场景管理: 1 登录 2 主城 3 迷宫 4 战斗
    /// </summary>
    public class SceneControl
    {
        public int SceneId;
        private LogonSceneMgr logonSceneMgr = new LogonSceneMgr();
        private MainCitySceneMgr mainCitySceneMgr = new MainCitySceneMgr();
        private MazeSceneMgr mazeSceneMgr = new MazeSceneMgr();
        private BattleSceneMgr battleSceneMgr = new BattleSceneMgr();

        public SceneControl()
        {
            // These subscriptions are never removed; a second SceneControl would make each handler
            // run twice per scene change.
            SceneManager.sceneUnloaded += scene =>
            {
                Game.C_MsgEvent.ClearALLMsgListener();
                Game.C_UI.ClearUIForms();
            };
            // Uses the loaded scene's build index, so scene ids here must equal build indexes in
            // the build settings.
            SceneManager.sceneLoaded += (scene, mode) => SceneEnter(scene.buildIndex);
        }

        public void LoadScene(int sceneId)
        {
            // Replaces Game.C_TempData.Battle with a new battle holding two new BattlePlayer
            // entries before the load starts, so the battle scene's managers see it on entry.
            if (sceneId == (int)Enum_Scene.Battle)
            {
                Battle battle = new Battle();
                battle.List_Player.Add(new BattlePlayer());
                battle.List_Player.Add(new BattlePlayer());
                Game.C_TempData.Battle = battle;
            }
            SceneManager.LoadScene(sceneId);
        }

        private void SceneEnter(int sceneId)
        {
            SceneId = sceneId;
            // Ids outside 1 to 4, such as the start scene 0, only update SceneId.
            switch (sceneId)
            {
                case 1:
                    logonSceneMgr.SceneLoadRes();
                    logonSceneMgr.SceneEnter();
                    break;
                case 2:
                    mainCitySceneMgr.SceneLoadRes();
                    mainCitySceneMgr.SceneEnter();
                    break;
                case 3:
                    mazeSceneMgr.SceneLoadRes();
                    mazeSceneMgr.SceneEnter();
                    break;
                case 4:
                    battleSceneMgr.SceneLoadRes();
                    battleSceneMgr.SceneEnter();
                    break;
            }
        }
    }
}
