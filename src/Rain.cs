/*
 * Runs an endless weather cycle: Schedule waits 20 to 70 s while dry or 10 to 20 s while wet, then
 * starts a coroutine that ramps intensity up or down, tells every bot by message, flips isRaining
 * and calls Schedule again. Update maps intensity to particle emission and sound volume.
 */
using System.Collections;
using UnityEngine;

public class Rain : MonoBehaviour
{
    public float intensity;
    public bool isRaining;

    private static Rain _instance;

    private void Start()
    {
        StartCoroutine("Schedule");
    }

    public static Rain Instance { get { return _instance; } }

    private void Awake()
    {
        _instance = this;
    }

    private void Update()
    {
        // Full intensity gives 200 particles per second and full volume.
        particleSystem.emissionRate = intensity*200;
        audio.volume = intensity;
    }

    private IEnumerator StopRain()
    {
        while (intensity > 0)
        {
            intensity -= Time.deltaTime*0.2f;
            yield return null;
        }
        var bots = FindObjectsOfType<Bot>();
        foreach (var bot in bots)
        {
            bot.SendMessage("RainStopped");
        }
        isRaining = false;
        StartCoroutine(Schedule());
    }

    private IEnumerator StartRain()
    {
        // A target of 0.8 is reached after about 8 s at 0.1 per second; stopping falls at 0.2 per
        // second.
        float targetIntensity = Random.value*0.5f + 0.5f;
        while (intensity < targetIntensity)
        {
            intensity += Time.deltaTime*0.1f;
            yield return null;
        }
        var bots = FindObjectsOfType<Bot>();
        foreach (var bot in bots)
        {
            bot.SendMessage("RainStarted", SendMessageOptions.DontRequireReceiver);
        }
        isRaining = true;
        StartCoroutine(Schedule());
    }

    private IEnumerator Schedule()
    {
        if (isRaining)
        {
            yield return new WaitForSeconds(10 + Random.value*10);
            StartCoroutine(StopRain());
        }
        else
        {
            yield return new WaitForSeconds(20 + Random.value*50);
            StartCoroutine(StartRain());
        }
    }
}
