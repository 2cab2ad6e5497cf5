// Stand-in for Unity's Camera (no Unity here): a plain pinhole (or orthographic) projection from the camera's transform onto the 1280x720 screen.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public bool orthographic;

        float aspect => (float)Screen.width / Screen.height;
        // Half-extents of the view at distance 1 (perspective) or in world units (orthographic, Unity's default size 5).
        float HalfH => orthographic ? 5 : (float)Math.Tan(fieldOfView * Math.PI / 360);

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float k = orthographic ? HalfH : HalfH * p.z;
            return new Vector3(p.x / (k * aspect) * 0.5f + 0.5f, p.y / k * 0.5f + 0.5f, p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float k = orthographic ? HalfH : HalfH * position.z;
            var p = new Vector3((position.x / Screen.width * 2 - 1) * k * aspect, (position.y / Screen.height * 2 - 1) * k, position.z);
            return transform.position + transform.rotation * p;
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            var origin = ScreenToWorldPoint(new Vector3(position.x, position.y, 0.3f)); // the near clip plane
            return new Ray(origin, orthographic ? transform.rotation * Vector3.forward : origin - transform.position);
        }
    }
}
