/*
 * Simple geometry holders: a box stores four line segments built from four corner points, in
 * order.
 */
using UnityEngine;
using System.Collections.Generic;

namespace WELRINOR
{
    //方块结构
    public class box
    {
        public List<line> List_line = new List<line>();

        public box(Vector2 p1, Vector2 p2, Vector2 p3, Vector2 p4)
        {
            line t1 = new line(p1, p2);
            line t2 = new line(p2, p3);
            line t3 = new line(p3, p4);
            // The fourth edge runs from p4 back to p1, which closes the loop.
            line t4 = new line(p4, p1);
            List_line.Add(t1);
            List_line.Add(t2);
            List_line.Add(t3);
            List_line.Add(t4);
        }
    }

    public class line
    {
        public Vector2 a;
        public Vector2 b;
        public line(Vector2 p1, Vector2 p2)
        {
            a = p1;
            b = p2;
        }
    }
}
