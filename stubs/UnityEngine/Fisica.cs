// Stand-in for the game engine (UnityEngine), which is not on this machine: colliders on
// axis-aligned boxes and spheres, raycasts and the components the scripts reach.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool isTrigger;

        internal abstract bool Contem(Vector3 p);

        /// <summary>Distance along the (normalized) ray to where it enters this collider, if it does.</summary>
        internal abstract bool Cruza(Vector3 origem, Vector3 direcao, out float distancia);

        internal abstract bool Sobrepoe(Collider outro);
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        /// <summary>Half the box on each axis, positive even where the scale is negative.</summary>
        internal Vector3 Metade
        {
            get
            {
                // Uses localScale and has no center offset, and the box never turns with the
                // transform. Unity's BoxCollider takes the world scale, its center offset and the
                // object's rotation.
                Vector3 m = Vector3.Scale(size, transform.localScale) / 2;
                return new Vector3(Math.Abs(m.x), Math.Abs(m.y), Math.Abs(m.z));
            }
        }

        internal Vector3 PontoMaisPerto(Vector3 p)
        {
            Vector3 c = transform.position, m = Metade;
            return new Vector3(Math.Clamp(p.x, c.x - m.x, c.x + m.x), Math.Clamp(p.y, c.y - m.y, c.y + m.y),
                Math.Clamp(p.z, c.z - m.z, c.z + m.z));
        }

        internal override bool Contem(Vector3 p) => PontoMaisPerto(p) == p;

        internal override bool Cruza(Vector3 origem, Vector3 direcao, out float distancia)
        {
            Vector3 c = transform.position, m = Metade;
            float entra = 0, sai = float.MaxValue;
            float[] o = { origem.x, origem.y, origem.z }, d = { direcao.x, direcao.y, direcao.z };
            float[] min = { c.x - m.x, c.y - m.y, c.z - m.z }, max = { c.x + m.x, c.y + m.y, c.z + m.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-7f)
                {
                    if (o[i] < min[i] || o[i] > max[i]) { distancia = 0; return false; }
                    continue;
                }
                float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                entra = Math.Max(entra, Math.Min(t1, t2));
                sai = Math.Min(sai, Math.Max(t1, t2));
            }
            distancia = entra;
            return entra <= sai;
        }

        internal override bool Sobrepoe(Collider outro)
        {
            if (outro is SphereCollider esfera) return esfera.Sobrepoe(this);
            BoxCollider b = (BoxCollider)outro;
            Vector3 d = transform.position - b.transform.position, m1 = Metade, m2 = b.Metade;
            return Math.Abs(d.x) < m1.x + m2.x && Math.Abs(d.y) < m1.y + m2.y && Math.Abs(d.z) < m1.z + m2.z;
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal float Raio
        {
            get
            {
                // Scales by localScale, whereas Unity scales the radius by the world (lossy)
                // scale. This sphere also has no center offset.
                Vector3 e = transform.localScale;
                return radius * Math.Max(Math.Abs(e.x), Math.Max(Math.Abs(e.y), Math.Abs(e.z)));
            }
        }

        internal override bool Contem(Vector3 p) => Vector3.Distance(p, transform.position) <= Raio;

        internal override bool Cruza(Vector3 origem, Vector3 direcao, out float distancia)
        {
            Vector3 oc = origem - transform.position;
            float b = Vector3.Dot(oc, direcao), c = Vector3.Dot(oc, oc) - Raio * Raio, disc = b * b - c;
            distancia = disc < 0 ? 0 : -b - (float)Math.Sqrt(disc);
            return disc >= 0 && distancia >= 0;
        }

        internal override bool Sobrepoe(Collider outro)
        {
            if (outro is SphereCollider s) return Vector3.Distance(transform.position, s.transform.position) < Raio + s.Raio;
            BoxCollider caixa = (BoxCollider)outro;
            return Vector3.Distance(caixa.PontoMaisPerto(transform.position), transform.position) < Raio;
        }
    }

    /// <summary>
    /// Empty, so nothing falls or moves, unlike in Unity. Here it only marks an object whose
    /// overlaps with triggers send messages.
    /// </summary>
    public class Rigidbody : Component { }

    public static class Physics
    {
        /// <summary>
        /// Every hit along the ray up to the distance, triggers too, nearest first. A collider that
        /// holds the origin is never hit.
        /// </summary>
        static List<RaycastHit> Acertos(Vector3 origem, Vector3 direcao, float alcance)
        {
            direcao = direcao.normalized;
            List<RaycastHit> acertos = new List<RaycastHit>();
            foreach (Collider c in Motor.Colisores())
                if (!c.Contem(origem) && c.Cruza(origem, direcao, out float d) && d <= alcance)
                    acertos.Add(new RaycastHit { collider = c, distance = d, point = origem + direcao * d });
            acertos.Sort((a, b) => a.distance.CompareTo(b.distance));
            return acertos;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Primeiro(ray.origin, ray.direction, float.MaxValue, out hitInfo);

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo) =>
            Primeiro(start, end - start, Vector3.Distance(start, end), out hitInfo);

        public static bool Linecast(Vector3 start, Vector3 end) => Linecast(start, end, out _);

        static bool Primeiro(Vector3 origem, Vector3 direcao, float alcance, out RaycastHit hitInfo)
        {
            List<RaycastHit> acertos = Acertos(origem, direcao, alcance);
            hitInfo = acertos.Count > 0 ? acertos[0] : new RaycastHit();
            return acertos.Count > 0;
        }

        /// <summary>
        /// Returns hits nearest first, while Unity gives RaycastAll results in no set order.
        /// </summary>
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance) =>
            Acertos(origin, direction, distance).ToArray();
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000;
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class Material
    {
        public Color color = Color.white;

        /// <summary>
        /// Ignores the property name and sets color whatever the name is, whereas Unity sets the
        /// named shader property.
        /// </summary>
        public void SetColor(string propriedade, Color cor) => color = cor;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class MeshRenderer : Renderer { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        /// <summary>Prints the clip's name, as the sound this host cannot play.</summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1)
        {
            if (clip is not null) Motor.Escrever("sound: " + clip.name);
        }
    }
}
