// Not Unity's API: what the engine's player loop does, for example/ and tests/ only. Step runs one
// frame of the one scene; Clear empties it.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class StandIn
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        static HashSet<(BoxCollider, BoxCollider)> contacts = new HashSet<(BoxCollider, BoxCollider)>();

        /// <summary>Where Caching looks for downloaded asset bundles.</summary>
        public static string CacheFolder = Path.Combine(Path.GetTempPath(), "standin-bundle-cache");

        static IEnumerable<MonoBehaviour> Behaviours() =>
            objects.ToArray().Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>().ToArray());

        internal static IEnumerable<BoxCollider> Colliders() =>
            objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<BoxCollider>()).Where(c => c.enabled);

        /// <summary>One frame: Start, trigger contacts, Update, due invokes, then coroutines.</summary>
        public static void Step()
        {
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (mb.enabled && !mb.started && mb.gameObject.activeInHierarchy)
                {
                    mb.started = true;
                    mb.Send("Start");
                }
            }
            FindContacts();
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (mb.enabled && mb.started && mb.gameObject.activeInHierarchy) mb.Send("Update");
            }
            foreach (var due in invokes.Where(i => i.at <= Time.time).ToArray())
            {
                invokes.Remove(due);
                due.owner.Send(due.method);
            }
            foreach (var co in coroutines.ToArray())
            {
                if (co.owner == null || !co.owner.gameObject.activeInHierarchy || !co.routine.MoveNext())
                    coroutines.Remove(co);
            }
        }

        // Two boxes, one of them a trigger, that begin to overlap send OnTriggerEnter to both sides.
        static void FindContacts()
        {
            BoxCollider[] boxes = Colliders().ToArray();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Length; i++)
            {
                for (int j = i + 1; j < boxes.Length; j++)
                {
                    BoxCollider a = boxes[i], b = boxes[j];
                    if (!(a.isTrigger || b.isTrigger) || !a.Overlaps(b)) continue;
                    now.Add((a, b));
                    if (contacts.Contains((a, b))) continue;
                    foreach (MonoBehaviour mb in a.gameObject.components.OfType<MonoBehaviour>().ToArray()) mb.Send("OnTriggerEnter", b);
                    foreach (MonoBehaviour mb in b.gameObject.components.OfType<MonoBehaviour>().ToArray()) mb.Send("OnTriggerEnter", a);
                }
            }
            contacts = now;
        }

        /// <summary>Empties the scene, the pending invokes and coroutines, and sets the clock to 0.</summary>
        public static void Clear()
        {
            foreach (GameObject go in objects.ToArray()) go.MarkDestroyed();
            invokes.Clear();
            coroutines.Clear();
            contacts.Clear();
            Time.time = 0;
            DarkTonic.MasterAudio.MasterAudio.playlists.Clear();
            NotificationCenter.defaultCenter = null;
        }
    }
}
