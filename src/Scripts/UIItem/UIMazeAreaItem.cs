/*
 * Turns a maze area item into a button: a click sends a ClickArea UI message carrying its
 * areaItemMazeTile, which must be assigned for listeners to receive a tile.
 */
using DG.Tweening;
using static WELRINOR.Game;
using UnityEngine;
using UnityEngine.EventSystems;

namespace WELRINOR
{
    public class UIMazeAreaItem : BaseUIItem
    {
        public MazeTile areaItemMazeTile;
        public Transform finish;

        private void Awake()
        {
            RigisterBtnEvent(p =>
            {
                C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("ClickArea", areaItemMazeTile));
            });
        }
    }
    
}
