/*
 * Base for list items: a subclass registers one handler on the item's own Button, and on click it
 * receives the item's GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

namespace WELRINOR
{
    /// <summary>
    /// 界面子项基类
    /// </summary>
    public class BaseUIItem : MonoBehaviour
    {
        /// <summary>
        /// 注册本体按钮事件
        /// </summary>
        protected void RigisterBtnEvent(VoidDelegate delHandle)
        {
            GetComponent<Button>().onClick.AddListener(() => delHandle(gameObject));
        }
    }
}
