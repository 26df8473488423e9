/*
 * Opens a larger view of a card on click and scales it to 1.2 while hovered. The click first shows
 * the "UIMaze_CardUp" form. It then posts "CardNormalShow" on the CardUpShow channel with the
 * card's uid, config id and bless, all read from the sibling CardItem.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
namespace WELRINOR
{
    public class TouchCardShow : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        public Transform smallcard;
        public void OnPointerEnter(PointerEventData eventData)
        {
            this.gameObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        }
        public void OnPointerExit(PointerEventData eventData)
        {
            this.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        // Start is called before the first frame update
        void Start()
        {
            this.gameObject.GetComponent<Button>().onClick.AddListener(ShowUIMaze_CardNormal);

        }
        public void ShowUIMaze_CardNormal()
        {
            // The form is shown before the message is sent, so the message goes out after
            // UIMaze_CardUp has been opened.
            Game.C_UI.ShowUIForms("UIMaze_CardUp");
            CardData cardData = new CardData();
            cardData.CardId = this.GetComponent<CardItem>().Uid;
            cardData.CardCfgId = this.GetComponent<CardItem>().CardCfgId;
            cardData.Bless = this.GetComponent<CardItem>().bless;
            Game.C_MsgEvent.SendMessage(Enum_EvenKey.CardUpShow, new KeyValuesUpdate("CardNormalShow", cardData));
        }
    }
}
