/*
 * On entering the logon scene, SceneEnter opens the UILogon form. SceneLoadRes does nothing.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace WELRINOR
{
    public class LogonSceneMgr
    {
        public LogonSceneMgr()
        {

        }

        public void SceneLoadRes()
        {
            
        }

        public void SceneEnter()
        {
            Game.C_UI.ShowUIForms("UILogon");
        }
    }  
}
