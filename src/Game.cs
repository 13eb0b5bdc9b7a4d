/*
 * Runs the switch from title to play and the ending. The static pause and fixeds values are shared
 * with other scripts, and once fixeds reaches 4 while Inside.inside holds, the gate closes and
 * GameOver plays.
 */
using UnityEngine;

public class Game : MonoBehaviour
{
    public static bool pause;

    public Animator credits;
    public GameObject tittle;
    public Animator fixe;

    public static int fixeds;

    public Gate gate;
    public Inside inside;

    public Animator endAnim;

    // Start is called before the first frame update
    void Start()
    {
        pause = true;
        fixeds = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // Return is ignored during the first 4 seconds.
        if(pause && Input.GetKeyDown(KeyCode.Return) && Time.time > 4)
        {
            pause = false;
            tittle.SetActive(false);
            fixe.Play("fixedStart");
            credits.Play("Credits");
        }
        if(fixeds >= 4 && Inside.inside)
        {
            gate.gateAnim.Play("Close");
            endAnim.Play("GameOver");
        }
    }
}
