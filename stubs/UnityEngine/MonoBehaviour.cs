// Stand-in for the Unity engine (UnityEngine): MonoBehaviour, scripts with coroutines.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        // Runs the coroutine at once up to its first yield, then on the frames that it waits for.
        public void StartCoroutine(IEnumerator routine)
        {
            EngineLoop.startCoroutine(this, routine);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public sealed class SerializeField : System.Attribute
    {
    }
}
