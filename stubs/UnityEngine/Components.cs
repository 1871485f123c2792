// Stand-in for the Unity engine's built-in components and assets (camera, GUI, textures, renderers,
// sound, particles, animators, colliders): headless, holding only the state the game's scripts use.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Looks straight down; points on the screen map to and from the ground plane.</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }

        /// <summary>Pixels per world unit at the given depth below the camera.</summary>
        private float PixelsPerUnit(float depth)
        {
            return Screen.height / 2f / (depth * (float)Math.Tan(fieldOfView * Math.PI / 360));
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var eye = transform.position;
            float depth = eye.y - position.y, scale = PixelsPerUnit(depth);
            return new Vector3(Screen.width / 2f + (position.x - eye.x) * scale, Screen.height / 2f + (position.z - eye.z) * scale, depth);
        }

        /// <summary>The point whose depth below the camera is the z of the screen point.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var eye = transform.position;
            float scale = PixelsPerUnit(position.z);
            return new Vector3(eye.x + (position.x - Screen.width / 2f) / scale, eye.y - position.z, eye.z + (position.y - Screen.height / 2f) / scale);
        }
    }

    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    public class GUISkin : Object { }

    public static class GUI
    {
        public static GUISkin skin { get; set; }

        public static void Label(Rect position, string text) { Engine.labels.Add(text); }

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { }
    }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    /// <summary>A blank clip of 3 s.</summary>
    public class MovieTexture : Texture
    {
        private float startTime = float.NegativeInfinity;

        public bool isPlaying { get { return Time.time - startTime < 3; } }

        public void Play() { startTime = Time.time; }
    }

    /// <summary>Placed at transform.position, as screen fractions, plus pixelInset.</summary>
    public class GUITexture : Behaviour
    {
        public Rect pixelInset;

        public bool HitTest(Vector3 screenPosition)
        {
            var at = transform.position;
            var area = new Rect(at.x * Screen.width + pixelInset.x, at.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
            return area.Contains(screenPosition);
        }
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class SpriteRenderer : Renderer { }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool isPlaying;

        public void Play() { isPlaying = true; }
    }

    public class ParticleSystem : Component
    {
        public float emissionRate;
    }

    /// <summary>Holds its parameters; plays nothing.</summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) { bools[name] = value; }
    }

    /// <summary>A sphere around the object's position.</summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public float radius = 0.5f;
    }

    /// <summary>Moves on the ground with nothing in the way.</summary>
    public class CharacterController : Collider
    {
        public Vector3 velocity { get; private set; }

        public bool SimpleMove(Vector3 speed)
        {
            speed.y = 0;
            velocity = speed;
            var position = transform.position + speed * Time.deltaTime;
            position.y = 0;
            transform.position = position;
            return true;
        }
    }
}
