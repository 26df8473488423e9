/*
 * Hover panel for one battle player. Entering shows Pland filled with that player's deck count and
 * four battle attributes as they are at that moment. Leaving hides it, and both handlers do
 * nothing while the battle is paused.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace WELRINOR
{
	public class HeroDeskTouch : MonoBehaviour, IPointerExitHandler, IPointerEnterHandler {
		/// <summary>
		/// Index into List_Player for the player whose data the panel shows.
		/// </summary>
		public int playerId;
		public Transform Pland;
		public Text deskCount;
		public Text Att_1;
		public Text Att_2;
		public Text Att_3;
		public Text Att_4;

		public void OnPointerEnter(PointerEventData eventData)
		{
			if (Game.C_TempData.Battle.Pause)
			{
				return;
			}
			Pland.gameObject.SetActive (true);
			deskCount.text = Game.C_TempData.Battle.List_Player [playerId].M_List_Cards_Desk.Count.ToString();
			Att_1.text = Game.C_TempData.Battle.List_Player [playerId].M_Dic_AttBatle[Enum_HeroBattleAtt.Attack].ToString();
			Att_2.text = Game.C_TempData.Battle.List_Player [playerId].M_Dic_AttBatle[Enum_HeroBattleAtt.Defend].ToString();
			Att_3.text = Game.C_TempData.Battle.List_Player [playerId].M_Dic_AttBatle[Enum_HeroBattleAtt.Power].ToString();
			Att_4.text = Game.C_TempData.Battle.List_Player [playerId].M_Dic_AttBatle[Enum_HeroBattleAtt.Defence_Magic].ToString();
		}

		public void OnPointerExit(PointerEventData eventData)
		{
			if (Game.C_TempData.Battle.Pause)
			{
				return;
			}
			Pland.gameObject.SetActive (false);
		}

	}
}
