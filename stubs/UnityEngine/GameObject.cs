// Stand-in for UnityEngine.GameObject: an object of the one scene, with its components, its tag,
// layer and active state. Activation sends Awake (once) and OnEnable down the hierarchy,
// deactivation OnDisable.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        /// <summary>
        /// Any string is accepted as a tag here, whereas Unity throws when a tag not defined in the
        /// project is assigned.
        /// </summary>
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            StandIn.objects.Add(this);
        }

        public bool activeSelf => active;

        public bool activeInHierarchy => !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component
        {
            var component = (T)System.Activator.CreateInstance(typeof(T));
            if (component is MonoBehaviour) ApplyDefaults(component, 0);
            Attach(component);
            if (activeInHierarchy && component is MonoBehaviour mb) mb.Wake();
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        public void SetActive(bool value)
        {
            if (value == active) return;
            bool was = activeInHierarchy;
            if (!value && was) Deactivated();
            active = value;
            if (!was && activeInHierarchy) Activated();
        }

        void Activated()
        {
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour mb && activeInHierarchy) mb.Wake();
            }
            foreach (Transform child in transform)
            {
                if (child.gameObject.activeSelf && activeInHierarchy) child.gameObject.Activated();
            }
        }

        internal void Deactivated()
        {
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.enabled) mb.Send("OnDisable");
            }
            foreach (Transform child in transform)
            {
                if (child.gameObject.activeSelf) child.gameObject.Deactivated();
            }
        }

        internal void MarkDestroyed()
        {
            destroyed = true;
            StandIn.objects.Remove(this);
            foreach (Component c in components) c.destroyed = true;
            foreach (Transform child in transform) child.gameObject.MarkDestroyed();
        }

        /// <summary>
        /// A tag that is not defined gives null here, and an empty array in the method below,
        /// whereas Unity throws for such a tag in both.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return StandIn.objects.FirstOrDefault(go => go.tag == tag && go.activeInHierarchy);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return StandIn.objects.Where(go => go.tag == tag && go.activeInHierarchy).ToArray();
        }
    }
}
