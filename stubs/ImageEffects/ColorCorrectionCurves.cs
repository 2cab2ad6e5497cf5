// Stand-in for Unity Standard Assets' ColorCorrectionCurves image effect: holds its saturation, renders nothing.
namespace UnityStandardAssets.ImageEffects
{
    public class ColorCorrectionCurves : UnityEngine.MonoBehaviour
    {
        public float saturation = 1;
    }
}
