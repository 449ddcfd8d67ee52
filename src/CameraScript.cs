/*
 * Keeps the camera's starting rotation, shows one of ten bars, and moves between two modes. fishon
 * makes it chase a fish within z and y limits. fishout makes it glide back to its start position
 * over about half a second.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour
{

    public GameObject one;
    public GameObject two;
    public GameObject three;
    public GameObject four;
    public GameObject five;
    public GameObject six;
    public GameObject seven;
    public GameObject eight;
    public GameObject nighn;
    public GameObject ten;
    public float zstop;
    public float ystopup;
    public float ystopdown;
    private Vector3 startpos;
    private Vector3 target;
    private Vector3 source;
    public float speed;
    private float lerptime;
    private bool lerp;
    private bool lerplocal;
    private Quaternion startrot;
    private Transform fisht;
    private GameObject[] bars;

    // Use this for initialization
    void Start()
    {
        // Slot 0 is left empty so that active(i) takes 1 to 10; active(0) hides every bar.
        bars = new GameObject[11];
        bars[1] = one;
        bars[2] = two;
        bars[3] = three;
        bars[4] = four;
        bars[5] = five;
        bars[6] = six;
        bars[7] = seven;
        bars[8] = eight;
        bars[9] = nighn;
        bars[10] = ten;
        startpos = transform.position;
        startrot = transform.rotation;
    }

    public void active(int i)
    {

        foreach (GameObject k in bars)
        {
            if (k != bars[i] && k != null)
            {
                k.SetActive(false);
            }
            else if (k != null)
                k.SetActive(true);
        }
    }


    // Update is called once per frame
    void Update()
    {
        // The rotation is restored every frame, so nothing else can tilt the camera for long.
        if (transform.rotation != startrot)
        {
            transform.rotation = startrot;
        }
        if (lerp)
        {
            // Returning takes 0.5 seconds, but perc passes 0.9 after 0.45 seconds, and the camera
            // then snaps to the start position.
            float perc = (Time.time - lerptime) / .5f;
            transform.position = Vector3.Lerp(source, target, perc);
            if (perc > .9f)
            {
                transform.position = target;
                lerp = false;
            }

        }

        if (lerplocal)
        {
            // lerptime is reset every frame below, so perc is only deltaTime/speed. With speed 0.5
            // and a 0.02-second frame, the camera covers 4% of the remaining gap each frame,
            // easing toward the fish.
            float perc = (Time.time - lerptime) / speed;
            transform.position = Vector3.Lerp(source, target, perc);

            if (fisht != null)
            {
                source = transform.position;
                target = fisht.position;
                // Depth is pinned at x 12.6, whatever the fish's x.
                target.x = 12.6f;
                lerptime = Time.time;
                // Past either z limit, the camera keeps its current z instead of clamping, so it
                // stops moving sideways.
                if (target.z < -zstop)
                {
                    target.z = transform.position.z;
                }
                if (target.z > zstop)
                {
                    target.z = transform.position.z;
                }
                if (target.y < ystopdown)
                {
                    target.y = ystopdown;
                }
                if (target.y > ystopup)
                {
                    target.y = ystopup;
                }
            }
            else
            {
                // If the fish is destroyed, following stops and the camera stays where it is.
                lerplocal = false;
            }

        }

    }

    /// <summary>
    /// Starts the chase from wherever the camera is and cancels any return that is in progress.
    /// </summary>
    public void fishon(GameObject fish)
    {
        fisht = fish.transform;
        lerptime = Time.time;
        lerplocal = true;
        lerp = false;
        source = transform.position;
        target = new Vector3(transform.position.x, fish.transform.position.y, fish.transform.position.z);
    }

    public void fishout()
    {
        lerptime = Time.time;
        lerplocal = false;
        lerp = true;
        source = transform.position;
        target = startpos;
    }
}
