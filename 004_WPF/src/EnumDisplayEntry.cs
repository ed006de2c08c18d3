/*
 * Holds data for showing values as text. EnumDisplayEntry pairs a value's name with its display
 * string and a hide flag, and DisplayStringAttribute attaches literal text or a resource key to a
 * field.
 */
using System;
using System.Linq;
using System.Resources;

namespace WPF
{
    public class EnumDisplayEntry
    {
        /// <summary>
        /// Enum value
        /// </summary>
        public string EnumValue { get; set; }
        public string DisplayString { get; set; }
        /// <summary>
        /// Hide from display
        /// </summary>
        public bool ExcludeFromDisplay { get; set; }

        public EnumDisplayEntry()
        {
                        
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class DisplayStringAttribute : Attribute
    {
        private readonly string value;

        public string Value { get { return value; } }
        public string ResourceKey { get; set; }

        public DisplayStringAttribute(string v)
        {
            value = v;
        }

        /// <summary>
        /// Value stays null here, so ResourceKey is the only source of text.
        /// </summary>
        public DisplayStringAttribute()
        {
        }
    }
}
