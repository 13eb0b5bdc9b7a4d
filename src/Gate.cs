/*
 * Plays the gate's Open animation while the player is within 7 units and Close otherwise, with the
 * clip sounding once per change.
 */
using UnityEngine;

public class Gate : MonoBehaviour
{
    public Player player;
    public Animator gateAnim;

    public AudioSource source;
    public AudioClip clip;
    public bool opened;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public float time;
    // Update is called once per frame
    void Update()
    {
        if(Vector3.Distance(transform.position, player.transform.position) < 7)
        {
            gateAnim.Play("Open");
            // The opened flag limits the sound to the frame the state changes, while Play runs
            // every frame.
            if(!opened)
            {
                source.PlayOneShot(clip);
                opened = true;
            }
        }
        else
        {
            if (opened)
            {
                source.PlayOneShot(clip);
                opened = false;
            }
            gateAnim.Play("Close");
        }
    }
}
