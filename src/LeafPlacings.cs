/*
 * Converts LeafPlacing corners to and from the two-letter codes used for the placing setting, and
 * builds display names for them.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;

namespace Tellenia.DeskList
{
    enum LeafPlacing
    {
        TopRight, TopLeft, BottomRight, BottomLeft
    }
    
    static internal class LeafPlacings
    {
        /// <summary>
        /// Null or empty falls back to BottomRight. Matching ignores case, so "TR" gives TopRight,
        /// and anything else throws.
        /// </summary>
        public static LeafPlacing FromString(string value)
        {
            if (string.IsNullOrEmpty(value)) {
                return LeafPlacing.BottomRight;
            }
            switch (value.ToLower()) {
                case "tr": return LeafPlacing.TopRight;
                case "tl": return LeafPlacing.TopLeft;
                case "bl": return LeafPlacing.BottomLeft;
                case "br": return LeafPlacing.BottomRight;
            }
            throw new System.InvalidOperationException("Unknown leaf placing deserialization.");
        }
    
        public static string ToString(LeafPlacing placing)
        {
            switch (placing) {
                case LeafPlacing.TopRight: return "tr";
                case LeafPlacing.TopLeft: return "tl";
                case LeafPlacing.BottomLeft: return "bl";
                case LeafPlacing.BottomRight: return "br";
            }
            
            throw new System.InvalidOperationException("Unknown leaf placing serialization.");
        }
        
        /// <summary>
        /// Puts a space before each capital of the enum name, so TopRight becomes " Top Right" with
        /// a leading space.
        /// </summary>
        public static string GetFriendlyName(LeafPlacing placing)
        {
            return Regex.Replace(placing.ToString(), "[A-Z]", " $0");
        }
        
        /// <summary>
        /// Pairs each enum value with its friendly name in the order Enum.GetValues returns, which
        /// is by underlying value and here matches declaration order.
        /// </summary>
        public static IList<KeyValuePair<LeafPlacing, string>> GetFriendlyNames()
        {
            var list = new List<KeyValuePair<LeafPlacing, string>>();
            foreach (var value in Enum.GetValues(typeof(LeafPlacing))) {
                list.Add(new KeyValuePair<LeafPlacing, string>((LeafPlacing)value, GetFriendlyName((LeafPlacing)value)));
            }
            return list;
        }
    }
}
