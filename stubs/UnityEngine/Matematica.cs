// Stand-in for the game engine (UnityEngine), which is not on this machine: vectors, rotations,
// colours, rects and the math helpers the scripts call.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 back => new Vector3(0, 0, -1);

        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object o) => o is Vector3 v && this == v;
        public override int GetHashCode() => HashCode.Combine(x, y, z);

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static Vector3 Cross(Vector3 a, Vector3 b) =>
            new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        public static Vector3 LerpUnclamped(Vector3 a, Vector3 b, float t) => a + (b - a) * t;

        public override string ToString() =>
            string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
    }

    /// <summary>
    /// Has only fields and a constructor, without the arithmetic and helpers of Unity's Vector2.
    /// </summary>
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion AngleAxis(float graus, Vector3 eixo)
        {
            Vector3 n = eixo.normalized;
            float meio = graus * Mathf.Deg2Rad / 2, s = (float)Math.Sin(meio);
            return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(meio));
        }

        /// <summary>Degrees, applied about z, then x, then y, as the engine does.</summary>
        public static Quaternion Euler(Vector3 graus) =>
            AngleAxis(graus.y, Vector3.up) * AngleAxis(graus.x, Vector3.right) * AngleAxis(graus.z, Vector3.forward);

        /// <summary>The rotation whose forward axis points along the direction, kept upright.</summary>
        public static Quaternion LookRotation(Vector3 direcao)
        {
            Vector3 f = direcao.normalized;
            Vector3 r = Vector3.Cross(Vector3.up, f).normalized;
            if (r == Vector3.zero) r = Vector3.right;
            Vector3 u = Vector3.Cross(f, r);
            float traco = r.x + u.y + f.z;
            if (traco > 0)
            {
                float s = (float)Math.Sqrt(traco + 1) * 2;
                return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
            }
            if (r.x > u.y && r.x > f.z)
            {
                float s = (float)Math.Sqrt(1 + r.x - u.y - f.z) * 2;
                return new Quaternion(s / 4, (r.y + u.x) / s, (f.x + r.z) / s, (u.z - f.y) / s);
            }
            if (u.y > f.z)
            {
                float s = (float)Math.Sqrt(1 + u.y - r.x - f.z) * 2;
                return new Quaternion((r.y + u.x) / s, s / 4, (u.z + f.y) / s, (f.x - r.z) / s);
            }
            float t = (float)Math.Sqrt(1 + f.z - r.x - u.y) * 2;
            return new Quaternion((f.x + r.z) / t, (u.z + f.y) / t, t / 4, (r.y - u.x) / t);
        }

        public void SetLookRotation(Vector3 direcao) => this = LookRotation(direcao);

        /// <summary>Spherical interpolation; t past 0..1 goes on along the same arc.</summary>
        public static Quaternion SlerpUnclamped(Quaternion a, Quaternion b, float t)
        {
            float cos = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
            if (cos < 0) { cos = -cos; b = new Quaternion(-b.x, -b.y, -b.z, -b.w); }
            float pa = 1 - t, pb = t;
            if (cos < 0.9995f)
            {
                float ang = (float)Math.Acos(cos), sen = (float)Math.Sin(ang);
                pa = (float)Math.Sin(pa * ang) / sen;
                pb = (float)Math.Sin(pb * ang) / sen;
            }
            return new Quaternion(a.x * pa + b.x * pb, a.y * pa + b.y * pb, a.z * pa + b.z * pb, a.w * pa + b.w * pb);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 u = new Vector3(q.x, q.y, q.z);
            Vector3 t = Vector3.Cross(u, v) * 2;
            return v + t * q.w + Vector3.Cross(u, t);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color white => new Color(1, 1, 1);
        public static Color black => new Color(0, 0, 0);
        public static Color red => new Color(1, 0, 0);
        public static Color yellow => new Color(1, 0.92f, 0.016f);
        public static Color cyan => new Color(0, 1, 1);

        public static Color Lerp(Color de, Color para, float t)
        {
            t = Mathf.Clamp01(t);
            return new Color(de.r + (para.r - de.r) * t, de.g + (para.g - de.g) * t, de.b + (para.b - de.b) * t, de.a + (para.a - de.a) * t);
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

        public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;

        public override string ToString() =>
            string.Format(CultureInfo.InvariantCulture, "({0:0.#}, {1:0.#}, {2:0.#}, {3:0.#})", x, y, width, height);
    }

    /// <summary>The GUI matrix: the scripts only scale 640x480 to the screen, which is 640x480 here.</summary>
    public struct Matrix4x4
    {
        /// <summary>
        /// Ignores its arguments and returns an empty matrix, whereas Unity builds the matrix that
        /// translates, rotates and scales.
        /// </summary>
        public static Matrix4x4 TRS(Vector3 posicao, Quaternion rotacao, Vector3 escala) => new Matrix4x4();
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)(Math.PI / 180);
        public const float Rad2Deg = (float)(180 / Math.PI);
        public static float Sin(float f) => (float)Math.Sin(f);
        public static float Cos(float f) => (float)Math.Cos(f);
        public static int FloorToInt(float f) => (int)Math.Floor(f);
        public static int CeilToInt(float f) => (int)Math.Ceiling(f);
        public static float Clamp01(float f) => f < 0 ? 0 : f > 1 ? 1 : f;

        static readonly int[] permutacao = CriarPermutacao();

        static int[] CriarPermutacao()
        {
            System.Random sorteio = new System.Random(1);
            int[] p = new int[512];
            for (int i = 0; i < 256; i++) p[i] = i;
            for (int i = 255; i > 0; i--) { int j = sorteio.Next(i + 1); (p[i], p[j]) = (p[j], p[i]); }
            for (int i = 0; i < 256; i++) p[256 + i] = p[i];
            return p;
        }

        /// <summary>2D gradient noise, smooth in x and y, from 0 to 1.</summary>
        public static float PerlinNoise(float x, float y)
        {
            // The result is clamped to 0..1, while Unity's Perlin noise can fall a little below 0
            // or above 1.
            int xi = (int)Math.Floor(x) & 255, yi = (int)Math.Floor(y) & 255;
            float xf = x - (float)Math.Floor(x), yf = y - (float)Math.Floor(y);
            float u = Suave(xf), v = Suave(yf);
            float a = Gradiente(permutacao[permutacao[xi] + yi], xf, yf);
            float b = Gradiente(permutacao[permutacao[xi + 1] + yi], xf - 1, yf);
            float c = Gradiente(permutacao[permutacao[xi] + yi + 1], xf, yf - 1);
            float d = Gradiente(permutacao[permutacao[xi + 1] + yi + 1], xf - 1, yf - 1);
            float embaixo = a + (b - a) * u, emcima = c + (d - c) * u;
            return Clamp01((embaixo + (emcima - embaixo) * v + 1) / 2);
        }

        static float Suave(float t) => t * t * t * (t * (t * 6 - 15) + 10);

        static float Gradiente(int h, float x, float y) => (h & 3) switch
        {
            0 => x + y,
            1 => -x + y,
            2 => x - y,
            _ => -x - y,
        };
    }

    public static class Random
    {
        static readonly System.Random sorteio = new System.Random();
        /// <summary>
        /// NextDouble stays below 1, while Unity's Random.value can return 1 as well as 0.
        /// </summary>
        public static float value => (float)sorteio.NextDouble();
    }
}
