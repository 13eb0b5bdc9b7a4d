/*
 * Lets a body that enters the trigger slide along a rail between pointA and pointB. OnTriggerEnter
 * makes it kinematic and records where it touched, then Update moves it with the A and D keys
 * until Return releases it.
 */
using UnityEngine;

public class Handrail : MonoBehaviour
{
    public Transform pointA;
    public Transform pointB;
    public Transform pointA2;
    public Transform pointB2;
    public Transform lookPoint;
    public bool grab;
    public float position;
    public GameObject player;
    public Transform grabPoint;
    public Animator anim;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if(grab)
        {
            if(Input.GetKey(KeyCode.A))
            {
                // At 0.1 per second, crossing the whole rail from 0 to 1 takes 10 seconds of
                // holding A.
                position += (Time.deltaTime * 0.1f);
                anim.SetFloat("Direction", -3);
                anim.Play("Walk");
                if (position >= 1)
                {
                    position = 1;
                }
            }
            else if (Input.GetKey(KeyCode.D))
            {
                position -= (Time.deltaTime * 0.1f);
                anim.SetFloat("Direction", 3);
                anim.Play("Walk");
                if (position <= 0)
                {
                    position = 0;
                }
            }
            else
            {
                anim.SetFloat("Direction", 0);
                anim.Play("Walk");
            }

            // Releasing restores physics, but the position writes below still run this frame.
            if(Input.GetKey(KeyCode.Return))
            {
                grab = false;
                player.GetComponent<Rigidbody>().isKinematic = false;
                anim.SetBool("free", true);
                anim.SetFloat("Direction", 1);
            }

            // The rail point and a parallel look point share the same fraction, so the body faces
            // matching spots on both rails.
            grabPoint.transform.position = Vector3.Lerp(pointA.position, pointB.position, position);
            lookPoint.transform.position = Vector3.Lerp(pointA2.position, pointB2.position, position);
            player.transform.position = grabPoint.transform.position;
            player.transform.LookAt(lookPoint.transform.position);
        }
    }

    private void OnTriggerEnter(Collider coll)
    {
        grab = true;
        anim.SetBool("free", false);
        // The starting fraction is the distance from pointA over the rail length, e.g. 2 units
        // along an 8-unit rail gives 0.25.
        position = Vector3.Distance(pointA.position, coll.gameObject.transform.position) 
                / Vector3.Distance(pointA.position, pointB.position);
        Debug.Log("Touch");

        coll.gameObject.transform.position = Vector3.Lerp(pointA.position, pointB.position,
            position);
        coll.gameObject.GetComponent<Rigidbody>().isKinematic = true;
        player = coll.gameObject;
    }
}
