/*
 * Holds one row of the language table: an id and that entry's text in six languages, one string
 * property per language code.
 */
using UnityEngine;

namespace WELRINOR
{
    /// <summary>
    /// Cfg_Language所有字段;
    /// 多语言表;
    /// </summary>
    public class Cfg_Language
    {
        public int Id { get; set; }
        public string cn { get; set; }
        public string en { get; set; }
        public string tw { get; set; }
        public string de { get; set; }
        public string fr { get; set; }
        public string jp { get; set; }
    }
}
