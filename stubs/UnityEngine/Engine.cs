// Stand-in for the Unity engine's player loop: one static scene, run a frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static float time;
        internal static int frame;

        // One frame: Start for new behaviours, then FixedUpdate, Update and the coroutines that are due.
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime * Time.timeScale;
            time += Time.deltaTime;
            frame++;
            ForEachBehaviour(b => { if (!b.started) { b.started = true; b.Call("Start"); } });
            // FixedUpdate runs once per Step with the frame's deltaTime, unlike Unity, which runs
            // it on its own fixed timestep, zero or more times per frame.
            ForEachBehaviour(b => { if (b.started) b.Call("FixedUpdate"); });
            ForEachBehaviour(b => { if (b.started) b.Call("Update"); });
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutines.Contains(coroutine) && frame > coroutine.frame && time >= coroutine.resumeAt)
                {
                    coroutine.Advance();
                }
            }
        }

        // Empties the scene for the next run.
        public static void Reset()
        {
            objects.Clear();
            coroutines.Clear();
            time = 0;
            frame = 0;
            Time.timeScale = 1;
            Application.loadedLevelName = null;
        }

        static void ForEachBehaviour(Action<Behaviour> call)
        {
            foreach (GameObject gameObject in objects.ToArray())
            {
                foreach (Behaviour behaviour in gameObject.components.OfType<Behaviour>().ToArray())
                {
                    if (gameObject.activeSelf && behaviour.enabled)
                    {
                        call(behaviour);
                    }
                }
            }
        }

        internal class Coroutine
        {
            internal MonoBehaviour owner;
            internal IEnumerator routine;
            internal int frame;
            internal float resumeAt;

            internal void Advance()
            {
                if (!routine.MoveNext())
                {
                    coroutines.Remove(this);
                    return;
                }
                frame = Engine.frame;
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                resumeAt = time + (wait == null ? 0 : wait.seconds);
            }
        }
    }
}
