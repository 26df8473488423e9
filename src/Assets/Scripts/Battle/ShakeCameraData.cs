/*
 * Unity component that stores a camera shake count, a level, a starting position and a position
 * offset, which starts at zero.
 */
using UnityEngine;

namespace WELRINOR
{
    public class ShakeCameraData : MonoBehaviour
    {
        public int Num = 0;
        public int Level = 0;
        public Vector3 IniPos = new Vector3();
        public Vector3 deltaPos = Vector3.zero;
    }
}
