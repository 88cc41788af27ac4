// Stand-in for Unity's MonoBehaviour: calls the script's private Start once before its first Update,
// then Update once a frame, and runs the coroutines it starts by name after the frame's Update.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour
    {
        private bool started;
        private List<Coroutine> coroutines = new List<Coroutine>();

        private class Coroutine
        {
            public IEnumerator routine;
            public double wake;
            public int frame;
        }

        // Runs the coroutine at once up to its first yield.
        public void StartCoroutine(string methodName)
        {
            var coroutine = new Coroutine { routine = (IEnumerator)Call(methodName) };
            if (Resume(coroutine))
            {
                coroutines.Add(coroutine);
            }
        }

        internal void Frame()
        {
            if (!started)
            {
                started = true;
                Call("Start");
            }

            Call("Update");
            // Coroutines started while these run are kept for the next frame.
            foreach (var coroutine in coroutines.ToArray())
            {
                if (Engine.frame > coroutine.frame && Engine.time >= coroutine.wake && !Resume(coroutine))
                {
                    coroutines.Remove(coroutine);
                }
            }
        }

        // Steps the coroutine to its next yield; WaitForSeconds sets when it wakes, anything else
        // wakes it on the next frame.
        private bool Resume(Coroutine coroutine)
        {
            if (!coroutine.routine.MoveNext())
            {
                return false;
            }

            var wait = coroutine.routine.Current as WaitForSeconds;
            coroutine.wake = Engine.time + (wait == null ? 0 : wait.seconds);
            coroutine.frame = Engine.frame;
            return true;
        }

        private object Call(string methodName)
        {
            return GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null);
        }
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
