/*
 * Sets up the main city screen as a normal form that hides other forms while it is shown.
 * CreateAllIsLand destroys the canvas's existing children. It then takes the first island in the
 * map data whose state is Activate, shows that island's localized level name in Textname, and
 * posts a "ClickIsLand" message with its id and initial seed. CreateIsLand clones the island
 * template under the same canvas and stores the island's id and seed on its UICityIsLandItem. That
 * item later sends the same message when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

namespace WELRINOR
{
    /// <summary>
    /// 主城界面逻辑脚本
    /// </summary>
    public class UIMainCity : BaseUIForm
    {
        /// <summary>
        /// 最底层父物体
        /// </summary>
        [SerializeField]
        Transform m_CityInstanceCanvas;
        /// <summary>
        /// 主城图魔板
        /// </summary>
        [SerializeField]
        Transform m_CityIsLand;
        /// <summary>
        /// 主城图片模板
        /// </summary>
        [SerializeField]
        Sprite[] m_CityIsLandImage;
        public Text Textname;

        void Awake()
        {
            this.CurrentUIType.UIForms_Type = UIFormType.Normal;
            this.CurrentUIType.UIForms_ShowMode = UIFormShowMode.HideOther;
            this.CurrentUIType.UIForm_LucencyType = UIFormLucenyType.Lucecy;
            
        }
        /// <summary>
        /// 创建所有岛屿节点
        /// </summary>
        /// <param name="cityMapData"></param>
        void CreateAllIsLand(CityMapData cityMapData)
        {
            // Destroy takes effect at the end of the frame, so childCount does not shrink during
            // this loop and every index stays valid.
            for (int i = 0; i < m_CityInstanceCanvas.childCount; i++)
            {
                GameObject go = m_CityInstanceCanvas.GetChild(i).gameObject;
                Destroy(go);
            }
            foreach (var item in cityMapData.List_CityIsLand)
            {
                // Only the first Activate entry reached in enumeration is used; the break skips
                // all later islands, and nothing is sent if none is active.
                if (item.Value.IsLandState == CityIsLandState.Activate)
                {
                    Game.C_Localization.BulitText(Textname, Game.C_CfgData.DataCfg_Level[item.Value.IsLandId].Name);
                    IsLandPod isLandPod = new IsLandPod();
                    isLandPod.IsLandId = item.Value.IsLandId;
                    isLandPod.IsLandSeed = item.Value.IniSeed;
                    Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("ClickIsLand", isLandPod));
                    break;
                }
            }
        }
        /// <summary>
        /// 创建岛屿节点
        /// </summary>
        void CreateIsLand(CityIsLand cityIsLand)
        {
            Transform IsLand = Instantiate(m_CityIsLand);
            IsLand.SetParent(m_CityInstanceCanvas);
            // SetParent keeps the world transform by default, which can change the local scale
            // under a scaled canvas, so the scale is reset to 1.
            IsLand.localScale = Vector3.one;
            Image image = IsLand.GetComponent<Image>();
            IsLand.GetComponent<UICityIsLandItem>().IsLandId = cityIsLand.IsLandId;
            IsLand.GetComponent<UICityIsLandItem>().IsLandSeed = cityIsLand.IniSeed;
            // The island id is used directly as the sprite index, so each id must lie within 0 to
            // m_CityIsLandImage.Length - 1.
            image.sprite = m_CityIsLandImage[cityIsLand.IsLandId];
        }
    }
}
