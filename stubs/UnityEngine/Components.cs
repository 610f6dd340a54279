// Stand-in for Unity's renderer, camera, audio, particle and collider components, written for this
// project. Nothing is drawn or heard: each records what it was told and tells it in its state line.
namespace UnityEngine
{
    public class Renderer : Component
    {
        Material sharedMaterial;
        public Material material { get { return sharedMaterial ?? (sharedMaterial = new Material()); } }

        internal override string State
        {
            get
            {
                Texture tex = material.mainTexture;
                var movie = tex as MovieTexture;
                return "Renderer " + (tex == null ? "none" : tex.name) + (movie == null ? "" : movie.isPlaying ? " playing" + (movie.loop ? " loop" : "") : " stopped");
            }
        }
    }

    public class Camera : Behaviour
    {
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5;
        /// <summary>
        /// Takes the first object tagged MainCamera without checking that its camera is enabled,
        /// unlike Unity's Camera.main.
        /// </summary>
        public static Camera main { get { return GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>(); } }

        internal override string State { get { return "Camera size " + F(orthographicSize); } }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1;
        public bool isPlaying { get; private set; }
        /// <summary>The last clip played with PlayOneShot, and how many were.</summary>
        public AudioClip lastOneShot { get; private set; }
        public int oneShotCount { get; private set; }

        /// <summary>
        /// isPlaying stays true until Stop, since nothing plays out; in Unity a clip that does not
        /// loop stops at its end.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            lastOneShot = clip;
            oneShotCount++;
        }

        internal override string State
        {
            get
            {
                return "AudioSource " + (clip == null ? "none" : clip.name) + (isPlaying ? " playing" : " stopped") + (loop ? " loop" : "")
                    + " vol " + F(volume) + (lastOneShot == null ? "" : " oneshot " + lastOneShot.name + " x" + oneShotCount);
            }
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }

        internal override string State { get { return "ParticleSystem " + (isPlaying ? "playing" : "stopped"); } }
    }

    public class BoxCollider2D : Behaviour
    {
        public Vector2 size { get; set; }
        public Vector2 offset { get; set; }

        internal override string State { get { return "BoxCollider2D " + (enabled ? "on" : "off"); } }
    }
}
