/*
 * One choice on the discovery screen: it flips in on start and grows on hover. A click closes
 * UIBattle_Discovery and adds a copy of the shown card to a player's hand.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace WELRINOR
{
	public class TouchCardDiscovery : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {

		public void OnPointerEnter(PointerEventData eventData)
		{
            gameObject.transform.localScale = new Vector3(1.8f, 1.8f, 1.8f);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            // 1.4 is the resting scale set in Start, so leaving returns to it.
            gameObject.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
        }

        void Start () {
            gameObject.GetComponent<Button>().onClick.AddListener(CloseCardDiscovery);
            gameObject.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
            // Rotates from 90 degrees around y back to its current rotation over 1 s.
            iTween.RotateFrom(gameObject, new Vector3(0, 90, 0), 1);
		}

        public void CloseCardDiscovery()
        {
            Game.C_UI.CloseUIForms("UIBattle_Discovery");
            BattleCardIniData battleCardIniData = new BattleCardIniData();
            battleCardIniData.UId =GetComponent<CardItem>().Uid;
            battleCardIniData.CfgId = GetComponent<CardItem>().CardCfgId;
            battleCardIniData.AddCost = GetComponent<CardItem>().AddCost;
            battleCardIniData.AddAttack = GetComponent<CardItem>().AddAttack;
            battleCardIniData.AddHp = GetComponent<CardItem>().AddHp;
            battleCardIniData.Carp = GetComponent<CardItem>().Carp;
            battleCardIniData.Type = Game.C_CfgData.DataCfg_Card[battleCardIniData.CfgId].Type;
            // A negative Carp sends the card to player 0's hand; zero or more is used directly as
            // the player index.
            int playerid =Mathf.Max(battleCardIniData.Carp, 0);
            Game.C_TempData.Battle.List_Player[playerid].M_List_Cards_Hand.Add(battleCardIniData);
            Debug.Log("玩家" + playerid + " 发现获得卡=" + battleCardIniData.CfgId);
            // Unpauses the battle, then announces the new hand card with GetCard.
            Game.C_TempData.Battle.Pause = false;
            Game.C_MsgEvent.SendMessage(Enum_EvenKey.UICard, new KeyValuesUpdate("GetCard", battleCardIniData));

        }




	}
}
