/*
 * Plays one-shot sounds on a single audio source: the gun clip on shooting, and on each foot
 * strike a random clip from sandSteps, both at a third of AudioManager.effectsVolume.
 */
using UnityEngine;

public class NetworkPlayerSounds : MonoBehaviour
{
    public AudioSource footAudioSource;

    // Audios for foot steps and shooting
    public AudioClip[] woodSteps;
    public AudioClip[] metalSteps;
    public AudioClip[] concreteSteps;
    public AudioClip[] sandSteps;

    //Gun sounds
    public AudioClip m4ShootingSound;

    Transform transformCache;

    public LayerMask hitLayer;
    string cTag;
    RaycastHit hitInfo;

    float volume = 0.5f;

    void Start()
    {
        transformCache = transform;
    }

    public void OnShooting()
    {
        footAudioSource.PlayOneShot(m4ShootingSound, AudioManager.effectsVolume / 3);
    }

    public void OnFootStrike()
    {
        //Not at start
        if (Time.time < 0.5f)
        {
            return;
        }

        volume = 1;

        footAudioSource.PlayOneShot
            (GetAudio(), AudioManager.effectsVolume / 3);

    }

    AudioClip GetAudio()
    {
        volume = 1;

        // Random.Range with int bounds excludes the maximum, so with 4 clips the index is 0 to 3.
        return sandSteps[Random.Range(0, sandSteps.Length)];
    }
}
