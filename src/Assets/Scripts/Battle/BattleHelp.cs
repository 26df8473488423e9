/*
 * Converts between world positions and integer battle tiles (x scaled by 5 plus 2, z by 2) and
 * estimates jump height as 5 times flight time over 2.
 */
using System;
using UnityEngine;

namespace WELRINOR
{
    public static class BattleHelp
    {
        public static BattleTile TransformToTile(Vector3 pos)
        {
            // Example: x 0.6, z 1.0 gives tile (5, 2), which TileToTransform maps back exactly.
            BattleTile battleTile = new BattleTile()
            {
                _x = (int)System.Math.Round(pos.x * 5 + 2),
                _z = (int)System.Math.Round(pos.z * 2)
            };
            return battleTile;
        }
        public static Vector3 TileToTransform(BattleTile tile)
        {
            Vector3 pos = new Vector3()
            {
                x = (tile._x - 2) / 5.0f,
                z = tile._z / 2.0f,
            };
            return pos;
        }
        public static float Jump(float range,float speed_z)
        {
            float gravity=5f;
            float time = range / speed_z;
            return gravity * time / 2;
        }
    }
}
