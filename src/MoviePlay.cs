/*
 * Keeps the movie hidden and silent until any key, then plays both and loads the Tutorial scene
 * once the movie ends; started keeps that check from firing before the first key.
 */
using UnityEngine;

public class MoviePlay : MonoBehaviour
{
    private bool started;

    private void Start()
    {
        renderer.enabled = false;
        audio.enabled = false;
    }

    private void Update()
    {
        if (Input.anyKeyDown)
        {
            renderer.enabled = true;
            audio.enabled = true;
            audio.Play();
            ((MovieTexture)renderer.material.mainTexture).Play();
            started = true;
        }
        if (!((MovieTexture)renderer.material.mainTexture).isPlaying && started)
        {
            Application.LoadLevel("Tutorial");
        }
    }
}
