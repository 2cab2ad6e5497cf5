using UnityEngine;

/// <summary>
/// Holds a scoreFa reference. None of its lifecycle methods do any work.
/// </summary>
public class ScoreEvent : MonoBehaviour
{
    public Transform scoreFa;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnEnable()
    {
    }
}
