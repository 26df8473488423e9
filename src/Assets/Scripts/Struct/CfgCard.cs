/*
 * Holds a card point value together with its color value.
 */
using UnityEngine;

namespace WELRINOR
{
    //临时解锁的卡牌点数
    public class CardPoint
    {
        public int Point;
        public int Color;
    }
}
