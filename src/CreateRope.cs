using UnityEngine;

/// <summary>
/// Holds a rope prefab but does nothing with it.
/// </summary>
public class CreateRope : MonoBehaviour
{
    public GameObject ropePrefab;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
