// Stand-in for the game engine's audio (not the engine itself): clips hold their samples, and every sound
// started and stopped is kept in EngineLoop.HeardSounds instead of being played.
using System.Collections.Generic;
using System.IO;
using NAudio.Wave;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float[] data = new float[0];

        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }
        public float length => frequency == 0 ? 0 : (float)samples / frequency;

        /// <summary>
        /// The stream flag is ignored, and every sample is kept in data.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, data = new float[lengthSamples * channels] };

        public bool SetData(float[] values, int offsetSamples)
        {
            System.Array.Copy(values, 0, data, offsetSamples * channels, System.Math.Min(values.Length, data.Length - offsetSamples * channels));
            return true;
        }

        internal static AudioClip FromWav(string file)
        {
            using (var reader = new WaveFileReader(file))
            {
                ISampleProvider provider = reader.ToSampleProvider();
                var all = new List<float>();
                var buffer = new float[4096];
                int read;
                while ((read = provider.Read(buffer, 0, buffer.Length)) > 0)
                {
                    for (int i = 0; i < read; i++) all.Add(buffer[i]);
                }
                int channels = provider.WaveFormat.Channels;
                AudioClip clip = Create(Path.GetFileNameWithoutExtension(file), all.Count / channels, channels, provider.WaveFormat.SampleRate, false);
                clip.data = all.ToArray();
                return clip;
            }
        }
    }

    public sealed class HeardSound
    {
        public AudioClip clip;
        public float volume;
        public float startTime;
        public float stopTime = float.PositiveInfinity;
        public AudioSource source;

        public float EndTime => System.Math.Min(stopTime, startTime + clip.length);
    }

    public sealed class AudioSource : Behaviour
    {
        private HeardSound playing;

        public AudioClip clip;
        public float volume = 1;
        public bool loop;

        /// <summary>
        /// loop is never read, so isPlaying turns false once the clip's length has passed, unlike
        /// Unity, where a looping source keeps playing.
        /// </summary>
        public bool isPlaying => playing != null && Time.realtimeSinceStartup < playing.EndTime;

        public void Play()
        {
            Stop();
            playing = Hear(clip, volume);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1)
        {
            Hear(clip, volume * volumeScale);
        }

        public void Stop()
        {
            foreach (HeardSound sound in EngineLoop.HeardSounds)
            {
                if (sound.source == this && sound.stopTime > Time.realtimeSinceStartup) sound.stopTime = Time.realtimeSinceStartup;
            }
            playing = null;
        }

        private HeardSound Hear(AudioClip clip, float volume)
        {
            if (clip == null)
            {
                Debug.LogWarning("PlayOneShot was called with a null AudioClip.");
                return null;
            }
            var sound = new HeardSound { clip = clip, volume = volume, startTime = Time.realtimeSinceStartup, source = this };
            EngineLoop.HeardSounds.Add(sound);
            return sound;
        }

        private void OnDestroy() => Stop();
    }
}
