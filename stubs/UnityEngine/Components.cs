// Stand-in for the Unity engine's navigation, animation, audio, light and scene loading: no navmesh, no rendering,
// no sound. Each keeps the state that the scripts set so that a run or a test can read it back.
using System.Collections.Generic;

namespace UnityEngine
{
    // There is no navmesh: while not stopped, the agent walks in a straight line toward destination.
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        Vector3 target;
        bool hasPath, stopped;

        public Vector3 destination
        {
            get { return hasPath ? target : transform.position; }
            set { target = value; hasPath = true; }
        }

        public float remainingDistance { get { return Vector3.Distance(transform.position, destination); } }

        public void Stop()
        {
            stopped = true;
        }

        public void Resume()
        {
            stopped = false;
        }

        void Update()
        {
            if (stopped || remainingDistance <= stoppingDistance)
            {
                return;
            }
            Vector3 way = destination - transform.position;
            transform.LookAt(transform.position + new Vector3(way.x, 0, way.z));
            float step = speed * Time.deltaTime;
            transform.position = step >= way.magnitude ? destination : transform.position + way.normalized * step;
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetInteger(string name, int value) { integers[name] = value; }
        public int GetInteger(string name) { return integers.GetValueOrDefault(name); }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.GetValueOrDefault(name); }

        // No animation is played.
        public void Play(int stateNameHash)
        {
        }
    }

    public class AudioClip : Object
    {
    }

    // No sound: playedClips records each clip played, in order.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying { get; private set; }
        public readonly List<AudioClip> playedClips = new List<AudioClip>();

        public void Play()
        {
            isPlaying = true;
            playedClips.Add(clip);
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            playedClips.Add(clip);
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    // No scene is loaded: the name asked for is kept and logged.
    public static class Application
    {
        public static string loadedLevelName;

        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
            Debug.Log("LoadLevel " + name);
        }
    }
}
