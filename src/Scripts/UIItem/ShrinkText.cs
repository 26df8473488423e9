using UnityEngine.UI;

namespace WELRINOR
{
    /// <summary>
    /// 自动缩小字号以适应区域的文本
    /// </summary>
    public class ShrinkText : Text
    {
    }
}
