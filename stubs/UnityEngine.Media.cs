// Stand-in for the game engine's cameras, lights, sound and textures, and its UI components (text, image,
// button, scrollbar). They hold their values for the scripts; no sound plays and no pixel is drawn.
namespace UnityEngine
{
    public class Camera : Behaviour { }

    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1;
    }

    public class AudioSource : Behaviour
    {
        public void Play() { }
        public void PlayDelayed(float delay) { }
        public void Stop() { }
    }

    public enum TextureFormat { RGB24, RGBA32 }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
        }

        public int width { get; }
        public int height { get; }

        // Takes the image's bytes; it holds no pixels, so only an empty file fails.
        public bool LoadImage(byte[] data) => data != null && data.Length > 0;
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { name = texture?.name };
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = string.Empty;
    }

    public class Image : Behaviour
    {
        float fill = 1;

        public Sprite sprite { get; set; }
        public bool preserveAspect { get; set; }

        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp01(value); }
        }
    }

    public class Button : Behaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Scrollbar : Behaviour
    {
        public float value { get; set; }
    }
}
