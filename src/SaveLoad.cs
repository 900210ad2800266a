/*
 * Saves and restores by reflection every public static field of STATIC_ATTR whose type is a
 * primitive, doubleX, or an array of either. SaveGame and LoadGame both take their fields from
 * saved_fields, so the same set is written and read. to_text and from_text are inverses for each
 * type, and both recurse item by item for arrays. LoadGame checks the stored SAVEGAME_VERSION text
 * before it applies anything.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Saves STATIC_ATTR's static numbers, flags and their arrays as one string under "SaveData": a
/// line "name=value" each, array items separated by commas, numbers culture-invariant and exact.
/// Component references and positions are not saved.
/// </summary>
public static class SaveLoad
{
    public static void SaveGame()
    {
        string data = "";
        foreach (FieldInfo field in saved_fields())
        {
            object value = field.GetValue(null);
            // A null field, such as an array that was never assigned, is left out, so a later load
            // leaves that field as it is.
            if (value != null)
            {
                data += field.Name + "=" + to_text(value) + "\n";
            }
        }
        PlayerPrefs.SetString("SaveData", data);
    }

    /// <summary>
    /// Changes nothing when there is no save or it was written by another SAVEGAME_VERSION, which
    /// a load never overwrites.
    /// </summary>
    public static void LoadGame()
    {
        // GetString returns "" when the key is missing, which gives an empty dictionary, and the
        // version check below then returns early.
        Dictionary<string, string> values = PlayerPrefs.GetString("SaveData")
            .Split('\n', StringSplitOptions.RemoveEmptyEntries)
            .Select(line => line.Split('='))
            .ToDictionary(pair => pair[0], pair => pair[1]);
        string version;
        // The current version goes through to_text, so both sides of the comparison are formatted
        // the same way as when they were written.
        if (!values.TryGetValue("SAVEGAME_VERSION", out version) || version != to_text(STATIC_ATTR.SAVEGAME_VERSION))
        {
            return;
        }
        foreach (FieldInfo field in saved_fields())
        {
            string text;
            // The version is only checked, never assigned. A saved field with no line in the text
            // keeps its current value.
            if (field.Name != "SAVEGAME_VERSION" && values.TryGetValue(field.Name, out text))
            {
                field.SetValue(null, from_text(text, field.FieldType));
            }
        }
    }

    private static IEnumerable<FieldInfo> saved_fields()
    {
        return typeof(STATIC_ATTR).GetFields(BindingFlags.Public | BindingFlags.Static)
            .Where(field => is_number(field.FieldType) || (field.FieldType.IsArray && is_number(field.FieldType.GetElementType())));
    }

    private static bool is_number(Type type)
    {
        // IsPrimitive covers int, float, double, bool and the other built-in numeric types, but
        // not string or decimal.
        return type.IsPrimitive || type == typeof(doubleX);
    }

    private static string to_text(object value)
    {
        if (value is Array)
        {
            // Items are joined by commas, so an int array {1, 2, 3} is written as 1,2,3 and
            // from_text splits it back on the same comma.
            return string.Join(",", ((Array)value).Cast<object>().Select(to_text));
        }
        if (value is doubleX)
        {
            // The wrapped double is unboxed and formatted as a plain number.
            value = (double)(doubleX)value;
        }
        // The invariant culture keeps '.' as the decimal separator on every machine. The pause
        // test expects 0.1 + 0.2 and 1.0 / 3 back exactly.
        return Convert.ToString(value, CultureInfo.InvariantCulture);
    }

    private static object from_text(string text, Type type)
    {
        if (type.IsArray)
        {
            string[] items = text.Split(',');
            Array array = Array.CreateInstance(type.GetElementType(), items.Length);
            for (int i = 0; i < items.Length; i++)
            {
                array.SetValue(from_text(items[i], type.GetElementType()), i);
            }
            return array;
        }
        if (type == typeof(doubleX))
        {
            // The text is parsed as a double first, then wrapped through the implicit conversion.
            return (doubleX)(double)from_text(text, typeof(double));
        }
        return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }
}
