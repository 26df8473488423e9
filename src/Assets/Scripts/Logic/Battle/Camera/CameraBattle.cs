/*
 * Places the battle camera at one of four preset positions chosen by screen aspect ratio, and
 * stores that spot as the shake component's rest position.
 */
using UnityEngine;
using System.Collections.Generic;

namespace WELRINOR
{
    public class CameraBattle : UnityEngine.MonoBehaviour
    {
        void Awake()
        {
            // Wider screens pick a lower, closer preset. For 16:9, (1.78 − 1) × 3 = 2.33 truncates
            // to index 2; for 2:1 it is 3. The result is clamped to 0–3.
            int c = Mathf.Min(3, Mathf.Max(0, (int)(((float)Screen.width / (float)Screen.height - 1) * 3)));
            List<Vector3> Pos = new List<Vector3>()
        {
            new Vector3(0,16,-12.5f),
            new Vector3(0,15,-12),
            new Vector3(0,14,-11.5f),
            new Vector3(0,13,-11)
        };
            gameObject.transform.position = Pos[c];
            GetComponent<ShakeCameraData>().IniPos = Pos[c];
        }
    }
}
