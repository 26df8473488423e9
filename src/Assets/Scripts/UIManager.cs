/*
 * Loads a UI form prefab under the Canvas-tagged object the first time it is asked for, caches it
 * by name, and shows or hides it according to its show mode. Normal forms join a set of shown
 * forms by name. HideOther forms join that set after deactivating every form in either collection,
 * and turn them back on when closed. ReverseChange forms are kept on a stack. ClearUIForms only
 * forgets the cache and both collections, so the next show loads the form again.
 */
using System.Collections.Generic;
using UnityEngine;

namespace WELRINOR
{
    /// <summary>
    /// 窗体管理: 加载到画布下, 按显示模式显示和关闭
    /// </summary>
    public class UIManager
    {
        /// <summary>
        /// Every form loaded so far, keyed by the name given to ShowUIForms; an entry stays until
        /// ClearUIForms.
        /// </summary>
        private Dictionary<string, BaseUIForm> _DicALLUIForms = new Dictionary<string, BaseUIForm>();
        private Dictionary<string, BaseUIForm> _DicCurrentShowUIForms = new Dictionary<string, BaseUIForm>();
        /// <summary>
        /// ReverseChange forms in the order shown; the Contains checks keep each form on it at most
        /// once.
        /// </summary>
        private Stack<BaseUIForm> _StaCurrentUIForms = new Stack<BaseUIForm>();

        public void ShowUIForms(string uiFormName)
        {
            if (!_DicALLUIForms.ContainsKey(uiFormName))
            {
                LoadUIForm(uiFormName);
            }
            BaseUIForm baseUIForm = _DicALLUIForms[uiFormName];
            switch (baseUIForm.CurrentUIType.UIForms_ShowMode)
            {
                case UIFormShowMode.Normal:
                    if (_DicCurrentShowUIForms.ContainsKey(uiFormName)) return;
                    _DicCurrentShowUIForms.Add(uiFormName, baseUIForm);
                    break;
                case UIFormShowMode.HideOther:
                    if (_DicCurrentShowUIForms.ContainsKey(uiFormName)) return;
                    // The other forms are deactivated but stay recorded, so closing this form can
                    // turn the same ones back on.
                    foreach (BaseUIForm item in _DicCurrentShowUIForms.Values) item.gameObject.SetActive(false);
                    foreach (BaseUIForm item in _StaCurrentUIForms) item.gameObject.SetActive(false);
                    _DicCurrentShowUIForms.Add(uiFormName, baseUIForm);
                    break;
                case UIFormShowMode.ReverseChange:
                    // Showing a form that is already on the stack returns without raising it, even
                    // when it is not on top.
                    if (_StaCurrentUIForms.Contains(baseUIForm)) return;
                    _StaCurrentUIForms.Push(baseUIForm);
                    break;
            }
            // Every mode that gets here activates the form and moves it to the last sibling
            // position, so it draws over its siblings under the canvas.
            baseUIForm.gameObject.SetActive(true);
            baseUIForm.transform.SetAsLastSibling();
        }

        public void CloseUIForms(string uiFormName)
        {
            if (!_DicALLUIForms.ContainsKey(uiFormName)) return;
            BaseUIForm baseUIForm = _DicALLUIForms[uiFormName];
            switch (baseUIForm.CurrentUIType.UIForms_ShowMode)
            {
                case UIFormShowMode.Normal:
                    // Remove gives false for a form that is not shown, so a second close of the
                    // same form does nothing.
                    if (!_DicCurrentShowUIForms.Remove(uiFormName)) return;
                    break;
                case UIFormShowMode.HideOther:
                    if (!_DicCurrentShowUIForms.Remove(uiFormName)) return;
                    // Turns on every form still in either collection, whatever state it had before
                    // this form was shown.
                    foreach (BaseUIForm item in _DicCurrentShowUIForms.Values) item.gameObject.SetActive(true);
                    foreach (BaseUIForm item in _StaCurrentUIForms) item.gameObject.SetActive(true);
                    break;
                case UIFormShowMode.ReverseChange:
                    if (!_StaCurrentUIForms.Contains(baseUIForm)) return;
                    // Rebuilds the stack without this form. Popping into staTemp reverses the
                    // order and pushing back restores it. For example, with A, B, C (C on top),
                    // closing B gives staTemp C, A, which pushes back as A, C with C on top.
                    Stack<BaseUIForm> staTemp = new Stack<BaseUIForm>();
                    while (_StaCurrentUIForms.Count > 0)
                    {
                        BaseUIForm item = _StaCurrentUIForms.Pop();
                        if (item != baseUIForm) staTemp.Push(item);
                    }
                    while (staTemp.Count > 0) _StaCurrentUIForms.Push(staTemp.Pop());
                    break;
            }
            baseUIForm.gameObject.SetActive(false);
        }

        /// <summary>
        /// 场景切换时清空窗体 (随场景销毁)
        /// </summary>
        public void ClearUIForms()
        {
            _DicALLUIForms.Clear();
            _DicCurrentShowUIForms.Clear();
            _StaCurrentUIForms.Clear();
        }

        private void LoadUIForm(string uiFormName)
        {
            // FindGameObjectWithTag gives null when no active object carries the canvas tag, and
            // .transform then throws.
            Transform canvas = GameObject.FindGameObjectWithTag(ConstPro.SYS_TAG_CANVAS).transform;
            GameObject goCloneUIPrefabs = Game.C_Resource.LoadAsset(ConstPro.PATH_R_UIPrefab + uiFormName, true);
            goCloneUIPrefabs.name = uiFormName;
            // Passing false keeps the prefab's local position, rotation and scale instead of
            // changing them to hold its world placement.
            goCloneUIPrefabs.transform.SetParent(canvas, false);
            // The component type is looked up by name in BaseUIForm's assembly under WELRINOR, so
            // a form name N must match a class WELRINOR.N on the prefab.
            _DicALLUIForms[uiFormName] = (BaseUIForm)goCloneUIPrefabs.GetComponent(typeof(BaseUIForm).Assembly.GetType("WELRINOR." + uiFormName));
        }
    }
}
