/*
 * Tooltip popup that fills its text from the int text ids of a TouchNotileShow message and follows
 * the mouse every frame. posShow maps the pointer into the tagged canvas through the UI camera and
 * clamps the result.
 */
using UnityEngine;
using UnityEngine.UI;

namespace WELRINOR
{
   public class UITouchNotile : BaseUIForm
    {

        public Text text;
        private Canvas _TraCanvas;
        private Camera _UICamera;
        /// <summary>
        /// Last clamped position, reused when the pointer cannot be mapped into the canvas.
        /// </summary>
        private Vector2 pos = Vector2.zero;
        
        void Awake()
        {
            CurrentUIType.UIForms_Type = UIFormType.PopUp;
            CurrentUIType.UIForms_ShowMode = UIFormShowMode.ReverseChange;
            CurrentUIType.UIForm_LucencyType = UIFormLucenyType.Pentrate;
            
            _UICamera = GameObject.FindGameObjectWithTag ("TagUICamera").GetComponent<Camera>();
            _TraCanvas = GameObject.FindGameObjectWithTag ("TagCanvas").GetComponent<Canvas>();

            Game.C_MsgEvent.AddMsgListener(Enum_EvenKey.TouchNotile, p =>
            {
                if (p.Key == "TouchNotileShow")
                {
                    int[] textid = (int[])p.Values;
                    Game.C_Localization.BulitTexts(text,textid);
                    posShow();
                }
               
            });

        }

       void Update()
       {
           posShow();
       }

       void posShow()
       {
           Vector3 screenPos = Input.mousePosition;
           Vector2 localPos;
        
           if (RectTransformUtility.ScreenPointToLocalPointInRectangle((RectTransform)_TraCanvas.transform, screenPos, _UICamera, out localPos))
           {
               // Places the tooltip 100 above the pointer, clamped to ±300 vertically and ±680
               // horizontally. A pointer at local (900, 250) lands at (680, 300).
               pos.y = Mathf.Max(Mathf.Min(localPos.y+100,300),-300);
               pos.x = Mathf.Max(Mathf.Min(localPos.x,680),-680);
           }
           GetComponent<RectTransform>().anchoredPosition = pos;
       }
        
    }
}
