/*
 * One row of the language table: an id with one text field per language code.
 */
using UnityEngine;


namespace WELRINOR
{
    public class Languagedata
    {
        public int id;
        public string cn;
        public string en;
        public string tw;
        public string es;
        public string de;
        public string fr;
        public string pt;
        public string kp;
        public string jp;
        public string ru;
        public string ae;
        public string it;
    }
}
