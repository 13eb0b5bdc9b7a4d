/*
 * Drains oxygen by one unit per second and shows the fraction left through the bar's width and
 * color and an animator speed. It refills fully while Inside.inside holds, and at zero it sets the
 * static dead flag and shows the death panel.
 */
using UnityEngine;

public class Oxygen : MonoBehaviour
{
    public Transform lightBar;
    public float oxygen;
    public float max;

    public Renderer bar;
    public Color A;
    public Color B;
    public Color C;

    public Animator anim;

    public Light light1;
    public Light light2;
    public Animator deadPanel;
    public static bool dead;
    // Start is called before the first frame update
    void Start()
    {
        oxygen = max;
        dead = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (oxygen <= 0)
        {
            lightBar.transform.localScale = Vector3.zero;
            anim.transform.localScale = Vector3.zero;
            oxygen = 0;
            dead = true;
            light1.intensity = 0;
            light2.intensity = 0;
            deadPanel.Play("DeadActive");
            if(Input.GetKey(KeyCode.Return))
            {
                // Return reloads the current scene.
                Application.LoadLevel(Application.loadedLevel);
            }
        }
        else
        {
            oxygen -= Time.deltaTime;
            lightBar.transform.localScale = Vector3.right * oxygen / max + Vector3.up + Vector3.forward;
            // At half oxygen the color is midway between B and A.
            C = Color.Lerp(B, A, oxygen / max);
            bar.material.color = C;
            bar.material.SetColor("_EmissionColor", C);
            // Velocity goes from 6 when full to 5 when empty.
            anim.SetFloat("Velocity", 5f+(oxygen / max));
            if (Inside.inside)
            {
                oxygen = max;
            }   
        }
    }
}
