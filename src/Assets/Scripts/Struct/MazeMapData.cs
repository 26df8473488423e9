/*
 * Serializable maze data: a grid coordinate, and an area with its state, type, id and the tiles it
 * opens.
 */
using UnityEngine;
using System.Collections.Generic;

namespace WELRINOR
{
    [System.Serializable]
    public struct MazeTile
    {
        public int X;
        public int Y;
        public MazeTile(int x, int y)
        {
            X = x;
            Y = y;

        }
    }
    [System.Serializable]
    public class MazeArea
    {
        public MazeTile Tile;
        public MazeAreaState AreaState;
        public MazeAreaType AreaType;
        public int AreaId;
        public List<MazeTile> OpenTileArea = new List<MazeTile>();

    }
}
