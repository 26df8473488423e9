/*
 * Holds one side's in-battle state: mana, class, battle attributes, hand and deck card lists, and
 * ids of dead units, with lookup and removal of hand cards by UId.
 */
using UnityEngine;
using System.Collections.Generic;

namespace WELRINOR
{
	public class BattlePlayer
	{
		public int M_BaseCard = 0;
		public EntityUnderFireData M_HeroUnderFireData;
		public int M_Mana = 1;
		public int M_ManaMax = 1;
		public int M_Class = 1;
		public Dictionary<Enum_HeroBattleAtt, int> M_Dic_AttBatle = new Dictionary<Enum_HeroBattleAtt, int> ();
		public List<BattleCardIniData> M_List_Cards_Hand = new List<BattleCardIniData> ();
		public List<BattleCardIniData> M_List_Cards_Desk = new List<BattleCardIniData> ();
		public List<int> M_List_Unit_Dead = new List<int> ();

		public BattlePlayer ()
		{
		}

		/// <summary>
		/// Scans the hand in order and returns the first card whose UId matches, or null when none
		/// does.
		/// </summary>
		public BattleCardIniData Cards_Hand_Uid (int _uid)
		{
			for (int i = 0; i < M_List_Cards_Hand.Count; i++) {
				if (_uid == M_List_Cards_Hand [i].UId) {
					return M_List_Cards_Hand [i];
				}
			}
			return null;
		}

		/// <summary>
		/// Removes only the first hand card with a matching UId; the hand is left unchanged when no
		/// card matches.
		/// </summary>
		public void Cards_Hand_Uid_Remove (int _uid)
		{
			for (int i = 0; i < M_List_Cards_Hand.Count; i++) {
				if (_uid == M_List_Cards_Hand [i].UId) {
					M_List_Cards_Hand.RemoveAt (i);
					break;
				}
			}
		}
	}
}
