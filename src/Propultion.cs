/*
 * Thruster: while its key is held and the game is neither paused nor over, it pushes the bag along
 * this object's forward direction at its own position and turns on particle emission and the
 * sound.
 */
using UnityEngine;

public class Propultion : MonoBehaviour
{
    public Rigidbody bag;
    public KeyCode input;
    public float force;
    public ParticleSystem [] particle;

    public AudioSource source;
    public AudioClip clip;

    void FixedUpdate()
    {
        if(Input.GetKey(input) && !Oxygen.dead && !Game.pause)
        {
            bag.AddForceAtPosition(transform.forward * force, transform.position);
            if(!source.isPlaying)
            {
                source.Play();
            }
            for (int a = 0; a < particle.Length; a++)
            {
                var e = particle[a].emission;
                e.enabled = true;
            }
        }
        else
        {
            for (int a = 0; a < particle.Length; a++)
            {
                var e = particle[a].emission;
                e.enabled = false;
            }
        }

        // Once dead, drag is zeroed so the bag keeps drifting.
        if(Oxygen.dead)
        {
            bag.angularDrag = 0;
            bag.drag = 0;
        }
    }
}
