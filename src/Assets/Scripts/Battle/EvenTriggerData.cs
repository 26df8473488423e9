/*
 * Component mapping integer keys to lists of event records per entity.
 */
using System.Collections.Generic;
using UnityEngine;

namespace WELRINOR
{
    public class EvenTriggerData : MonoBehaviour
    {
        public Dictionary<int, List<EvenData>> Dic_EvenTrigger = new Dictionary<int, List<EvenData>>();
    }
}
