/*
 * Unity component that stores trigger settings: type, counts and a maximum, treasure icon and
 * display flag, dialogue ids, and int filter lists over Carp, type, class, CfgId and included or
 * excluded ids.
 */
using UnityEngine;
using System.Collections.Generic;

namespace WELRINOR
{
    [DisallowMultipleComponent]
    public class EntityTriggerData : MonoBehaviour
    {
        public int TriggerType = 0;
        public int TriggerNum = 0;
        public int TriggerCont = 0;
        public int TriggerNumMax = 0;
        public int TriggerTreaIcon = 0;
        /// <summary>
        /// The field initializers create every list empty for each component, so a new instance
        /// never holds a null list.
        /// </summary>
        public List<int> TriggerDialogue = new List<int>();
        public bool TriggerTreaShow = true;
        public List<int> Carp_List = new List<int>();
        public List<int> Type_List = new List<int>();
        public List<int> Class_List = new List<int>();
        public List<int> CfgId_List = new List<int>();
        public List<int> Id_Need = new List<int>();
        public List<int> Id_Not = new List<int>();
    }
}
