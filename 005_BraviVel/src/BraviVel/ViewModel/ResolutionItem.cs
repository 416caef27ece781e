/*
 * Plain data pair of an integer Index and a string Value, with no logic.
 */
using System;
namespace BraviVel.ViewModel
{
    public class ResolutionItem
    {
        public int Index { get; set; }
        public string Value { get; set; }
    }
}
