/*
 * Two small value types for battle data: a grid cell whose integer constructor arguments are
 * stored as float x and z, and a target record pairing two integers with a Vector3.
 */
using UnityEngine;
/// <summary>
/// 战斗数据存储
/// </summary>
namespace WELRINOR
{
    public struct BattleTile
    {
        //行 
        public float _x;
        //列
        public float _z;
        /// <summary>
        /// The int arguments widen to float on assignment, so a cell built here always holds
        /// whole-number coordinates.
        /// </summary>
        public BattleTile(int _X, int _Z)
        {
            this._x = _X;
            this._z = _Z;
        }
    }
    public struct BattleTargetData
    {
        public int m_Id;
        public int m_Carp;
        public Vector3 m_Pos;
        public BattleTargetData(int _id, int _carp, Vector3 _pos)
        {
            m_Id = _id;
            m_Carp = _carp;
            m_Pos = _pos;
        }
    }
}
