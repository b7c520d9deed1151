// Stand-in for Unity's UnityEngine, the engine that loads the game's scripts (it is not rebuilt here):
// objects, components, scripts and transforms, with only the members that the scripts call.
using System;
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

        // A copy of the prefab with its children and components, named "NAME(Clone)"; its scripts
        // are woken at once and started before their first Update.
        public static Object Instantiate(Object original)
        {
            // Only a game object can be passed here. Unity's Instantiate also takes a component,
            // cloning its whole object and returning the copy's component, but here this cast
            // throws.
            GameObject copia = ((GameObject)original).Clonar(null);
            copia.name += "(Clone)";
            Despertar(copia);
            return copia;
        }

        static void Despertar(GameObject o)
        {
            // Awake is sent even if the copy is inactive, unlike Unity, which holds it back until
            // the object becomes active.
            foreach (Component c in o.componentes.ToArray()) Motor.Llamar(c, "Awake", null);
            foreach (Transform hijo in o.transform) Despertar(hijo.gameObject);
        }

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
        internal int capa;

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

        internal GameObject Clonar(Transform padre)
        {
            GameObject c = new GameObject(name) { capa = capa, activo = activo };
            c.componentes.Clear();
            foreach (Component k in componentes)
            {
                Component n = k.Copia();
                n.gameObject = c;
                c.componentes.Add(n);
            }
            c.transform.Vaciar(padre);
            foreach (Transform hijo in transform) hijo.gameObject.Clonar(c.transform);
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
            // No OnEnable or OnDisable is sent here, unlike Unity, which sends them when activity
            // changes.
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
        /// <summary>
        /// This is a shallow copy: fields that point at objects inside the prefab still point at
        /// the prefab's, where Unity's Instantiate redirects them to the new copies.
        /// </summary>
        internal Component Copia() { return (Component)MemberwiseClone(); }

        // Reaches every script on the object, public method or not.
        public void SendMessage(string methodName, object value)
        {
            // A script without the method is skipped silently, where Unity's default SendMessage
            // option logs an error when no script on the object receives the message.
            foreach (Component c in gameObject.componentes.ToArray()) Motor.Llamar(c, methodName, value);
        }
    }

    public class MonoBehaviour : Component { }

    public class Transform : Component, IEnumerable
    {
        Transform padre;
        List<Transform> hijos = new List<Transform>();
        internal Vector3 posLocal, angulos, escala = new Vector3(1, 1, 1);

        // Keeps the world position.
        public Transform parent
        {
            get { return padre; }
            set
            {
                Vector3 p = position;
                Colgar(value);
                position = p;
            }
        }

        internal void Colgar(Transform p)
        {
            if (padre != null) padre.hijos.Remove(this);
            padre = p;
            if (p != null) p.hijos.Add(this);
        }

        // A copy's transform starts with no children, under padre.
        internal void Vaciar(Transform p)
        {
            padre = null;
            hijos = new List<Transform>();
            Colgar(p);
        }

        public IEnumerator GetEnumerator() { return hijos.ToArray().GetEnumerator(); }

        // Each parent scales, turns and moves the point into its own parent's space.
        public Vector3 position
        {
            get { return padre == null ? posLocal : padre.AlMundo(posLocal); }
            set { posLocal = padre == null ? value : padre.DelMundo(value); }
        }

        Vector3 AlMundo(Vector3 p)
        {
            p = posLocal + Girar(new Vector3(p.x * escala.x, p.y * escala.y, p.z * escala.z), angulos);
            return padre == null ? p : padre.AlMundo(p);
        }

        Vector3 DelMundo(Vector3 p)
        {
            if (padre != null) p = padre.DelMundo(p);
            p = Desgirar(p - posLocal, angulos);
            return new Vector3(p.x / escala.x, p.y / escala.y, p.z / escala.z);
        }

        // The scale in the world, for the collider box.
        internal Vector3 tamano
        {
            get
            {
                Vector3 s = padre == null ? new Vector3(1, 1, 1) : padre.tamano;
                return new Vector3(Math.Abs(s.x * escala.x), Math.Abs(s.y * escala.y), Math.Abs(s.z * escala.z));
            }
        }

        // Read back in 0..360.
        public Vector3 localEulerAngles
        {
            // Unity rebuilds these angles from a quaternion, so some values read back as other
            // equal angles, but here each axis just keeps its own value.
            get { return new Vector3(Grados(angulos.x), Grados(angulos.y), Grados(angulos.z)); }
            set { angulos = value; }
        }

        static float Grados(float g)
        {
            g %= 360;
            return g < 0 ? g + 360 : g;
        }

        public Vector3 localScale { get { return escala; } set { escala = value; } }

        public Vector3 right { get { return Direccion(new Vector3(1, 0, 0)); } }

        Vector3 Direccion(Vector3 d)
        {
            d = Girar(d, angulos);
            return padre == null ? d : padre.Direccion(d);
        }

        Vector3 DireccionLocal(Vector3 d)
        {
            if (padre != null) d = padre.DireccionLocal(d);
            return Desgirar(d, angulos);
        }

        // Turns the z axis towards the target; nothing turns when it stands on it.
        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            if (padre != null) d = padre.DireccionLocal(d);
            if (d.sqrMagnitude == 0) return;
            angulos = new Vector3(-Mathf.Atan2(d.y, (float)Math.Sqrt(d.x * d.x + d.z * d.z)) * Mathf.Rad2Deg, Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
        }

        // Unity turns about z first, so a turn about z alone, the one the scripts make, adds to z.
        public void Rotate(float x, float y, float z) { angulos = angulos + new Vector3(x, y, z); }

        // Unity's order: about z, then x, then y.
        static Vector3 Girar(Vector3 v, Vector3 e) { return Plano(Plano(Plano(v, e.z, 0, 1), e.x, 1, 2), e.y, 2, 0); }
        static Vector3 Desgirar(Vector3 v, Vector3 e) { return Plano(Plano(Plano(v, -e.y, 2, 0), -e.x, 1, 2), -e.z, 0, 1); }

        static Vector3 Plano(Vector3 v, float grados, int a, int b)
        {
            double r = grados / Mathf.Rad2Deg;
            float c = (float)Math.Cos(r), s = (float)Math.Sin(r), va = v[a], vb = v[b];
            v[a] = va * c - vb * s;
            v[b] = va * s + vb * c;
            return v;
        }
    }
}
