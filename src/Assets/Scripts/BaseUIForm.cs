/*
 * Base class for UI forms: each form carries a UIType whose type, show mode and transparency
 * settings UIManager reads, defaulting to Normal, Normal and Lucecy. Subclasses attach a handler
 * to a named child's Button.
 */
using UnityEngine;
using UnityEngine.UI;

namespace WELRINOR
{
    public delegate void VoidDelegate(GameObject go);

    /// <summary>
    /// 窗体类型
    /// </summary>
    public class UIType
    {
        public UIFormType UIForms_Type = UIFormType.Normal;
        public UIFormShowMode UIForms_ShowMode = UIFormShowMode.Normal;
        public UIFormLucenyType UIForm_LucencyType = UIFormLucenyType.Lucecy;
    }

    /// <summary>
    /// 窗体基类
    /// </summary>
    public class BaseUIForm : MonoBehaviour
    {
        public UIType CurrentUIType { get; set; } = new UIType();

        /// <summary>
        /// 注册子节点按钮事件
        /// </summary>
        protected void RigisterButtonObjectEvent(string buttonName, VoidDelegate delHandle)
        {
            GameObject goButton = UnityHelps.FindTheChild(gameObject, buttonName).gameObject;
            // A child without a Button makes this line throw. The lambda captures goButton, so the
            // handler receives that child rather than the form.
            goButton.GetComponent<Button>().onClick.AddListener(() => delHandle(goButton));
        }
    }
}
