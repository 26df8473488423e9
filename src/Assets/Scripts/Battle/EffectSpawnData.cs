/*
 * Unity component that keeps a list of effect setup entries and two Transform arrays, which stay
 * null until assigned.
 */
using System.Collections.Generic;
using UnityEngine;


namespace WELRINOR
{
    public class EffectSpawnData : MonoBehaviour
    {
        public List<EffectIniData> List_EffectSpawn = new List<EffectIniData>();
        public Transform[] m_Effect_Line = null;
        public Transform[] m_Effect_Hit = null;
    }
}
