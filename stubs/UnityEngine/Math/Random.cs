// Stand-in for the Unity engine: Random, a seedable global random source (System.Random underneath).
using System;

namespace UnityEngine
{
    public static class Random
    {
        private static System.Random s_Rng = new System.Random();
        private static int s_Seed;

        public static int seed
        {
            get => s_Seed;
            set => InitState(value);
        }

        public static void InitState(int seed)
        {
            s_Seed = seed;
            s_Rng = new System.Random(seed);
        }

        /// <summary>Float in [0, 1] inclusive.</summary>
        public static float value => (float)(s_Rng.Next(0, 0x1000001) / (double)0x1000000);

        /// <summary>Float in [min, max] inclusive.</summary>
        public static float Range(float min, float max) => min + (max - min) * value;

        /// <summary>Int in [min, max) exclusive of max; returns min when the range is empty.</summary>
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            if (max > min) return (int)(min + (long)(s_Rng.NextDouble() * ((long)max - min)));
            // Reversed range: (max, min].
            return (int)(min - (long)(s_Rng.NextDouble() * ((long)min - max)));
        }

        public static Vector3 onUnitSphere
        {
            get
            {
                // Uniform on the sphere: uniform z and uniform longitude.
                float z = (float)(s_Rng.NextDouble() * 2.0 - 1.0);
                float phi = (float)(s_Rng.NextDouble() * 2.0 * Math.PI);
                float rr = MathF.Sqrt(MathF.Max(0f, 1f - z * z));
                return new Vector3(rr * MathF.Cos(phi), rr * MathF.Sin(phi), z);
            }
        }

        public static Vector3 insideUnitSphere => onUnitSphere * MathF.Cbrt((float)s_Rng.NextDouble());

        public static Vector2 insideUnitCircle
        {
            get
            {
                float phi = (float)(s_Rng.NextDouble() * 2.0 * Math.PI);
                float rr = MathF.Sqrt((float)s_Rng.NextDouble());
                return new Vector2(rr * MathF.Cos(phi), rr * MathF.Sin(phi));
            }
        }

        public static Quaternion rotation
        {
            get
            {
                // Uniform random unit quaternion from three uniforms.
                double u1 = s_Rng.NextDouble(), u2 = s_Rng.NextDouble() * 2.0 * Math.PI, u3 = s_Rng.NextDouble() * 2.0 * Math.PI;
                double a = Math.Sqrt(1.0 - u1), b = Math.Sqrt(u1);
                return new Quaternion((float)(a * Math.Sin(u2)), (float)(a * Math.Cos(u2)), (float)(b * Math.Sin(u3)), (float)(b * Math.Cos(u3)));
            }
        }
    }
}
