/*
 * Marker attribute for fields that carries no data; one allowed per field.
 */
using System;
using UnityEngine;
[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
public class HideAttribute : PropertyAttribute
{
}
