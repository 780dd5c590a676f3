// Stand-in for Unity's Animator, Animation, ParticleSystem and AudioSource: they keep the state they were given.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) { return state == name; }
    }

    public class Animator : Behaviour
    {

        /// <summary>The state last played.</summary>
        public string state { get; private set; }

        public void Play(string stateName) { state = stateName; }
        /// <summary>
        /// Layer and normalizedTime are ignored here, and only the state name is kept, unlike
        /// Unity, which starts the state on that layer at that point of its clip.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime) { state = stateName; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { state = state }; }
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip = new AnimationClip { name = "clip" };

        public bool isPlaying { get; private set; }
        public string playing { get; private set; }

        /// <summary>
        /// This always returns true and records any name, unlike Unity, which returns false when
        /// the Animation has no clip of that name.
        /// </summary>
        public bool Play(string animation) { playing = animation; isPlaying = true; return true; }
    }

    public class ParticleSystem : Component
    {
        Color color = Color.white;

        public bool isPlaying { get; private set; }
        public Color startColor { get { return color; } }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }

        /// <summary>The main module: a handle that writes through to its system.</summary>
        public MainModule main { get { return new MainModule(this); } }

        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public MinMaxGradient startColor { get { return new MinMaxGradient(system.color); } set { system.color = value.color; } }
        }

        public struct MinMaxGradient
        {
            public Color color;
            public MinMaxGradient(Color color) { this.color = color; }
            public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient(color); }
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool mute, loop;

        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        /// <summary>
        /// PlayOneShot does nothing in this stub, and isPlaying is left as it was, unlike Unity,
        /// which plays the clip once at the source.
        /// </summary>
        public void PlayOneShot(AudioClip oneShot) { }
        public void PlayOneShot(AudioClip oneShot, float volumeScale) { }
    }
}
