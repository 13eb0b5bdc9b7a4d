using System.Collections.Generic;
using UnityEngine;

public class Player : MonoBehaviour
{
    public List<Vector3> way;
    // Start is called before the first frame update
    void Start()
    {
        // Seeds the trail so way is never empty when Update reads its last entry.
        way.Add(transform.position);
    }

    // Update is called once per frame
    void Update()
    {
        // A new point is recorded every time the player is over 4 units from the last one.
        if(Vector3.Distance(way[way.Count-1], transform.position) > 4)
        {
            way.Add(transform.position);
        }
    }
}
