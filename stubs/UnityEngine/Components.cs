// Stand-in for the Unity engine: physics, light, rendering and animation components. Nothing is drawn
// and no physics is simulated: they hold what the scripts give them, for a host to read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force,
        Acceleration
    }

    public class Rigidbody : Component
    {
        public float maxAngularVelocity = 7;
        public Vector3 angularVelocity;
        public readonly List<(Vector3, ForceMode)> forces = new List<(Vector3, ForceMode)>();
        public readonly List<(Vector3, ForceMode)> torques = new List<(Vector3, ForceMode)>();

        /// <summary>
        /// Forces are only recorded here and nothing moves the body, unlike Unity, whose physics
        /// applies them to the body's motion.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) => forces.Add((force, mode));

        public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force) => torques.Add((torque, mode));
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class Collision
    {
        public Collider collider;
    }

    public class Light : Component
    {
        public float intensity = 1;
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class Material : Object
    {
        Dictionary<int, float> floats = new Dictionary<int, float>();

        public void SetFloat(string name, float value) => SetFloat(Shader.PropertyToID(name), value);

        public void SetFloat(int nameID, float value) => floats[nameID] = value;

        public float GetFloat(string name) => floats.GetValueOrDefault(Shader.PropertyToID(name));

        internal override Object Clone()
        {
            Material copy = (Material)base.Clone();
            copy.floats = new Dictionary<int, float>(floats);
            return copy;
        }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name, out int id))
                ids[name] = id = ids.Count;
            return id;
        }
    }

    public class Animator : Component
    {
        // Bools and triggers alike, as Unity's GetBool reads both.
        readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => parameters[name] = value;

        /// <summary>
        /// A trigger stays true here until set otherwise; in Unity a trigger is reset once a
        /// transition uses it.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = true;

        public bool GetBool(string name) => parameters.GetValueOrDefault(name);
    }

    public struct AnimatorStateInfo
    {
    }

    public class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    public enum RenderMode
    {
        ScreenSpaceOverlay
    }

    [RequireComponent(typeof(RectTransform))]
    public class Canvas : Component
    {
        public RenderMode renderMode;
    }

    public class Font : Object
    {
    }

    public static class Resources
    {
        public static Object GetBuiltinResource(Type type, string path)
        {
            Object resource = (Object)Activator.CreateInstance(type);
            resource.name = path;
            return resource;
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public static Color black => new Color { a = 1 };
    }

    public enum TextAnchor
    {
        MiddleCenter
    }

    public abstract class PropertyAttribute : Attribute
    {
    }

    public class HeaderAttribute : PropertyAttribute
    {
        public readonly string header;

        public HeaderAttribute(string header)
        {
            this.header = header;
        }
    }

    public sealed class SerializeField : Attribute
    {
    }

    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }
}
