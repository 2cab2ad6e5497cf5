/*
 * Empty MonoBehaviour component with no fields or methods; it does nothing.
 */
using UnityEngine;
using DG.Tweening;
public class AnimationPath : MonoBehaviour
{
    
}
