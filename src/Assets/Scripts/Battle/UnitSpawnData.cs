/*
 * Unity component that holds a running int id, Transforms for the battle root and HP bars,
 * Transform arrays for units, bullets, skills and walls, and a list of unit setup entries.
 */
using System.Collections.Generic;
using UnityEngine;

namespace WELRINOR
{
    public class UnitSpawnData : MonoBehaviour
    {
        /// <summary>
        /// Uid starts at 1, not 0.
        /// </summary>
        public int Uid = 1;
        public Transform m_BattleTra = null;
        public Transform m_HPbar = null;
        /// <summary>
        /// These arrays stay null until assigned, so reading their length before then throws.
        /// </summary>
        public Transform[] m_Units = null;
        public Transform[] m_Bullets = null;
        public Transform[] m_Skills = null;
        public Transform[] m_Walls = null;


        public List<UnitIniData> List_UnitSpawn = new List<UnitIniData>();

    }
}
