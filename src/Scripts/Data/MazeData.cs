/*
 * Keeps the maze map in memory and mirrors it to the "SaveMaze" persistent entry. Construction
 * loads the entry when it exists, saving writes it and clears the new flag, and deleting resets
 * both.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace WELRINOR
{
	public class MazeData
	{
		/// <summary>
		/// 地图数据
		/// </summary>
		public MazeMapData mazeMapData = new MazeMapData ();
		private bool isNewMaze = false;

		public MazeData ()
		{
			isNewMaze = Tools.ExistPersistentData ("SaveMaze") ? false : true;
			if (!isNewMaze) {
				mazeMapData = JsonConvert.DeserializeObject<MazeMapData> (Tools.LoadPersistentData ("SaveMaze"));
			}
		}

		public bool IsNewMaze {
			get {
				return isNewMaze;
			}
		}

		public void DeleteMazeData ()
		{
			mazeMapData = new MazeMapData ();
			isNewMaze = true;
			Tools.DestroyPersistentData ("SaveMaze");
		}

		/// <summary>
		/// A null argument writes the current map; otherwise the given map is written and becomes
		/// the current one.
		/// </summary>
		public void SaveMazeData (MazeMapData Maze = null)
		{
			if (Maze == null) {
				Tools.SavePersistentData ("SaveMaze", mazeMapData);
			} else {
				Tools.SavePersistentData ("SaveMaze", Maze);
				mazeMapData = Maze;
			}

			isNewMaze = false;
		}
	}
}
