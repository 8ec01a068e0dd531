/*
 * Supplies fixed spark settings for particle effects: the constructor attaches a ParticleSpark to
 * Spark, and that spark reports one size, three volumes (20, 50, 100) and three speeds.
 */
namespace ScriptEngine.Site {
    public class SiteDoubtParticleConfig : ParticleConfig
    {
        public SiteDoubtParticleConfig()
            : base()
        {
            // Runs after the base constructor, so this spark replaces any Spark value the base
            // left behind.
            Spark = new ParticleSpark();
        }

        public class ParticleSpark : IParticleEffect
        {
            public float Size
            {
                get { return 0.05f; }
            }

            public float VolumeLittle
            {
                get { return 20f; }
            }

            public float VolumeNormal
            {
                get { return 50f; }
            }

            public float VolumeMuch
            {
                get { return 100f; }
            }

            /// <summary>
            /// All three speeds are negative and grow in magnitude from slow (-0.02) to fast
            /// (-0.2).
            /// </summary>
            public float SpeedSlow
            {
                get { return -0.02f; }
            }

            public float SpeedNormal
            {
                get { return -0.1f; }
            }

            public float SpeedFast
            {
                get { return -0.2f; }
            }
        }
    }
}
