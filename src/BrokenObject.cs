using UnityEngine;

/// <summary>
/// Empty component; its presence on an object adds no behaviour.
/// </summary>
public class BrokenObject : MonoBehaviour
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
