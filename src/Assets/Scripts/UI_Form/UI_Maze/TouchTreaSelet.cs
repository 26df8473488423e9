/*
 * Makes a treasure choice card clickable. It rests at 1.5 scale and grows to 2 while hovered. A
 * click closes UISeletCards and sends maze event "12" with the card's config id.
 */
using DG.Tweening;
using static WELRINOR.Game;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace WELRINOR
{
    public class TouchTreaSelet : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        public void OnPointerEnter(PointerEventData eventData)
        {
            gameObject.transform.localScale = new Vector3(2f, 2f, 2f);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            gameObject.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        }

        private void Start()
        {
            gameObject.GetComponent<Button>().onClick.AddListener(ShowUIMaze_TreaSelet);
            gameObject.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            // Rotates the card in from 90 degrees around Y over one second, so it appears to flip
            // into view.
            iTween.RotateFrom(gameObject, new Vector3(0, 90, 0), 1);
        }

        public void ShowUIMaze_TreaSelet()
        {
            C_UI.CloseUIForms("UISeletCards");
            int cardId = GetComponent<CardItem>().CardCfgId;
            C_MsgEvent.SendMessage(Enum_EvenKey.MazeEvenCall, new KeyValuesUpdate("12", cardId));
        }
    }
}
