/*
 * Turns Cfg_Language row ids into text in the language chosen in settings and writes it into UI
 * Text components. GetText is the one lookup; BulitText formats one id and appends to it,
 * BulitTexts joins several ids line by line, and AllBulitText fills each Text under a root whose
 * object name carries its id.
 */
using UnityEngine;
using UnityEngine.UI;

namespace WELRINOR
{
    /// <summary>
    /// 多语言: 文本取自 Cfg_Language 当前语言列
    /// </summary>
    public class Localization
    {
        public string GetText(int textId)
        {
            Cfg_Language data = Game.C_CfgData.DataCfg_Language[textId];
            // Any language without its own case, cn included, reads the cn column.
            switch (Game.C_SetData.Language)
            {
                case Enum_Language.en: return data.en;
                case Enum_Language.tw: return data.tw;
                case Enum_Language.de: return data.de;
                case Enum_Language.fr: return data.fr;
                case Enum_Language.jp: return data.jp;
                default: return data.cn;
            }
        }

        public void BulitText(Text text, int textId, string[] args = null, string suffix = "", int extraTextId = 0)
        {
            string str = GetText(textId);
            if (args != null)
            {
                // The text holds {0}-style placeholders filled from args in order; a placeholder
                // index past the end of args makes string.Format throw FormatException.
                str = string.Format(str, args);
            }
            str += suffix;
            if (extraTextId != 0)
            {
                str += "\n" + GetText(extraTextId);
            }
            text.text = str;
        }

        public void BulitTexts(Text text, int[] textIds)
        {
            string str = string.Empty;
            foreach (int id in textIds)
            {
                // A newline goes only between entries, so ids {1101, 1106} give two lines with no
                // trailing break; an empty array leaves the text empty.
                str += (str.Length > 0 ? "\n" : string.Empty) + GetText(id);
            }
            text.text = str;
        }

        /// <summary>
        /// 界面内名为 Text_文本id 的文本
        /// </summary>
        public void AllBulitText(GameObject root, Font font = null)
        {
            foreach (Text text in root.GetComponentsInChildren<Text>(true))
            {
                // A Text named Text_1107 gets id 1107; names whose tail is not an integer are
                // skipped. The true argument includes inactive children.
                if (text.name.StartsWith("Text_") && int.TryParse(text.name.Substring(5), out int textId))
                {
                    BulitText(text, textId);
                }
            }
        }
    }
}
