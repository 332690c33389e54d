/*
 * Plays either crying or intrigue while stopping the other; a sound already playing keeps running
 * instead of restarting.
 */
using UnityEngine;

public class CryingController : MonoBehaviour
{
    public AudioSource crying;
    public AudioSource intrigue;

    public void StartCrying()
    {
        Switch(crying, intrigue);
    }

    public void StartIntrige()
    {
        Switch(intrigue, crying);
    }

    public void StopCrying()
    {
        crying.Stop();
        intrigue.Stop();
    }

    void Switch(AudioSource toPlay, AudioSource toStop)
    {
        toStop.Stop();
        if (!toPlay.isPlaying)
        {
            toPlay.Play();
        }
    }
}
