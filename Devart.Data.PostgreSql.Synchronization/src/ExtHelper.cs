/*
 * Eager sequence helpers and a reflection-based template filler. Where copies matches into a new
 * list at once, so the result does not follow later changes to the source. Except compares by
 * List.Contains, which uses each item's Equals.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Devart.Data.Synchronization.Extensions
{
  /// <summary>
  /// Sequence helpers, and the template injection that fills "{Key}" placeholders.
  /// </summary>
  internal static class ExtHelper
  {
    public static IEnumerable<T> Where<T>(IEnumerable<T> source, Predicate<T> predicate)
    {
      List<T> result = new List<T>();
      foreach (T item in source)
        if (predicate(item))
          result.Add(item);
      return result;
    }

    public static IEnumerable<T> Except<T>(IEnumerable<T> source, IEnumerable<T> except)
    {
      List<T> excluded = new List<T>(except);
      return Where<T>(source, item => !excluded.Contains(item));
    }

    public static int Count<T>(IEnumerable<T> source)
    {
      int count = 0;
      foreach (T item in source)
        count++;
      return count;
    }

    public static string InjectSingleValue(this string template, string key, object value)
    {
      // Replaces every occurrence, and a null value removes the placeholder: "{Table}_x {Table}"
      // with Table = t gives "t_x t".
      return template.Replace("{" + key + "}", value == null ? string.Empty : value.ToString());
    }

    /// <summary>
    /// Each public property of the parameters object fills the placeholder of its name.
    /// </summary>
    public static string Inject(this string template, object parameters)
    {
      if (parameters == null)
        return template;
      // A property with no placeholder in the text leaves the text unchanged.
      foreach (PropertyInfo property in parameters.GetType().GetProperties())
        template = template.InjectSingleValue(property.Name, property.GetValue(parameters, null));
      return template;
    }
  }
}
