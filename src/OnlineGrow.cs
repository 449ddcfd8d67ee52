/*
 * Handles eating between networked fish, and their respawn or removal. Only the master client
 * reacts to collisions. When a fish of lower type touches one of higher type, eatf pulls the lower
 * fish into the other fish's "Spos" child, shrinks it and then calls destroyI. destroyI picks a
 * random spawn point from the FishSpawner and broadcasts Destroyme, so every client passes the
 * fish to SpawnFish with that same position. Other RPCs mark a fish dead or remove it locally on
 * every client.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OnlineGrow : Photon.MonoBehaviour {

    public int type;
    public bool smallFish;
    public bool mediumFish;
    public bool bigFish;
    public bool shark;
    bool master;
    public int hook;
    public float lerpSpeed;
    public bool dead;
    BoxCollider box;
    Vector3 post;
    Vector3 pos;
    public Animator anim;
    public GameObject Eat;
    public  CapsuleCollider capsul;
    private FishSpawner fishsp;


    IEnumerator destroydisconnect(int a)
    {
        // The first pass runs synchronously inside Start, so Eat and anim are set before any
        // collision reads ogg.Eat. The coroutine then restarts itself every 5 seconds.
        Eat = gameObject.transform.Find("Spos").gameObject;
        anim = gameObject.GetComponent<Animator>();
        post = transform.position;
        yield return new WaitForSeconds(5);
        pos = transform.position;
        StartCoroutine(destroydisconnect(1));
    }
	void Start () {
        fishsp = GameObject.Find("OnlineHandler").GetComponent<FishSpawner>();
        capsul = gameObject.GetComponent<CapsuleCollider>();
        StartCoroutine(destroydisconnect(1));
        box = gameObject.GetComponent<BoxCollider>();
        GameObject handlerObj = GameObject.Find("OnlineHandler");
        OnlineHandler handler = handlerObj.GetComponent<OnlineHandler>();
        master = handler.master;

	}


    public void destroyI()
    {

            // The integer Random.Range excludes its upper bound, so the index runs from 0 to Count
            // - 1.
            int RandomSpawn = Random.Range(0, fishsp.spawnl.Count);
            Vector3 temppos = fishsp.spawnl[RandomSpawn].transform.position;
            // The position is chosen once, here, and sent as an argument, so every client spawns
            // the fish at the same point. AllViaServer includes the sender.
            photonView.RPC("Destroyme", PhotonTargets.AllViaServer, temppos);
    }
    [PunRPC]
    public void Destroyme(Vector3 fpos)
    {
        fishsp.SpawnFish(gameObject,fpos);
    }

    [PunRPC]
    public void DestroyEffect()
    {
        if (box != null)
        {
            Destroy(box);
        }
        dead = true;
    }

    void delayDestroy()
    {
        // The buffered RPC also reaches clients that join later, so they remove the fish too; the
        // network destroy then removes the owner's instance.
        photonView.RPC("destroyothersf", PhotonTargets.AllBufferedViaServer);
        PhotonNetwork.Destroy(gameObject);
    }
    [PunRPC]
    public void destroyothersf()
    {

        Destroy(gameObject);
    }

    void shrink()
    {
        // Each frame closes a fraction of the remaining gap to zero, so the scale approaches 0
        // gradually. Below 0.05 the master destroys the fish, while other clients move it to x =
        // 1000, out of view.
        transform.localScale = Vector3.Lerp(transform.localScale, Vector3.zero, Time.deltaTime * (lerpSpeed / 360));
        if (transform.localScale.x < 0.05)
        {
            if (PhotonNetwork.isMasterClient)
            {
                delayDestroy();
            }
            else
            {
                Vector3 offscreen = transform.position;
                offscreen.x = 1000;
                transform.position = offscreen;
            }
        }
    }
    void OnCollisionEnter(Collision collider)
    {
        if (PhotonNetwork.isMasterClient)
        {
            if (collider.gameObject.tag == "fish")
            {
                OnlineGrow ogg = collider.gameObject.GetComponent<OnlineGrow>();
                CapsuleCollider cap = gameObject.GetComponent<CapsuleCollider>();
                FishLookAt fholook = gameObject.GetComponent<FishLookAt>();
                if (ogg != null)
                {
                    //YOU EAT
                    if (type > ogg.type)
                    {
                        // Any higher type stops this fish's FishLookAt.
                        fholook.stop = true;
                    }
                    // This case needs a type exactly 100 above the other fish's, and this fish
                    // must be at the higher z.
                    if (type == ogg.type + 100)
                    {
                        if (gameObject.transform.position.z > collider.gameObject.transform.position.z)
                        {
                            if (fholook.stop == false)
                            {
                                StartCoroutine(eatf(collider.gameObject, ogg.Eat, gameObject, cap, this));
                            }

                            fholook.stop = true;
                        }
                    }
                    //YOU GET EATED
                    if (type < ogg.type)
                    {
                        StartCoroutine(eatf(collider.gameObject, ogg.Eat, gameObject, cap, this));
                    }
                }
            }
        }
    }
    IEnumerator eatf(GameObject eater, GameObject mouth, GameObject fish, CapsuleCollider col, OnlineGrow og)
    {
        Animator anime = eater.GetComponent<Animator>();
        // Parenting makes the victim follow the eater while the animation plays.
        fish.transform.parent = eater.transform;
        Vector3 fishpos = fish.transform.position;
        Vector3 stscale = fish.transform.localScale;
        Vector3 endscale = new Vector3(stscale.x / 2, stscale.y / 2, stscale.z / 2);
        float starttime = Time.time;
        float place = 0;
        anime.SetInteger("eat", 1);
        while (place < 1f)
        {
            // Dividing by 0.2 makes each phase last 0.2 seconds; after 0.1 seconds place is 0.5.
            place = (Time.time - starttime) / .2f;
            fish.transform.position = Vector3.Lerp(fishpos, mouth.transform.position, place);
            fish.transform.localScale = Vector3.Lerp(stscale, endscale, place);

            yield return null;
        }

        // The victim's capsule is disabled after the first phase, so it stops causing further
        // collisions while it is being swallowed.
        col.enabled = false;
        anime.SetInteger("eat", -1);

        starttime = Time.time;
        fishpos = fish.transform.position;
        stscale = fish.transform.localScale;
        endscale = new Vector3(stscale.x / 2, stscale.y / 2, stscale.z / 2);
        place = 0;
        while (place < 1)
        {

            place = (Time.time - starttime) / .2f;
            fish.transform.position = Vector3.Lerp(fishpos, eater.transform.position, place);
            fish.transform.localScale = Vector3.Lerp(stscale, Vector3.zero, place);
            // The second phase is cut short: once place passes 0.5 (about 0.1 seconds), the scale
            // is forced to zero and the loop ends.
            if (place > 0.5f)
            {
                fish.transform.localScale = Vector3.zero;
                place = 1;
            }
            yield return null;
        }
        // Instead of being deleted, the eaten fish is handed back to the spawner through the
        // Destroyme RPC.
        og.destroyI();
        yield return new WaitForSeconds(1);
    }

}
