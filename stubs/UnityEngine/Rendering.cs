// Stand-in for Unity's rendering, audio, animation, particle, camera and collider classes (Unity engine,
// not rebuilt): plain state holders, nothing is drawn or heard. A particle system stops being alive once
// played; an Animator sends its clips' events.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }

    public class AudioClip : Object
    {
    }

    /// <summary>Holds what it plays: the clip, its volume and loop flag, and the last one-shot clip.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }
        public AudioClip oneShotClip { get; private set; }

        /// <summary>As in Unity, a source with no clip does not start.</summary>
        public void Play() => isPlaying = (object)clip != null;

        public void Stop()
        {
            isPlaying = false;
            oneShotClip = null;
        }

        public void PlayOneShot(AudioClip oneShot, float volumeScale) => oneShotClip = oneShot;
    }

    public class Texture : Object
    {
        public int width { get; set; } = 1;
        public int height { get; set; } = 1;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { name = (object)texture == null ? "" : texture.name };
        }
    }

    public struct LayerMask
    {
        private static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);
    }

    public class Renderer : Component
    {
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
    }

    public class Collider2D : Behaviour
    {
    }

    public class Camera : Behaviour
    {
    }

    public enum WrapMode
    {
        Once = 1,
        Loop = 2
    }

    public enum PlayMode
    {
        StopSameLayer = 0,
        StopAll = 4
    }

    /// <summary>Legacy animation: it counts as playing from Play until Stop.</summary>
    public class Animation : Behaviour
    {
        public WrapMode wrapMode { get; set; }
        public bool isPlaying { get; private set; }

        public bool Play()
        {
            isPlaying = true;
            return true;
        }

        public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
        {
            isPlaying = true;
            return true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public struct AnimatorStateInfo
    {
    }

    /// <summary>
    /// Animator state holder: the last state played (triggers, bools, floats and stopping take the call).
    /// The events of a state's clip (the function names the host attaches as prefab content) are sent to the
    /// object, as SendMessage does, once the clip reaches them: on the frame after Play.
    /// </summary>
    public class Animator : Behaviour
    {
        private static readonly List<Animator> playing = new List<Animator>();
        private Dictionary<string, List<string>> clipEvents = new Dictionary<string, List<string>>();
        private int playFrame;

        public float speed { get; set; } = 1f;
        public string currentState { get; private set; } = "";

        public void Play(string stateName) => Play(stateName, -1, 0f);

        public void Play(string stateName, int layer, float normalizedTime)
        {
            currentState = stateName;
            playing.Remove(this);
            if (clipEvents.ContainsKey(stateName))
            {
                playFrame = Time.frameCount;
                playing.Add(this);
            }
        }

        /// <summary>Host: the clip of the state calls the function by an animation event.</summary>
        public void AddClipEvent(string stateName, string functionName)
        {
            if (!clipEvents.ContainsKey(stateName))
            {
                clipEvents[stateName] = new List<string>();
            }
            clipEvents[stateName].Add(functionName);
        }

        /// <summary>Sends the events of the clips played before this frame (UnityHost runs it after Update).</summary>
        internal static void DeliverEvents()
        {
            foreach (Animator animator in playing.ToArray())
            {
                if (animator.destroyed)
                {
                    playing.Remove(animator);
                }
                else if (Time.frameCount > animator.playFrame && animator.isActiveAndEnabled)
                {
                    playing.Remove(animator);
                    foreach (string functionName in animator.clipEvents[animator.currentState])
                    {
                        UnityHost.SendToObject(animator, functionName);
                    }
                }
            }
        }

        public void SetTrigger(string name)
        {
        }

        public void SetBool(string name, bool value)
        {
        }

        public void SetFloat(string name, float value)
        {
        }

        public void StopPlayback()
        {
        }
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    /// <summary>Particle system: alive from Play until the next frame, as if its burst ended at once.</summary>
    public class ParticleSystem : Component
    {
        private int playFrame = -1;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            playFrame = Time.frameCount;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public bool IsAlive()
        {
            if (isPlaying && Time.frameCount > playFrame)
            {
                isPlaying = false;
            }
            return isPlaying;
        }
    }
}
