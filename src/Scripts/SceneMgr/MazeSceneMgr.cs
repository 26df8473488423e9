/*
 * On entering the maze, SceneEnter opens UIMaze_Map, then UIMaze_UI. SceneLoadRes does nothing.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace WELRINOR
{
	public class MazeSceneMgr
	{
		public MazeSceneMgr ()
		{

		}

		public void SceneLoadRes ()
		{
			
		}

		public void SceneEnter ()
		{
			Game.C_UI.ShowUIForms ("UIMaze_Map");
			Game.C_UI.ShowUIForms ("UIMaze_UI");
		}
	}  
}
