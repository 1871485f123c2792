/*
 * Plays the attached sound and movie together and loads the CameraTests scene once the movie is no
 * longer playing; the main texture must be a MovieTexture for the casts.
 */
using UnityEngine;

public class EndingPlay : MonoBehaviour
{
    private bool started;

    private void Start()
    {
        audio.Play();
        ((MovieTexture) renderer.material.mainTexture).Play();
    }

    private void Update()
    {
        if (!((MovieTexture) renderer.material.mainTexture).isPlaying)
        {
            Application.LoadLevel("CameraTests");
        }
    }
}
