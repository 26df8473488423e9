/*
 * Battle overlay that, in Awake, subscribes to message events and spawns short-lived UI objects
 * for them: floating damage numbers, delayed localized attribute text, achievement pop-ups, and
 * card previews for AI plays or cards returning from the field. World positions are projected
 * through the battle camera to screen space, then mapped into the canvas's local space using the
 * UI camera. DamageText is the payload for both the damage and attribute-text messages.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
namespace WELRINOR
{
    public class UIBattle : BaseUIForm
    {
        private Camera _UICamera;
        private Camera _BattleCamera;
        public Transform _Plane;
        public Transform AchievePrefab;
        public Transform _DamageText;
        public Transform _CardShowPlane;
        public Transform Card;
        public Transform CardShow;
        /// <summary>
        /// Its RectTransform is the reference rectangle for converting screen points into anchored
        /// UI positions.
        /// </summary>
        private Canvas _TraCanvas;
        /// <summary>
        /// The three objects are looked up by tag here, so a missing tagged object makes the
        /// chained GetComponent call throw during Awake.
        /// </summary>
        private void Awake()
        {
            CurrentUIType.UIForms_Type = UIFormType.Normal;
            CurrentUIType.UIForms_ShowMode = UIFormShowMode.HideOther;
            CurrentUIType.UIForm_LucencyType = UIFormLucenyType.Lucecy;
            _BattleCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
            _UICamera = GameObject.FindGameObjectWithTag("TagUICamera").GetComponent<Camera>();
            _TraCanvas = GameObject.FindGameObjectWithTag("TagCanvas").GetComponent<Canvas>();
            // The payload must be a boxed DamageText; any other type makes the cast throw.
            Game.C_MsgEvent.AddMsgListener(Enum_EvenKey.Damage, (p) =>
            {
                var Data = (DamageText)p.Values;
                Transform temp = Instantiate(_DamageText); 
                temp.SetParent(_Plane);
                temp.localScale = new Vector3(1, 1, 1);
                // Vector3.up lifts the number one world unit above the unit's position before
                // projecting.
                Vector3 screenPosition = _BattleCamera.WorldToScreenPoint(Data.Pos + Vector3.up);
                Vector2 WidgetPosition;
                // If the point cannot be mapped into the canvas rectangle, the text keeps its
                // instantiated position.
                if (RectTransformUtility.ScreenPointToLocalPointInRectangle(_TraCanvas.transform as RectTransform, screenPosition, _UICamera, out WidgetPosition))
                {
                    temp.GetComponent<RectTransform>().anchoredPosition = WidgetPosition;
                }
                // Type picks the style: 0 is yellow, 1 is green with the value negated (DamageVal
                // −30 shows as 30), and 2 is a pale cyan. Any other type keeps the prefab's colour
                // and text.
                if (Data.Type == 0)
                {
                    temp.GetComponent<Text>().color = Color.yellow;
                    temp.GetComponent<Text>().text = Data.DamageVal.ToString();
                }
                else if (Data.Type == 1)
                {
                    temp.GetComponent<Text>().color = Color.green;
                    temp.GetComponent<Text>().text = (-Data.DamageVal).ToString(); 
                }
                else if (Data.Type == 2)
                {
                    temp.GetComponent<Text>().color = new Color(0.4f,1,1,1);
                    temp.GetComponent<Text>().text = Data.DamageVal.ToString();
                }
                // Critical hits are enlarged by a fixed font size of 80.
                if (Data.Crt)
                {
                    temp.GetComponent<Text>().fontSize = 80;
                }
                // The text rises 0.3 units over 0.3 s. It first scales up to 2× in 0.1 s, then
                // args1 brings it back to 1× after a 0.1 s delay. The object is destroyed at 0.3
                // s, as the movement ends.
                iTween.MoveTo(temp.gameObject, new Vector3(temp.position.x, temp.position.y + 0.3f, temp.position.z), 0.3f);
                Hashtable args1 = new Hashtable();
                args1.Add("scale", new Vector3(1, 1, 1));
                args1.Add("time", 0.1f);
                args1.Add("delay", 0.1f);
                args1.Add("easeType", iTween.EaseType.linear);
                iTween.ScaleTo(temp.gameObject, new Vector3(2, 2, 2), 0.1f);
                iTween.ScaleTo(temp.gameObject, args1);
                Destroy(temp.gameObject, 0.3f);
            });
            // Critical entries start 0.4 s late; all others start immediately.
            Game.C_MsgEvent.AddMsgListener(Enum_EvenKey.AttText, (p) =>
            {
                var Data = (DamageText)p.Values;
                if (Data.Crt)
                {
                    StartCoroutine(AttText(0.4f,Data));
                }
                else
                {
                    StartCoroutine(AttText(0,Data));
                }
            });
            Game.C_MsgEvent.AddMsgListener(Enum_EvenKey.Achieve, (p) =>
            {
                // The payload is an int that is handed straight to the achievement item for
                // display.
                var Data = (int)p.Values;
                Transform temp = Instantiate(AchievePrefab);
                temp.SetParent(_Plane);
                temp.localScale = new Vector3(1,1,1);
                temp.GetComponent<AchieveShowItem>().C_ShowAchieveItem(Data);
            });
            // The message key selects the effect. AIUseCard shows the opponent's played card for 3
            // seconds inside a CardShow container. BackCard flies a card from a world position off
            // to one side.
            Game.C_MsgEvent.AddMsgListener(Enum_EvenKey.UICard, (p) =>
            {
                if (p.Key == "AIUseCard")
                {
                    var Data = (BattleCardIniData)p.Values;
                    Transform temp = Instantiate(CardShow);
                    temp.SetParent(_CardShowPlane);
                    Transform card = Instantiate(Card);
                    card.SetParent(temp);
                    card.transform.localScale = Vector3.one;
                    card.GetComponent<CardItem>().C_ShowCardItem(Data, false, true);
                    // Turns off the Image on the card's root object, leaving its child graphics
                    // visible.
                    card.GetComponent<Image>().enabled = false;
                    // Places the card 175 units below its container's anchor.
                    card.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -175);
                    Destroy(temp.gameObject, 3);
                }
                if (p.Key == "BackCard")
                {
                    var Data = (BattleCardIniData)p.Values;
                    Transform temp = Instantiate(Card);
                    // Parented to this form itself rather than to a plane, so its local move
                    // targets are relative to the form.
                    temp.SetParent(transform);
                    temp.transform.localScale = Vector3.one;
                    temp.GetComponent<CardItem>().C_ShowCardItem(Data, false, true);
                    temp.GetComponent<Image>().enabled = false;
                    Vector3 screenPosition = _BattleCamera.WorldToScreenPoint(Data.pos);
                    Vector2 WidgetPosition;
                    if (RectTransformUtility.ScreenPointToLocalPointInRectangle(_TraCanvas.transform as RectTransform, screenPosition, _UICamera, out WidgetPosition))
                    {
                        temp.GetComponent<RectTransform>().anchoredPosition = WidgetPosition;
                    }
                    // Carp 1 sends the card toward (−700, 100); any other side sends it to (700,
                    // 100). In both cases it shrinks to 0.3× over 0.3 s and is destroyed as the
                    // tween finishes.
                    if (Data.Carp == 1)
                    {
                        temp.GetComponent<RectTransform>().DOLocalMove(new Vector3(-700, 100, 0), 0.3f);
                        temp.GetComponent<RectTransform>().DOScale(new Vector3(0.3f, 0.3f, 0.3f), 0.3f);
                    }
                    else
                    {
                        temp.GetComponent<RectTransform>().DOLocalMove(new Vector3(700, 100, 0), 0.3f);
                        temp.GetComponent<RectTransform>().DOScale(new Vector3(0.3f, 0.3f, 0.3f), 0.3f);
                    }
                    Destroy(temp.gameObject, 0.3f);
                }
            });
        }
        /// <summary>
        /// Waits the given delay, then spawns and projects a text exactly as the damage handler
        /// does. Here Type is used as a localization text id and DamageVal fills its single
        /// argument. The text is always yellow, scales to 1× over 0.5 s and is destroyed at 0.5 s.
        /// </summary>
        IEnumerator AttText(float time, DamageText temp)
        {
            yield return new WaitForSeconds(time);
            Transform damageText = Instantiate(_DamageText);
            damageText.SetParent(_Plane);
            damageText.localScale = new Vector3(1, 1, 1);
            Vector3 screenPosition = _BattleCamera.WorldToScreenPoint(temp.Pos + Vector3.up);
            Vector2 WidgetPosition;
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(_TraCanvas.transform as RectTransform, screenPosition, _UICamera, out WidgetPosition))
            {
                damageText.GetComponent<RectTransform>().anchoredPosition = WidgetPosition;
            }
            damageText.GetComponent<Text>().color = Color.yellow;
            Game.C_Localization.BulitText(damageText.GetComponent<Text>(), temp.Type, new string[]{ temp.DamageVal.ToString()});
            iTween.MoveTo(damageText.gameObject, new Vector3(damageText.position.x, damageText.position.y + 0.3f, damageText.position.z), 0.5f);
            Hashtable args1 = new Hashtable();
            args1.Add("scale", new Vector3(1, 1, 1));
            args1.Add("time", 0.5f);
            args1.Add("easeType", iTween.EaseType.linear);
            iTween.ScaleTo(damageText.gameObject, args1);
            Destroy(damageText.gameObject, 0.5f);
            yield return null;
        }
    }
    /// <summary>
    /// Payload for floating text. Type means a colour style for the Damage message and a
    /// localization text id for AttText.
    /// </summary>
    public struct DamageText
    {
        public int DamageVal;
        public Vector3 Pos;
        public bool Crt;
        public   int Type;
        /// <summary>
        /// By default the type is 0 and the hit is non-critical.
        /// </summary>
        public DamageText(Vector3 pos, int damageVal, int type = 0,bool crt = false)
        {
            this.Pos = pos;
            this.DamageVal = damageVal;
            this.Type = type;
            this.Crt = crt;
        }
    }
}
