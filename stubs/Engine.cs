// Stand-in for the host's part of Unity: its player loop, and fields filled as a scene file would. Not Unity.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;

namespace UnityEngine
{
    public static class Engine
    {
        private static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

        public static void Step()
        {
            foreach (MonoBehaviour mb in Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray())
            {
                if (started.Add(mb))
                {
                    GameObject.Invoke(mb, "Start", null);
                }
            }
            Send("FixedUpdate");
            foreach (NavMeshAgent agent in Live().Select(g => g.GetComponent<NavMeshAgent>()).Where(a => a != null).ToArray())
            {
                Vector3 way = agent.destination - agent.transform.position;
                float step = agent.speed * Time.fixedDeltaTime;
                if (way.magnitude > 0)
                {
                    agent.transform.LookAt(agent.destination);
                    agent.transform.position += way.magnitude <= step ? way : way * (step / way.magnitude);
                }
            }
            GameObject[] live = Live();
            foreach (GameObject body in live.Where(g => g.GetComponent<Rigidbody>() != null))
            {
                // Unlike Unity, which needs colliders and reports a contact once when it begins,
                // here any active object within 2 units of a Rigidbody gets OnCollisionEnter on
                // every Step.
                foreach (GameObject other in live.Where(g => g != body && Vector3.Distance(g.transform.position, body.transform.position) <= 2))
                {
                    other.SendMessage("OnCollisionEnter", new Collision(body));
                }
            }
            Send("Update");
        }

        public static void Set(Component component, string fieldName, object value)
        {
            component.GetType().GetField(fieldName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
        }

        private static GameObject[] Live()
        {
            return GameObject.scene.Where(g => g.active).ToArray();
        }

        private static void Send(string message)
        {
            foreach (GameObject go in Live())
            {
                if (go.active)
                {
                    go.SendMessage(message);
                }
            }
        }
    }
}
