/*
 * Builds a chain of ten rope segments joined by ConfigurableJoints from the fix body to the
 * player, then draws a line through all of them each frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class Line : MonoBehaviour
{
    public LineRenderer line;
    public List<GameObject> objects;
    public GameObject ropePrefab;
    public Rigidbody fix;
    public ConfigurableJoint previous;

    public GameObject player;
    // Start is called before the first frame update
    void Start()
    {
        objects.Clear();
        for (int a = 0; a < 10; a++)
        {
            // Segments are spread by the sine and cosine of the index around the origin, with a
            // tiny forward offset.
            Vector3 target = transform.position + transform.forward * 0.001f * a + Vector3.right * Mathf.Sin(a) + Vector3.up * Mathf.Cos(a);
            GameObject rope = Instantiate(ropePrefab, target, Quaternion.identity);
            objects.Add(rope);
            if (a == 0)
            {
                rope.GetComponent<ConfigurableJoint>().connectedBody = fix;
                previous = rope.GetComponent<ConfigurableJoint>();
            }
            else
            {
                rope.GetComponent<ConfigurableJoint>().connectedBody = previous.gameObject.GetComponent<Rigidbody>();
                previous = rope.GetComponent<ConfigurableJoint>();
            }
        }
        // The player hangs on the last segment and is added to the list, so the line has eleven
        // points.
        player.GetComponent<ConfigurableJoint>().connectedBody = previous.gameObject.GetComponent<Rigidbody>();
        objects.Add(player);
    }

    // Update is called once per frame
    void Update()
    {
        for(int a = 0; a < objects.Count; a++)
        {
            Debug.Log(a);
            line.SetPosition(a, objects[a].transform.position);
        }
    }
}
