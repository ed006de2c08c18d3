/*
 * Attaches a display string to a field, given either as literal text or through ResourceKey. The
 * parameterless constructor leaves Value null. EnumDisplayEntry is a plain holder pairing a value
 * name with its display text and an exclusion flag.
 */
using System;

namespace Versus.Infrastructure
{
  [AttributeUsage(AttributeTargets.Field)]
  public sealed class DisplayStringAttribute : Attribute
  {
    readonly string value;

    public string Value
    {
      get { return value; }
    }
    public string ResourceKey { get; set; }

    public DisplayStringAttribute(string v)
    {
      value = v;
    }

    public DisplayStringAttribute() { }
  }

  public class EnumDisplayEntry
  {
    public string EnumValue { get; set; }
    public string DisplayString { get; set; }
    public bool ExcludeFromDisplay { get; set; }
  }
}
