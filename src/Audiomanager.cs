using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Audiomanager : MonoBehaviour
{
    private AudioSource bgAs;

    // Start is called before the first frame update
    void Start()
    {
        // Requires an AudioSource with a clip on this GameObject.
        bgAs = GetComponent<AudioSource>();
        StartCoroutine(playBgSound());
    }

    // Update is called once per frame
    void Update()
    {

    }



    IEnumerator playBgSound()
    {
        bgAs.Play();
        // Waits one clip length in scaled game time, then replays.
        yield return new WaitForSeconds(bgAs.clip.length);
        StartCoroutine(playBgSound());
    }


}
