// Stand-in for the Unity engine: bodies, contacts, animators, sprites and sounds, which keep their values and draw or play nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Impulse
    }

    public class Rigidbody2D : Component
    {
        Vector2 impulse;

        public Vector2 velocity;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }

        /// <summary>
        /// Mode and mass are ignored and the force is added to velocity as it is at the next Step,
        /// whereas Unity's Impulse divides it by mass.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode) => impulse += force;

        internal void Step()
        {
            velocity += impulse;
            impulse = Vector2.zero;
            // No gravity or collisions act here, unlike Unity's physics.
            position += velocity * Time.deltaTime;
        }
    }

    public class Collider2D : Component
    {
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public class Animator : Component
    {
        public Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value) => parameters[name] = value;

        public bool GetBool(string name) => parameters.TryGetValue(name, out object value) && (bool)value;

        public void SetTrigger(string name) => parameters[name] = (parameters.TryGetValue(name, out object count) ? (int)count : 0) + 1;

        internal override Component Copy()
        {
            var copy = (Animator)base.Copy();
            copy.parameters = new Dictionary<string, object>(parameters);
            return copy;
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool enabled = true;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;

        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;

        public WaitForSecondsRealtime(float time)
        {
            seconds = time;
        }
    }
}
