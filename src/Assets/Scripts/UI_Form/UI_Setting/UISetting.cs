/*
 * Drives the settings popup, which is half transparent and does not hide other forms. OnEnable
 * loads the saved music and sound volumes, the HP bar flag and the language into the controls.
 * Saved volumes are whole numbers from 0 to 100, and the sliders use 0 to 1. While the form is
 * active, Update pushes the slider values to the audio system every frame, so changes are heard at
 * once. Close reverts the audio to the saved values. OK stores the new values, and a language
 * change only takes effect on OK.
 */
using UnityEngine;
using UnityEngine.UI;
namespace WELRINOR
{
    /// <summary>
    /// 设置界面逻辑脚本
    /// </summary>
    public class UISetting : BaseUIForm
    {
        /// <summary>
        /// Pending language choice. The language buttons only change this field, OnEnable resets it
        /// from the saved setting, and OK compares it with that setting.
        /// </summary>
        Enum_Language language_selet = Enum_Language.cn;
        public Transform MusicVolume;
        public Transform SoundVolume;
        public Transform HpBar;
        private float lastSound = 0;
        int n=0;
        void Awake()
        {
            this.CurrentUIType.UIForms_Type = UIFormType.PopUp;
            this.CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
            this.CurrentUIType.UIForm_LucencyType = UIFormLucenyType.HalfLucecy;
            Game.C_Localization.AllBulitText(this.gameObject);
            RigisterButtonObjectEvent("btn_Closed", p =>
            {
                // Dividing the saved values by 100 undoes the live preview; a saved 80 becomes 0.8
                // again.
                Game.C_Audio.MusicVolume = Game.C_SetData.MusicVolume / 100f;
                Game.C_Audio.SoundVolume = Game.C_SetData.SoundVolume / 100f;
                Game.C_UI.CloseUIForms("UISetting");
            });
            RigisterButtonObjectEvent("btn_OK", p =>
            {
                // The cast truncates, so a slider at 0.756 is saved as 75, not 76.
                Game.C_SetData.MusicVolume = (int)(MusicVolume.GetComponent<Slider>().value * 100f);
                Game.C_SetData.SoundVolume = (int)(SoundVolume.GetComponent<Slider>().value * 100f);
                Game.C_Audio.MusicVolume = MusicVolume.GetComponent<Slider>().value;
                Game.C_Audio.SoundVolume = SoundVolume.GetComponent<Slider>().value;
                // The toggle is stored as an int: on is 1 and off is 0.
                Game.C_SetData.HpBarSet = HpBar.GetComponent<Toggle>().isOn ? 1 : 0;
                // Only a changed language reloads scene 1, and this path does not call
                // CloseUIForms.
                if (language_selet != Game.C_SetData.Language)
                {
                    Game.C_SetData.Language = language_selet;
                    Game.C_Scene.LoadScene(1);
                }
                else
                    Game.C_UI.CloseUIForms("UISetting");
            });
            RigisterButtonObjectEvent("btn_cn", p =>
            {
                language_selet = Enum_Language.cn;
            });
            RigisterButtonObjectEvent("btn_en", p =>
            {
                language_selet = Enum_Language.en;
            });
            RigisterButtonObjectEvent("btn_tw", p =>
            {
                language_selet = Enum_Language.tw;
            });
        }
        void OnEnable()
        {
            // For example, a stored 80 sets the slider to 0.8.
            MusicVolume.GetComponent<Slider>().value = Game.C_SetData.MusicVolume / 100f;
            SoundVolume.GetComponent<Slider>().value = Game.C_SetData.SoundVolume / 100f;
            // Any nonzero stored value turns the HP bar toggle on.
            HpBar.GetComponent<Toggle>().isOn = Game.C_SetData.HpBarSet == 0 ? false : true;
            lastSound = SoundVolume.GetComponent<Slider>().value;
            language_selet = Game.C_SetData.Language;
            Toggle btn_lang_cn = UnityHelps.FindTheChild(this.gameObject, "btn_cn").GetComponent<Toggle>();
            Toggle btn_lang_en = UnityHelps.FindTheChild(this.gameObject, "btn_en").GetComponent<Toggle>();
            Toggle btn_lang_tw = UnityHelps.FindTheChild(this.gameObject, "btn_tw").GetComponent<Toggle>();
            // All three toggles are cleared first so that only the one matching the saved language
            // ends up on.
            btn_lang_cn.isOn = false;
            btn_lang_en.isOn = false;
            btn_lang_tw.isOn = false;
            switch (language_selet)
            {
                case Enum_Language.cn:
                    btn_lang_cn.isOn = true;
                    break;
                case Enum_Language.en:
                    btn_lang_en.isOn = true;
                    break;
                case Enum_Language.tw:
                    btn_lang_tw.isOn = true;
                    break;
            }
        }
        void Update()
        {
            // The counter wraps every 30 frames; on that frame the sound slider value is copied
            // into lastSound.
            n++;
            if (n >= 30)
            {
                n = 0;
                lastSound = SoundVolume.GetComponent<Slider>().value;
            }
            // Applied every frame while the form is active, so the audio follows the sliders
            // before OK or Close is pressed.
            Game.C_Audio.MusicVolume = MusicVolume.GetComponent<Slider>().value;
            Game.C_Audio.SoundVolume = SoundVolume.GetComponent<Slider>().value;
        }
    }
}
