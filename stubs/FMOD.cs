// Stand-in for FMOD Studio and its Unity integration, the audio device: nothing is played. Each
// start and one-shot logs one line with the event path and the pitch; a VCA keeps its volume.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FMOD.Studio
{
    public enum STOP_MODE { ALLOWFADEOUT, IMMEDIATE }

    public class EventInstance
    {
        readonly string path;
        float pitch = 1;
        internal EventInstance(string path) { this.path = path; }

        public void setPitch(float value) => pitch = value;
        public void start() => Debug.Log($"sound {path} pitch {pitch:0.00}");
        public void stop(STOP_MODE mode) { }
        public void release() { }
    }

    public class VCA
    {
        float volume = 1;
        public void setVolume(float value) => volume = value;
        public void getVolume(out float value) => value = volume;
    }
}

namespace FMODUnity
{
    using FMOD.Studio;

    [AttributeUsage(AttributeTargets.Field)]
    public class EventRefAttribute : Attribute { }

    public static class RuntimeManager
    {
        static readonly Dictionary<string, VCA> vcas = new Dictionary<string, VCA>();

        public static EventInstance CreateInstance(string path) => new EventInstance(path);
        public static void PlayOneShot(string path) => new EventInstance(path).start();

        public static VCA GetVCA(string path)
        {
            if (!vcas.TryGetValue(path, out var vca)) vcas[path] = vca = new VCA();
            return vca;
        }
    }
}
