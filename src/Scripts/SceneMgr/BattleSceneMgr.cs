/*
 * On entering the battle scene, SceneEnter opens the UIBattle form, then UIBattle_UI. SceneLoadRes
 * does nothing.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace WELRINOR
{
    public class BattleSceneMgr
    {
        public BattleSceneMgr()
        {

        }

        public void SceneLoadRes()
        {
            
        }

        public void SceneEnter()
        {
            Game.C_UI.ShowUIForms("UIBattle");
            Game.C_UI.ShowUIForms("UIBattle_UI");
        }
    }  
}
