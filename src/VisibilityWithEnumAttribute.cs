/*
 * Stores, for a field, an enum member's name, a flag for showing on equality, and integer indexes
 * to compare against.
 */
using UnityEngine;

[System.AttributeUsage(System.AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
public class VisibilityWithEnumAttribute : PropertyAttribute
{
    public string enumName;
    public bool isShowWithEqual;
    public int[] enumIndexs;
    /// <summary>
    /// The indexes are plain ints, and passing none gives an empty array.
    /// </summary>
    public VisibilityWithEnumAttribute(string enumName, bool isShowWithEqual, params int[] enumIndexs)
    {
        this.enumName = enumName;
        this.isShowWithEqual = isShowWithEqual;
        this.enumIndexs = enumIndexs;
    }
}
