/*
 * Repair point: while the hands are within 1.5 units, holding E fills a bar over timeMax seconds.
 * Completing it hides the spark, plays a sound and adds one to Game.fixeds, which ends the game at
 * 4.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopUp : MonoBehaviour
{
    public GameObject camera;
    public GameObject playerHands;
    public GameObject image;
    public float timeToFix;
    public float timeMax;
    public Image bar;
    public GameObject spark;
    public bool fix;

    public AudioSource source;
    public AudioClip clip;
    // Start is called before the first frame update
    public void Start()
    {
        timeToFix = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if(!fix)
        {
            image.transform.LookAt(camera.transform);
            if (Vector3.Distance(transform.position, playerHands.transform.position) < 1.5)
            {
                image.SetActive(true);
                if (Input.GetKey(KeyCode.E))
                {
                    timeToFix += Time.deltaTime;
                }
                else
                {
                    // Releasing E loses all progress.
                    timeToFix = 0;
                }

                bar.fillAmount = (timeToFix / timeMax);

                // Finishing needs the ratio past 1, so E must be held slightly longer than
                // timeMax, and fix stops further updates.
                if ((timeToFix / timeMax) > 1)
                {
                    spark.SetActive(false);
                    image.SetActive(false);
                    fix = true;
                    Game.fixeds += 1;
                    source.PlayOneShot(clip);
                }
            }
            else
            {
                image.SetActive(false);
            }
        }
    }
}
