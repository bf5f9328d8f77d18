// Stand-in for the Unity engine: audio, rendering and physics components. They keep what the
// scripts set and play, render or simulate nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        bool m_Paused;
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool isPlaying { get; private set; }
        /// <summary>The clip last played once; not in Unity's API, it lets the host see it.</summary>
        public AudioClip lastOneShot { get; private set; }

        /// <summary>
        /// Play leaves isPlaying true until Stop or Pause, since no clip ever ends here; in Unity a
        /// clip that does not loop sets isPlaying back to false once it finishes.
        /// </summary>
        public void Play() { isPlaying = true; m_Paused = false; }
        public void Stop() { isPlaying = false; m_Paused = false; }
        public void Pause() { m_Paused = isPlaying; isPlaying = false; }
        public void UnPause() { if (m_Paused) { isPlaying = true; m_Paused = false; } }
        /// <summary>
        /// PlayOneShot here only records the clip; Unity plays it alongside whatever the source is
        /// already playing.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
    }

    public enum TextureFormat { RGB24 }

    public class Texture2D : Object
    {
        public int width { get; private set; }
        public int height { get; private set; }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
        /// <summary>
        /// ReadPixels copies nothing here, so the texture stays blank; Unity reads the pixels from
        /// the active render target into the texture.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
        /// <summary>Blank pixels, three bytes each; nothing is rendered, so nothing is encoded.</summary>
        public byte[] EncodeToJPG(int quality) { return new byte[width * height * 3]; }
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { name = "Sprite" + texture.width + "x" + texture.height };
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
    }

    public class Rigidbody : Component
    {
        public void WakeUp() { }
    }

    public enum ConfigurableJointMotion { Locked, Free }

    public class ConfigurableJoint : Component
    {
        public Rigidbody connectedBody;
        public Vector3 connectedAnchor;
        public Quaternion targetRotation = Quaternion.identity;
        public Vector3 targetPosition;
        public ConfigurableJointMotion angularZMotion, yMotion;
    }

    public class Collider : Component { }

    public class Collision2D { }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool blocksRaycasts = true, interactable = true, ignoreParentGroups;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> m_Calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { m_Calls.Add(call); }
        public void RemoveListener(UnityAction call) { m_Calls.Remove(call); }
        public void Invoke() { foreach (var call in m_Calls.ToArray()) call(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> m_Calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { m_Calls.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { m_Calls.Remove(call); }
        public void Invoke(T0 arg0) { foreach (var call in m_Calls.ToArray()) call(arg0); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Toggle : Selectable
    {
        bool m_IsOn;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        /// <summary>A new value raises onValueChanged.</summary>
        public bool isOn
        {
            get { return m_IsOn; }
            set { if (m_IsOn != value) { m_IsOn = value; onValueChanged.Invoke(value); } }
        }
    }

    public class Slider : Selectable
    {
        public float value;
    }
}
