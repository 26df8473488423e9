/*
 * Holds one island's id and seed. Clicking the item posts a "ClickIsLand" message on the UI
 * channel carrying both values, and on start its label shows the localized name of that island's
 * level config entry.
 */
using UnityEngine;
using UnityEngine.UI;
namespace WELRINOR
{
    /// <summary>
    /// UI城市岛屿节点逻辑脚本
    /// </summary>
    public class UICityIsLandItem : BaseUIItem
    {
        public int IsLandId;
        public ulong IsLandSeed;
        public Text text;
        void Awake()
        {
            // The handler reads IsLandId and IsLandSeed when the click happens, so values assigned
            // after Awake are the ones sent.
            RigisterBtnEvent(p =>
            {
                IsLandPod isLandPod = new IsLandPod();
                isLandPod.IsLandId = IsLandId;
                isLandPod.IsLandSeed = IsLandSeed;
                Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("ClickIsLand", isLandPod));
            });
        }
        void Start()
        {
            Game.C_Localization.BulitText(this.text, Game.C_CfgData.DataCfg_Level[IsLandId].Name);
            Debug.Log("IsLandId="+IsLandId+" IsLandSeed="+IsLandSeed);
        }
    }
}
