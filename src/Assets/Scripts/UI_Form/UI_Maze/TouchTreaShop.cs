/*
 * Makes a shop treasure buyable by clicking it, and enlarges it to 1.2 while hovered.
 */
using System;
using DG.Tweening;
using static WELRINOR.Game;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace WELRINOR
{
    public class TouchTreaShop : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        public void OnPointerEnter(PointerEventData eventData)
        {
            gameObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            gameObject.transform.localScale = Vector3.one;
        }
        public Transform smallcard;
        private void Start()
        {
            gameObject.GetComponent<Button>().onClick.AddListener(ShowUIMaze_TreaShop);
        }

        public void ShowUIMaze_TreaShop()
        {
            // The price comes from parsing the CardItem's Price text, so that text must hold a
            // plain integer or Int32.Parse throws. Gold equal to the price is enough.
            if (C_PlayerData.Hero.heroSaveData.m_HeroGold >= Int32.Parse(GetComponent<CardItem>().Price.text))
            {
                // A purchase sends maze event "80" with the config id. Only the smallcard child
                // and this Image are hidden; the object stays active. With too little gold, a
                // ShowText UI message with 1000 is sent instead.
                C_MsgEvent.SendMessage(Enum_EvenKey.MazeEvenCall, new KeyValuesUpdate("80", GetComponent<CardItem>().CardCfgId));
                smallcard.gameObject.SetActive(false);
            
                gameObject.GetComponent<Image>().enabled = false;
            }
            else
            {
                C_MsgEvent.SendMessage(Enum_EvenKey.UI,new KeyValuesUpdate("ShowText",1000));
            }
        }
    }
}
