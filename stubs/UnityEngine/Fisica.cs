// Stand-in for Unity's physics and rendering components (the engine is not rebuilt here). Colliders
// are boxes around their objects, of the objects' size in the world; a rigidbody has a mass of 1.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        /// <summary>
        /// angularVelocity is kept but never turns the body here, whereas Unity rotates a Rigidbody
        /// by it.
        /// </summary>
        public Vector3 velocity, angularVelocity;
        internal Vector3 fuerzas;
        internal List<Collider> contactos = new List<Collider>();

        // Taken by the next physics step.
        public void AddForce(Vector3 force) { fuerzas = fuerzas + force; }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class Collision
    {
        public Transform transform;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class Material : Object
    {
        internal Vector2 desplazamiento;
        /// <summary>
        /// The property name is ignored and a single offset is kept, whereas Unity keeps an offset
        /// for each texture property.
        /// </summary>
        public void SetTextureOffset(string propertyName, Vector2 offset) { desplazamiento = offset; }
    }

    public struct Ray
    {
        internal Vector3 origen, direccion;
    }

    public struct RaycastHit
    {
        public Transform transform;
        public Vector3 point;
    }

    public static class Physics
    {
        // Nearest first.
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            return Colliders(layerMask).Where(c => Distancia(position, c) <= radius).OrderBy(c => Distancia(position, c)).ToArray();
        }

        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float distance, int layerMask)
        {
            return SphereCast(ray.origen, radius, ray.direccion, out hitInfo, distance, layerMask);
        }

        // The nearest collider that the swept sphere meets; those it starts inside are passed over.
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction * (1 / (float)Math.Sqrt(direction.sqrMagnitude));
            float primero = float.MaxValue;
            foreach (Collider c in Colliders(layerMask))
            {
                if (Distancia(origin, c) <= radius) continue;
                // Along the line the distance to a box falls, then rises: find its lowest point,
                // then where it first comes within the radius.
                float a = 0, b = maxDistance;
                for (int i = 0; i < 60; i++)
                {
                    float m1 = a + (b - a) / 3, m2 = b - (b - a) / 3;
                    if (Distancia(origin + d * m1, c) < Distancia(origin + d * m2, c)) b = m2; else a = m1;
                }
                if (Distancia(origin + d * a, c) > radius) continue;
                float fuera = 0, dentro = a;
                for (int i = 0; i < 40; i++)
                {
                    float m = (fuera + dentro) / 2;
                    if (Distancia(origin + d * m, c) <= radius) dentro = m; else fuera = m;
                }
                if (dentro < primero)
                {
                    primero = dentro;
                    hitInfo.transform = c.transform;
                    hitInfo.point = Cercano(origin + d * dentro, c);
                }
            }
            return primero != float.MaxValue;
        }

        static IEnumerable<Collider> Colliders(int mascara)
        {
            return Motor.escena.Where(o => o.activoEnJerarquia && (mascara & 1 << o.capa) != 0 && o.collider != null).Select(o => o.collider).ToArray();
        }

        static Vector3 Cercano(Vector3 p, Collider c)
        {
            Vector3 centro = c.transform.position, medio = c.transform.tamano * 0.5f;
            for (int i = 0; i < 3; i++) p[i] = Math.Clamp(p[i], centro[i] - medio[i], centro[i] + medio[i]);
            return p;
        }

        static float Distancia(Vector3 p, Collider c) { return (float)Math.Sqrt((Cercano(p, c) - p).sqrMagnitude); }

        static bool Solapa(Vector3 centro, Collider propio, Collider c)
        {
            Vector3 d = c.transform.position - centro, medio = (propio.transform.tamano + c.transform.tamano) * 0.5f;
            return Math.Abs(d.x) < medio.x && Math.Abs(d.y) < medio.y && Math.Abs(d.z) < medio.z;
        }

        // One fixed step: each active rigidbody takes its forces, then moves by its velocity in
        // short steps, one axis at a time; an axis that would go into a solid collider stops.
        internal static void Paso()
        {
            foreach (GameObject o in Motor.escena.ToArray())
                if (o.activoEnJerarquia && o.rigidbody != null) Mover(o.rigidbody);
        }

        static void Mover(Rigidbody rb)
        {
            // Forces change only the velocity and no gravity is added, unlike Unity, where a
            // Rigidbody falls under gravity by default.
            rb.velocity = rb.velocity + rb.fuerzas * Time.deltaTime;
            rb.fuerzas = Vector3.zero;
            Collider propio = rb.collider;
            Collider[] otros = Colliders(~0).Where(c => c != propio).ToArray();
            List<Collider> toques = new List<Collider>(), entradas = new List<Collider>();
            int pasos = Math.Max(1, (int)Math.Ceiling(Math.Sqrt(rb.velocity.sqrMagnitude) * Time.deltaTime / 0.25));
            for (int i = 0; i < pasos; i++)
                for (int eje = 0; eje < 3; eje++)
                {
                    Vector3 desde = rb.transform.position, hasta = desde;
                    hasta[eje] += rb.velocity[eje] * Time.deltaTime / pasos;
                    if (hasta[eje] == desde[eje]) continue;
                    List<Collider> nuevos = otros.Where(c => Solapa(hasta, propio, c) && !Solapa(desde, propio, c)).ToList();
                    if (nuevos.Any(c => !c.isTrigger))
                    {
                        Vector3 v = rb.velocity;
                        v[eje] = 0;
                        rb.velocity = v;
                        toques.AddRange(nuevos.Where(c => !c.isTrigger && !toques.Contains(c)));
                    }
                    else
                    {
                        rb.transform.position = hasta;
                        entradas.AddRange(nuevos);
                    }
                }
            // Only enter messages are sent here; Unity also sends stay and exit messages for
            // triggers and collisions.
            foreach (Collider c in entradas)
            {
                propio.SendMessage("OnTriggerEnter", c);
                c.SendMessage("OnTriggerEnter", propio);
            }
            foreach (Collider c in toques.Except(rb.contactos))
            {
                propio.SendMessage("OnCollisionEnter", new Collision { transform = c.transform });
                c.SendMessage("OnCollisionEnter", new Collision { transform = propio.transform });
            }
            rb.contactos = toques;
        }
    }
}
