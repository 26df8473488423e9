/*
 * Each time the object is enabled it snaps to 90% scale and springs back to full size over 0.8
 * seconds with an elastic ease.
 */
using UnityEngine;
using DG.Tweening;

namespace WELRINOR
{
    public class UIOpenAnimator : MonoBehaviour
    {
        void OnEnable()
        {
            transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            transform.DOScale(Vector3.one, 0.8f).SetEase(Ease.InOutElastic);
        }
    }
}
