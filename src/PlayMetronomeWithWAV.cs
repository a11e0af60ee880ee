/*
 * Plays the high or low AudioClip on the injected Metronome's beat events through this object's
 * AudioSource. Awake adds the AudioSource if none is present.
 */
using UnityEngine;
using Zenject;

public class PlayMetronomeWithWAV : MonoBehaviour {

    private Metronome metronome;
    public AudioClip HighBeat;
    public AudioClip LowBeat;
    private AudioSource audioSource;

    [Inject]
    public void Inject(Metronome metronome)
    {
        this.metronome = metronome;
        metronome.OnHighBeat += OnHighBeat_Handler;
        metronome.OnLowBeat += OnLowBeat_Handler;

    }

    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
        if(audioSource == null)
        {
            audioSource = gameObject.AddComponent<AudioSource>();
        }
    }

    private void OnLowBeat_Handler()
    {
        // PlayOneShot lets a beat overlap the previous one rather than cutting it off. Each beat
        // plays at 0.8 volume scale.
        audioSource.PlayOneShot(LowBeat,0.8f);
    }

    private void OnHighBeat_Handler()
    {
        audioSource.PlayOneShot(HighBeat, 0.8f);
    }
}
