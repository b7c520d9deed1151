// Stand-in for Unity's UnityEngine, the engine that loads the game's scripts (it is not rebuilt here):
// objects, components, scripts and transforms, with only the members that the scripts call.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destruido;
        public virtual string name { get; set; }

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj) { Motor.porDestruir.Add(obj); }
        public static Object Instantiate(Object original) { throw new System.NotImplementedException(); }

        static bool Nulo(Object o) { return (object)o == null || o.destruido; }
        public static bool operator ==(Object a, Object b) { return Nulo(a) || Nulo(b) ? Nulo(a) && Nulo(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Nulo(o); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> componentes = new List<Component>();
        internal bool activo = true;

        public GameObject(string name)
        {
            this.name = name;
            Agregar<Transform>();
            Motor.escena.Add(this);
        }

        internal T Agregar<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            componentes.Add(c);
            return c;
        }

        internal bool activoEnJerarquia { get { return activo && (transform.parent == null || transform.parent.gameObject.activoEnJerarquia); } }

        public static GameObject Find(string name)
        {
            foreach (GameObject o in Motor.escena)
                if (o.name == name && o.activoEnJerarquia) return o;
            return null;
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in componentes)
                if (c.GetType().Name == type) return c;
            return null;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in componentes)
                if (c is T) return (T)(object)c;
            return default(T);
        }

        public void SetActiveRecursively(bool state)
        {
            activo = state;
            foreach (Transform hijo in transform) hijo.gameObject.SetActiveRecursively(state);
        }

        public Transform transform { get { return (Transform)componentes[0]; } }
        public GameObject gameObject { get { return this; } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Transform transform { get { return gameObject.transform; } }
        public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
        public Renderer renderer { get { return gameObject.renderer; } }
        public Collider collider { get { return gameObject.collider; } }
        public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        // Reaches every script on the object, public method or not.
        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in gameObject.componentes.ToArray()) Motor.Llamar(c, methodName, value);
        }
    }

    public class MonoBehaviour : Component { }

    public class Transform : Component, IEnumerable
    {
        Transform padre;
        List<Transform> hijos = new List<Transform>();

        public Transform parent
        {
            get { return padre; }
            set
            {
                if (padre != null) padre.hijos.Remove(this);
                padre = value;
                if (value != null) value.hijos.Add(this);
            }
        }

        public IEnumerator GetEnumerator() { return hijos.ToArray().GetEnumerator(); }

        public Vector3 position { get { throw new System.NotImplementedException(); } set { throw new System.NotImplementedException(); } }
        public Vector3 localEulerAngles { get { throw new System.NotImplementedException(); } set { throw new System.NotImplementedException(); } }
        public Vector3 localScale { get { throw new System.NotImplementedException(); } set { throw new System.NotImplementedException(); } }
        public Vector3 right { get { throw new System.NotImplementedException(); } }
        public void LookAt(Transform target) { throw new System.NotImplementedException(); }
        public void Rotate(float x, float y, float z) { throw new System.NotImplementedException(); }
    }
}
