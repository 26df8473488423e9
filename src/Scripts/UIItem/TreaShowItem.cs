/*
 * Shows a treasure icon that pulses when its message arrives. Awake subscribes msg to the TreaShow
 * channel, and C_ShowTreaItem stores the id and Carp and loads the icon. A message keyed by the
 * product of Carp and id pulses the icon and sets the count text. "TreaClose" with a matching id
 * unsubscribes the item and destroys it after 3 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

namespace WELRINOR
{
    /// <summary>
    /// 奖励物品组件
    /// </summary>
    public class TreaShowItem : BaseUIItem
    {
        public Image CardImgae;
        public Text Num;

        private int _id;
        private int _carp;



        void Awake()
        {
            Game.C_MsgEvent.AddMsgListener(Enum_EvenKey.TreaShow, msg);
        }

        private void msg(KeyValuesUpdate p)
        {
            // Example: _carp 2 and _id 105 react to key "210".
            if (p.Key == (_carp * _id).ToString())
            {
                ShowAnim();
                if (Num)
                {
                    // The payload must be a string for this key.
                    Num.text = (string)p.Values;
                }
            }

            if (p.Key == "TreaClose" && _id == (int)p.Values)
            {
                Game.C_MsgEvent.RemoveMsgListener(Enum_EvenKey.TreaShow, msg);
                Destroy(gameObject, 3);
            }
        }

        public void C_ShowTreaItem(int id, int type, int Carp)
        {
            _id = id;
            _carp = Carp;
            Cfg_Treasure treaCfg = Game.C_CfgData.DataCfg_Treasure[id];
            int icon = treaCfg.Icon;
            CardImgae.sprite = Resources.Load<GameObject>("IconSprite/Treasure_" + icon).GetComponent<SpriteRenderer>().sprite;
            if (type == (int)Enum_Treasure.Counter)
            {
                Num.gameObject.SetActive(true);
                // Counter treasures start their count at "0".
                Num.text = "0";
            } else
            {
                Num.gameObject.SetActive(false);
            }

            // Types 1 and 4 pulse once and then remove themselves.
            if (type == 1 || type == 4)
            {
                ShowAnim(true);
            }
        }

        private void ShowAnim(bool destroy = false)
        {
            GetComponent<Transform>().localScale = Vector3.one;
            iTween.ScaleFrom(gameObject, new Vector3(1.5f, 1.5f, 1.5f), 1);
            if (destroy)
            {
                Destroy(gameObject, 2);
                // The listener is removed at once, so no message reaches the item during the
                // 2-second destroy delay.
                Game.C_MsgEvent.RemoveMsgListener(Enum_EvenKey.TreaShow, msg);
            }
        }
    }
}
