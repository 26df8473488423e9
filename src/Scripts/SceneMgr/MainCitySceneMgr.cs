/*
 * On entering the main city, SceneEnter opens UIMainCity, UIMainCity_UI and UIMaze_UI in that
 * order. SceneLoadRes does nothing.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace WELRINOR
{
	public class MainCitySceneMgr
	{
		public MainCitySceneMgr ()
		{

		}

		public void SceneLoadRes ()
		{
			
		}

		public void SceneEnter ()
		{
			Game.C_UI.ShowUIForms ("UIMainCity");
			Game.C_UI.ShowUIForms ("UIMainCity_UI");
			Game.C_UI.ShowUIForms ("UIMaze_UI");
		}
	}  
}
