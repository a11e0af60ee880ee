// Small working replacement for the RARE audio-listener recorder, written from this project's calls.
using System;
using NAudio.Wave;
using UnityEngine;

/// <summary>
/// Captures what the audio listener hears: every sound started through an AudioSource, mixed into a
/// 44100 Hz stereo 16-bit WAV file.
/// </summary>
public class RARE
{
    private const int Frequency = 44100;
    private const int Channels = 2;

    public static RARE Instance { get; } = new RARE();

    private float captureStart;

    public void StartAudioListenerRecording()
    {
        captureStart = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Ends the capture and writes it to file; a null file writes nothing. The callbacks are not called.
    /// </summary>
    public void StopAudioListenerRecording(string file, Action<string> onSaved, Action<float> onProgress)
    {
        float captureStop = Time.realtimeSinceStartup;
        if (file == null) return;

        float[] mix = new float[(int)((captureStop - captureStart) * Frequency) * Channels];
        foreach (HeardSound sound in EngineLoop.HeardSounds)
        {
            if (sound.clip != null) Add(sound, mix, Math.Min(sound.stopTime, captureStop));
        }
        for (int i = 0; i < mix.Length; i++) mix[i] = Math.Clamp(mix[i], -1f, 1f);

        using (var writer = new WaveFileWriter(file, new WaveFormat(Frequency, 16, Channels)))
        {
            writer.WriteSamples(mix, 0, mix.Length);
        }
    }

    /// <summary>
    /// Adds the sound's samples heard between the capture start and until, resampled by nearest frame.
    /// </summary>
    private void Add(HeardSound sound, float[] mix, double until)
    {
        AudioClip clip = sound.clip;
        int frames = mix.Length / Channels;
        int first = (int)Math.Ceiling((Math.Max(sound.startTime, captureStart) - captureStart) * Frequency);
        for (int frame = first; frame < frames; frame++)
        {
            double time = captureStart + (double)frame / Frequency;
            if (time >= until) break;
            int source = (int)((time - sound.startTime) * clip.frequency);
            if (source >= clip.samples) break;
            for (int channel = 0; channel < Channels; channel++)
            {
                mix[frame * Channels + channel] += clip.data[source * clip.channels + Math.Min(channel, clip.channels - 1)] * sound.volume;
            }
        }
    }
}
