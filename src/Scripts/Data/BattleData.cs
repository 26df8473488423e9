/*
 * Battle state: pause and end flags, a card id counter, an AI-play toggle and the player list.
 */
using UnityEngine;
using System.Collections.Generic;

namespace WELRINOR
{
	public class Battle
	{
		public bool Pause = false;
		public bool GameEnd = false;
		public int CardUID = 0;
		public bool AiPlayCard = true;
		public List<BattlePlayer> List_Player = new List<BattlePlayer> ();

		public Battle ()
		{
		}
	}
}
