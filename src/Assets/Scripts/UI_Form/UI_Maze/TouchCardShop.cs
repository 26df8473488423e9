/*
 * Handles a shop card. It scales to 1.2 on hover and back to 1 on exit, and on click it tries to
 * buy the card. The purchase check compares the hero's gold with the price shown in the card's
 * Price label. If the gold is enough, a "70" message carrying the card's uid, config id and bless
 * goes out on the maze event channel, and the card's visuals are hidden. Otherwise a "ShowText"
 * message with 1000 is posted on the UI channel.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
namespace WELRINOR
{
    public class TouchCardShop : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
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
            this.gameObject.GetComponent<Button>().onClick.AddListener(ShowUIMaze_CardShop);
        }
        public void ShowUIMaze_CardShop()
        {
            CardData cardData = new CardData();
            cardData.CardId = this.GetComponent<CardItem>().Uid;
            cardData.CardCfgId = this.GetComponent<CardItem>().CardCfgId;
            cardData.Bless = this.GetComponent<CardItem>().bless;
            // The price comes from the label's text through int.Parse, which throws if the text is
            // not a plain integer. Equal gold counts as enough, e.g. 50 gold buys a card priced
            // 50.
            if (Game.C_PlayerData.Hero.heroSaveData.m_HeroGold >= int.Parse(this.GetComponent<CardItem>().Price.text))
            {
                Game.C_MsgEvent.SendMessage(Enum_EvenKey.MazeEvenCall, new KeyValuesUpdate("70", cardData));
                // No gold is deducted here; the purchase only hides the small card and this Image,
                // and the GameObject itself stays active.
                smallcard.gameObject.SetActive(false);
                this.gameObject.GetComponent<Image>().enabled = false;
            }
            else
            {
                Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("ShowText", 1000));
                return;
            }
        }
    }
}
