// Stand-in for the Unity engine: the frame loop, a touch of physics and the scenes.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<GameObject> destroyed = new HashSet<GameObject>();
        internal static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

        // Runs one frame of the active scene.
        public static void RunFrame()
        {
            Time.time += Time.deltaTime;
            var behaviours = objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in behaviours) if (started.Add(b)) b.Send("Start");
            foreach (var b in behaviours) b.Send("FixedUpdate");
            Simulate();
            foreach (var b in behaviours) b.Send("Update");
            foreach (var call in invokes.Where(i => i.due <= Time.time).ToList())
            {
                invokes.Remove(call);
                if (objects.Contains(call.owner.gameObject)) call.owner.Send(call.method);
            }
            foreach (var o in destroyed)
            {
                objects.Remove(o);
                o.transform.SetParent(null);
            }
            destroyed.Clear();
            Input.leftButtonDown = false;
            if (SceneManager.pending != null) Load(SceneManager.pending);
        }

        // Ends the current scene's objects and makes the named one active, built by the host.
        public static void Load(string sceneName)
        {
            objects.Clear();
            invokes.Clear();
            SceneManager.pending = null;
            SceneManager.active = new Scene { name = sceneName };
            SceneManager.sceneBuilder?.Invoke(sceneName);
        }

        static void Simulate()
        {
            var live = objects.Where(o => o.activeSelf).ToList();
            var bodies = live.Select(o => o.GetComponent<Rigidbody>()).ToList();
            foreach (var body in bodies.Where(b => b != null))
            {
                if (body.useGravity) body.velocity += gravity * Time.deltaTime;
                body.transform.position += body.velocity * Time.deltaTime;
            }
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    GameObject a = live[i], b = live[j];
                    // Unity needs colliders on both objects. Here a Rigidbody on either one is
                    // enough, and shape plays no part.
                    if (bodies[i] == null && bodies[j] == null) continue;
                    var d = a.transform.position - b.transform.position;
                    // Closer than 1, they touch on every frame that they stay so.
                    if (d.x * d.x + d.y * d.y + d.z * d.z >= 1) continue;
                    // Unity sends OnCollisionEnter once, when contact begins. Here both objects
                    // get it on every frame they stay closer than 1, so a resting body counts as a
                    // fresh hit each frame.
                    Touch(a, b);
                    Touch(b, a);
                }
        }

        static void Touch(GameObject self, GameObject other)
        {
            foreach (var b in self.components.OfType<MonoBehaviour>()) b.Send("OnCollisionEnter", new Collision { gameObject = other });
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex => Array.IndexOf(SceneManager.buildOrder, name);
    }

    public static class SceneManager
    {
        // The host's settings: the scenes in build order, and what builds a scene's objects.
        public static string[] buildOrder = new string[0];
        public static Action<string> sceneBuilder;
        internal static Scene active;
        internal static string pending;

        public static Scene GetActiveScene() => active;

        // The scene loads at the end of the frame; an unknown one is logged and nothing loads.
        public static void LoadScene(string sceneName)
        {
            if (Array.IndexOf(buildOrder, sceneName) >= 0) pending = sceneName;
            else Debug.Log("Scene '" + sceneName + "' is not in the build order");
        }

        public static void LoadScene(int sceneBuildIndex) =>
            LoadScene(sceneBuildIndex >= 0 && sceneBuildIndex < buildOrder.Length ? buildOrder[sceneBuildIndex] : "#" + sceneBuildIndex);
    }
}
