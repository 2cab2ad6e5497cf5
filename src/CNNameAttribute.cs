/*
 * Marks a serialized field with a display label and an optional range; the label-only constructor
 * leaves min and max at -1.
 */
using UnityEngine;

public class CNNameAttribute : PropertyAttribute
{
    public string label;
    public float min = -1f;
    public float max = -1f;
    public CNNameAttribute(string label = "")
    {
        this.label = label;
    }

    public CNNameAttribute(float min, float max, string label = "")
    {
        this.min = min;
        this.max = max;
        this.label = label;
    }
}
