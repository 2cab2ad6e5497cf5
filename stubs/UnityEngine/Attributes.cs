// Stand-in for Unity's inspector attributes and Gizmos (no Unity here): markers only; gizmo drawing does nothing.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Attributes here drop their arguments and Gizmos draw nothing, unlike Unity's inspector and
    /// Scene view.
    /// </summary>
    public abstract class PropertyAttribute : Attribute { }
    public class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
    public class TooltipAttribute : PropertyAttribute { public TooltipAttribute(string tooltip) { } }
    public class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute { public RequireComponent(Type requiredComponent) { } }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }
}
