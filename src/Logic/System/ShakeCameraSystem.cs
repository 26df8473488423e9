/*
 * Shakes the camera for a set number of frames. Each frame it removes the previous random offset,
 * adds a new one inside a sphere of radius 1 / Level, and counts Num down. When Num reaches zero,
 * the offset is cleared and the position returns to IniPos. It runs even while the battle is
 * paused.
 */
using System;
using UnityEngine;
using Unity.Entities;

namespace WELRINOR
{
    /// <summary>
    /// 震动相机
    /// </summary>
    public class ShakeCameraSystem : ComponentSystem
    {
        protected override void OnUpdate()
        {
            if (Game.C_TempData == null)
            { return; }
            foreach (var item in GetEntities<Components>())
            {
                if (item.EntityCamera.Num > 0)
                {
                    item.transform.localPosition -= item.EntityCamera.deltaPos;
                    // Level divides the offset; for example, Level 4 keeps each shake within 0.25
                    // units.
                    item.EntityCamera.deltaPos = UnityEngine.Random.insideUnitSphere / item.EntityCamera.Level;
                    item.transform.localPosition += item.EntityCamera.deltaPos;

                    item.EntityCamera.Num--;
                    if (item.EntityCamera.Num == 0)
                    {
                        item.EntityCamera.deltaPos = Vector3.zero;
                        item.transform.localPosition = item.EntityCamera.IniPos;
                    }
                }
            }
        }

        private struct Components
        {
            public ShakeCameraData EntityCamera;
            public Transform transform;
        }
    }
}
