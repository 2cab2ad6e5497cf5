using UnityEngine;

/// <summary>
/// Component with empty Start and Update; it carries no behaviour of its own yet.
/// </summary>
public class OpenBox : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
