/*
 * Like the single-bool attribute but stores several bool names, which the params list takes
 * directly after the flag.
 */
using UnityEngine;

[System.AttributeUsage(System.AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
public class VisibilityWithBoolsAttribute : PropertyAttribute
{
    public bool isShowWithTrue;
    public string[] boolNames;
    /// <summary>
    /// Passing no names gives an empty array, not null.
    /// </summary>
    public VisibilityWithBoolsAttribute(bool isShowWithTrue, params string[] boolNames)
    {
        this.isShowWithTrue = isShowWithTrue;
        this.boolNames = boolNames;
    }
}
