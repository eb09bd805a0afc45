// Stand-in for the Unity engine's cameras, sprites and textures (UnityEngine). Nothing is drawn:
// a RenderTexture stays blank; PNG encoding is real (StbImageWriteSharp).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StbImageWriteSharp;

namespace UnityEngine {
    public static class Screen {
        /// <summary>
        /// Fixed at 720 by 1280 here, while Unity reports the real display size.
        /// </summary>
        public static int width = 720, height = 1280;
    }

    // Orthographic only.
    public class Camera : Behaviour {
        internal static List<Camera> all = new List<Camera>();
        /// <summary>
        /// Gives the first camera ever constructed, since none is ever removed from the list, with
        /// no tag check; Unity gives the first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => all.FirstOrDefault();
        public float orthographicSize = 5;
        public RenderTexture targetTexture;

        public Camera() { all.Add(this); }

        public Vector3 ViewportToWorldPoint(Vector3 position) {
            var p = transform.position;
            float h = orthographicSize, w = h * Screen.width / Screen.height;
            return new Vector3(p.x + (position.x * 2 - 1) * w, p.y + (position.y * 2 - 1) * h, p.z + position.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 position) =>
            ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));

        internal bool Sees(Bounds b) {
            Vector3 low = ViewportToWorldPoint(Vector3.zero), high = ViewportToWorldPoint(new Vector3(1, 1, 0));
            return b.max.x > low.x && b.min.x < high.x && b.max.y > low.y && b.min.y < high.y;
        }
    }

    public class Renderer : Component {
        public virtual Bounds bounds => default;
        // The bounds overlap a camera's view.
        public bool isVisible => Camera.all.Any(c => c.Sees(bounds));
    }

    public class SpriteRenderer : Renderer {
        public Sprite sprite;

        // The sprite's size turned by the rotations above it, as an axis-aligned box.
        public override Bounds bounds {
            get {
                float w = sprite.rect.width / sprite.pixelsPerUnit, h = sprite.rect.height / sprite.pixelsPerUnit;
                double a = transform.worldAngle * Math.PI / 180;
                float cos = Math.Abs((float)Math.Cos(a)), sin = Math.Abs((float)Math.Sin(a));
                return new Bounds(transform.position, new Vector3(w * cos + h * sin, w * sin + h * cos, 0));
            }
        }
    }

    public class Sprite : Object {
        public Rect rect;
        public float pixelsPerUnit;
        /// <summary>
        /// Ignores the texture and the pivot, both of which a Unity sprite keeps.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) =>
            new Sprite { rect = rect, pixelsPerUnit = pixelsPerUnit };
    }

    public enum TextureFormat { RGB24 }

    public class Texture2D : Object {
        public int width, height;
        byte[] pixels;

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 3];
        }

        // Copies the rect of the active RenderTexture, row by row.
        public void ReadPixels(Rect source, int destX, int destY) {
            var from = RenderTexture.active;
            for (int y = 0; y < (int)source.height; y++) {
                Array.Copy(from.pixels, (((int)source.y + y) * from.width + (int)source.x) * 3, pixels, ((destY + y) * width + destX) * 3, (int)source.width * 3);
            }
        }
        /// <summary>
        /// An empty body here, while Unity uploads the changed pixels to the GPU.
        /// </summary>
        public void Apply() { }

        public byte[] EncodeToPNG() {
            var png = new MemoryStream();
            new ImageWriter().WritePng(pixels, width, height, ColorComponents.RedGreenBlue, png);
            return png.ToArray();
        }
    }

    public class RenderTexture : Object {
        public static RenderTexture active;
        public int width, height;
        internal byte[] pixels;

        public RenderTexture(int width, int height, int depth) {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 3];
        }
    }
}
