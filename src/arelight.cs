using UnityEngine;

/// <summary>
/// This behaviour is empty and does nothing when attached.
/// </summary>
public class arelight : MonoBehaviour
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
