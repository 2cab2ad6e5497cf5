/*
 * Stores, for a field, the name of a bool member and whether true means the field is shown; it
 * holds only data.
 */
using UnityEngine;

[System.AttributeUsage(System.AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
public class VisibilityWithBoolAttribute : PropertyAttribute
{
    public string boolName;
    public bool isShowWithTrue;
    public VisibilityWithBoolAttribute(string boolName, bool isShowWithTrue)
    {
        this.boolName = boolName;
        this.isShowWithTrue = isShowWithTrue;
    }
}
