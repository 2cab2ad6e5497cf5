using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Xml;
using UnityEngine;

/// <summary>
/// Reads a config table from an XML TextAsset in Resources. Each element under the root is one row;
/// each attribute sets the public field of T with the same name (int, float or string, invariant
/// culture). Fields without an attribute keep their defaults.
/// </summary>
public static class ReadXML<T> where T : new()
{
    public static List<T> ReadElements(string resourcePath)
    {
        List<T> rows = new List<T>();
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(Resources.Load<TextAsset>(resourcePath).text);
        foreach (XmlElement element in doc.DocumentElement.SelectNodes("*"))
        {
            T row = new T();
            foreach (XmlAttribute attr in element.Attributes)
            {
                // An attribute with no matching field throws, so a misspelt column is not skipped.
                FieldInfo field = typeof(T).GetField(attr.Name);
                field.SetValue(row, Convert.ChangeType(attr.Value, field.FieldType, CultureInfo.InvariantCulture));
            }
            rows.Add(row);
        }
        return rows;
    }
}
