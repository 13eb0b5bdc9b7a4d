/*
 * Trigger that sets the static inside flag read by Game and Oxygen, switches the camera mode and
 * shows the wall while occupied.
 */
using UnityEngine;

public class Inside : MonoBehaviour
{
    public CameraTrack cam;
    public static bool inside;

    public GameObject wall;

    private void OnTriggerEnter(Collider coll)
    {
        cam.external = false;
        inside = true;
        wall.SetActive(true);
    }

    private void OnTriggerExit(Collider coll)
    {
        cam.external = true;
        inside = false;
        wall.SetActive(false);
    }
}
