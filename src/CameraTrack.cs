/*
 * Drives a camera that either copies a fixed transform every frame or, in external mode, follows
 * the player from the far side of a point on the A–B segment that tracks the target's x position,
 * and plays a clip once.
 */
using UnityEngine;

public class CameraTrack : MonoBehaviour {
    public Transform pointA;
    public Transform pointB;
    public Transform trackAround;
    public Transform target;
    public float distance;
    public Vector3 startMarker;
    public float startTime;
    public float journeyLength;

    public Player player;
    public bool external;
    public Transform center;

    public Vector3 offset;
    public Transform fixedCamera;

    public AudioClip audioClip;
    public AudioSource listener;
    public float volume;

    public Transform face;
    public bool faceLook = false;
    public bool startAudio;
    
    public float speed = 1.0F;

    private void Start() {
        startMarker = transform.position;
        startTime = Time.time;

        if (player.way.Count > 0)
            journeyLength = Vector3.Distance(transform.position, player.way[0]);

        // Update aims at face rather than target while this stays true.
        faceLook = true;
    }

    void Update() {
        if (faceLook) {
            transform.LookAt(face.position);   
        }
        else {
            transform.LookAt(target.position);    
        }
        
        if (!external) {
            transform.position = fixedCamera.position;
        }
        else {
            if (!startAudio) {
                listener.PlayOneShot(audioClip);
                listener.volume = 0.7F;
                startAudio = true;
            }

            // Target's x progress from pointA toward pointB; e.g. A.x 0, B.x 10, target.x 4 gives
            // 0.4, and Lerp clamps it to 0..1.
            float distCovered = (pointA.position.x - target.position.x) / (pointA.position.x - pointB.position.x);
            trackAround.position = Vector3.Lerp(pointA.position, pointB.position, distCovered);

            center.position = trackAround.position;
            center.LookAt(player.transform.position);
            // Moving twice the distance puts center the same distance beyond the player.
            center.position += center.forward * Vector3.Distance(player.transform.position, center.transform.position) * 2f;

            // Covers 10% of the gap each frame, easing the camera in.
            transform.position = Vector3.Lerp(transform.position, center.position, 0.1f);

            if (Vector3.Distance(transform.position, player.transform.position) < 3f) {
                Debug.Log("Passou");
                // Pushes back by the shortfall: at 2 units, 1 unit.
                transform.position += Vector3.back * (3f - Vector3.Distance(transform.position, player.transform.position));
            }
        }
    }
}
