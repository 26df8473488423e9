/*
 * Hover effect for a hand card in battle. Entering enlarges the card, raises its small preview,
 * asks the hand to re-sort around this card's Uid and shows its tip. Leaving restores the saved
 * position and rotation and requests a normal sort. Both handlers do nothing while the battle is
 * paused, which DragableCard sets during a drag.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

namespace WELRINOR
{
	public class CardTouch : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {
		Vector2 oldpos;
		Vector3 oldAngles;
		public Transform smallCard;
		public Transform Costef;

		public void OnPointerEnter(PointerEventData eventData)
		{
			if (Game.C_TempData.Battle.Pause)
			{
				return;
			}
			// Saved here so OnPointerExit can put the card back exactly.
			oldpos = gameObject.GetComponent<RectTransform>().anchoredPosition;
			oldAngles = gameObject.GetComponent<RectTransform>().localEulerAngles;
			int id = gameObject.GetComponent<DragableCard>().Uid;
			Game.C_MsgEvent.SendMessage(Enum_EvenKey.UICard, new KeyValuesUpdate("CardSeletSort", id));
			// Drawn last so the enlarged card sits on top of its neighbours.
			transform.SetAsLastSibling ();
			gameObject.transform.localScale = new Vector3 (1.2f, 1.2f, 1.2f);
			smallCard.GetComponent<RectTransform>().localScale = new Vector3(1.5f,1.5f,1.5f);
			smallCard.GetComponent<RectTransform>().anchoredPosition=new Vector2(0,250);
            GetComponent<CardItem>().ShowTip();
		}

		public void OnPointerExit(PointerEventData eventData)
		{
            if (Game.C_TempData.Battle.Pause)
            {
                return;
            }
            gameObject.transform.localScale = new Vector3 (1, 1, 1);
			gameObject.GetComponent<RectTransform>().anchoredPosition = oldpos;
			gameObject.GetComponent<RectTransform>().localEulerAngles = oldAngles;
			Game.C_MsgEvent.SendMessage(Enum_EvenKey.UICard, new KeyValuesUpdate("CardSort", 0));
			smallCard.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
			smallCard.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
            GetComponent<CardItem>().ClosedTip();
        }



		void Start () {

			if(GetComponent<Image>().enabled)
			{			
				GetComponent<Image>().enabled = false;

				// From() tweens the scale from 0.3 up to the current scale over 0.3 s. The Image
				// stays hidden until the tween completes.
				GetComponent<RectTransform>().DOScale(new Vector3(0.3f,0.3f,0.3f),0.3f).From().OnComplete(OnTweenComplete);
			}		
		}

		void OnTweenComplete()
		{
			GetComponent<Image>().enabled = true;
		}
	}
}
