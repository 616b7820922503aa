// Stand-in for the Unity engine: the built-in components the scripts use (camera, sound, animation,
// colliders, renderers) and the script attributes. Sounds are printed, not played.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public float orthographicSize = 5;
        public Rect rect = new Rect(0, 0, 1, 1);

        // The enabled camera tagged MainCamera.
        public static Camera main
        {
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); }
        }

        // A perspective projection onto Screen.width x Screen.height; z is the depth in front.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float pixels = Screen.height / 2f / MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            return new Vector3(Screen.width / 2f + v.x * pixels / v.z, Screen.height / 2f + v.y * pixels / v.z, v.z);
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("sound: " + clip.name);
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
            Console.WriteLine("sound: " + clip.name);
        }
    }

    // The controller is the host's table from a parameter to the state it leads to: a trigger by its
    // name, a bool as "Name=True" or "Name=False".
    public class Animator : Behaviour
    {
        public Dictionary<string, string> controller = new Dictionary<string, string>();
        string state = "";

        public void SetTrigger(string name)
        {
            Enter(name);
        }

        public void SetBool(string name, bool value)
        {
            Enter(name + "=" + value);
        }

        void Enter(string parameter)
        {
            if (controller.TryGetValue(parameter, out string next)) state = next;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(state);
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string state;

        internal AnimatorStateInfo(string state)
        {
            this.state = state;
        }

        public bool IsName(string name)
        {
            return state == name;
        }
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class AnimationState
    {
        public float length;
    }

    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string playing;

        public AnimationState this[string name] { get { return states[name]; } }

        public void AddClip(AnimationClip clip, string newName)
        {
            states[newName] = new AnimationState { length = clip.length };
        }

        public bool Play(string animation)
        {
            if (!states.ContainsKey(animation)) return false;
            playing = animation;
            return true;
        }

        public bool IsPlaying(string name)
        {
            return playing == name;
        }
    }

    // A sphere of the given radius around the object's position.
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public float radius = 0.5f;
    }

    // Moves stop on the ground plane y = 0.
    public class CharacterController : Collider
    {
        public bool isGrounded { get; private set; }

        public void Move(Vector3 motion)
        {
            if (!enabled) return;
            Vector3 p = transform.position + motion;
            isGrounded = p.y <= 0;
            if (isGrounded) p.y = 0;
            transform.position = p;
        }

        public bool SimpleMove(Vector3 speed)
        {
            if (!enabled) return false;
            transform.position += new Vector3(speed.x, 0, speed.z) * Time.deltaTime;
            return isGrounded;
        }
    }

    public class Collision
    {
        public GameObject gameObject { get; private set; }

        internal Collision(GameObject other)
        {
            gameObject = other;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type requiredComponent;

        public RequireComponent(Type requiredComponent)
        {
            this.requiredComponent = requiredComponent;
        }
    }

    public sealed class ExecuteInEditMode : Attribute
    {
    }

    public sealed class AddComponentMenu : Attribute
    {
        public string componentMenu;

        public AddComponentMenu(string menuName)
        {
            componentMenu = menuName;
        }
    }
}
