/*
 * Makes a card grow on hover and report clicks. At start it sets a resting scale of 1.5 and
 * rotates in from 90 degrees on Y over one second. Hovering enlarges it to 2. A click posts
 * "CardAddBase" on the UI channel with the card's uid and config id, which are taken from the
 * sibling CardItem.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
namespace WELRINOR
{
    public class TouchCardAddBase : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        public void OnPointerEnter(PointerEventData eventData)
        {
            this.gameObject.transform.localScale = new Vector3(2f, 2f, 2f);
        }
        public void OnPointerExit(PointerEventData eventData)
        {
            // Restores the 1.5 resting scale that Start sets, not 1.
            this.gameObject.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        }
        // Start is called before the first frame update
        void Start()
        {
            this.gameObject.GetComponent<Button>().onClick.AddListener(ShowUIMaze_CardAddBase);
            this.gameObject.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            iTween.RotateFrom(this.gameObject, new Vector3(0f, 90f, 0f), 1f);
        }

        public void ShowUIMaze_CardAddBase()
        {
            CardData cardData = new CardData();
            // Both ids are read from CardItem at click time, so the message reflects the card's
            // current values.
            cardData.CardId = this.GetComponent<CardItem>().Uid;
            cardData.CardCfgId = this.GetComponent<CardItem>().CardCfgId;
            Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("CardAddBase", cardData));
        }
    }
}
