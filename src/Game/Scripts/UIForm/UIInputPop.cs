/*
 * Popup that reads a seed from its text field and sends it as SetSeed on the UI channel, or sends
 * ClearSeed with 0 when cancelled. Both buttons close the form.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


namespace WELRINOR
{
    public class UIInputPop : BaseUIForm
    {
       
        public Text InpuText;
        
        void Awake()
        {
            CurrentUIType.UIForms_Type = UIFormType.PopUp;
            CurrentUIType.UIForms_ShowMode = UIFormShowMode.ReverseChange;
            CurrentUIType.UIForm_LucencyType = UIFormLucenyType.HalfLucecy;

            Game.C_Localization.AllBulitText(gameObject);

            RigisterButtonObjectEvent("Btn_Rerturn", p =>
            {
                Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("ClearSeed", 0));
                Game.C_UI.CloseUIForms("UIInputPop");
            });

            RigisterButtonObjectEvent("Btn_OK", p =>
            {
                // Hyphens are stripped before parsing as an unsigned 64-bit value, so 12-34 sends
                // 1234. Text that still fails to parse sends nothing.
                if (UInt64.TryParse(InpuText.text.Replace("-",string.Empty), out ulong Seed))
                {
                    Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("SetSeed", Seed));
                }

               
                Game.C_UI.CloseUIForms("UIInputPop");
            });
        }
    }
}
