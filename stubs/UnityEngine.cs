// Stand-in for the Unity engine, which can't be had here: the objects, components and physics
// that the game's scripts call, and no more. The player loop that runs them is in Player.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Takes a game object out of its scene at once, with its children.
        /// </summary>
        public static void Destroy(Object _obj)
        {
            // Unity destroys at the end of the frame and also accepts a component; this stub acts
            // at once, and a component passed here fails the cast.
            Player.Destroy((GameObject)_obj);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_active = true, m_destroyed;

        public GameObject(string _name)
        {
            name = _name;
            AddComponent<Transform>();
            Player.objects.Add(this);
        }

        public Transform transform { get { return (Transform)m_components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_active; } }

        public bool activeInHierarchy
        {
            get { return m_active && !m_destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool _value)
        {
            m_active = _value;
        }

        /// <summary>
        /// Unity runs Awake as soon as a script is added to an active object; here Awake waits for
        /// the next Player.Frame.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            m_components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in m_components)
                if (c is T)
                    return (T)c;
            return null;
        }

        public void SendMessage(string _method)
        {
            SendMessage(_method, null);
        }

        /// <summary>
        /// Calls the method on every script of the object, private ones included.
        /// </summary>
        public void SendMessage(string _method, object _value)
        {
            bool found = false;
            foreach (Component c in m_components.ToArray())
            {
                MethodInfo m = c is MonoBehaviour ? ((MonoBehaviour)c).Find(_method) : null;
                if (m == null)
                    continue;
                found = true;
                m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new object[] { _value }, null);
            }
            if (!found)
                Console.Error.WriteLine("SendMessage " + _method + " has no receiver!");
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string _tag)
        {
            return Player.objects.Find(g => g.tag == _tag && g.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }

        public bool CompareTag(string _tag)
        {
            return gameObject.tag == _tag;
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool m_awake, m_started;

        public static void print(object _message)
        {
            Console.Error.WriteLine(_message);
        }

        public void StartCoroutine(IEnumerator _routine)
        {
            Player.StartCoroutine(this, _routine);
        }

        public void StartCoroutine(string _method)
        {
            StartCoroutine((IEnumerator)Find(_method).Invoke(this, null));
        }

        internal MethodInfo Find(string _method)
        {
            return GetType().GetMethod(_method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }
    }

    /// <summary>
    /// A child's position follows its parent's; rotation is kept as Euler angles.
    /// </summary>
    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition, eulerAngles, localScale = Vector3.one;

        /// <summary>
        /// Unity also applies the parent's rotation and scale; this stub only adds positions.
        /// </summary>
        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Vector3 lossyScale
        {
            get
            {
                Vector3 s = parent == null ? Vector3.one : parent.lossyScale;
                return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
            }
        }

        public void Rotate(Vector3 _euler)
        {
            eulerAngles += _euler;
        }

        public void Rotate(Vector3 _axis, float _angle)
        {
            Rotate(_axis * _angle);
        }
    }

    /// <summary>
    /// A box, hit on its world x,y extent; a scale of 0 leaves nothing to hit.
    /// </summary>
    public class Collider : Component
    {
        public Vector3 center, size = Vector3.one;

        internal bool Hit(Vector3 _point)
        {
            Vector3 s = transform.lossyScale, p = transform.position;
            return Math.Abs(_point.x - p.x - center.x * s.x) < size.x * s.x / 2
                && Math.Abs(_point.y - p.y - center.y * s.y) < size.y * s.y / 2;
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 _origin, Vector3 _direction)
        {
            origin = _origin;
            direction = _direction;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>
        /// Rays run along +z, as the camera looks; the nearest active collider in reach is hit.
        /// </summary>
        public static bool Raycast(Ray _ray, out RaycastHit _hit, float _maxDistance)
        {
            _hit = new RaycastHit();
            foreach (GameObject go in Player.objects)
            {
                Collider c = go.GetComponent<Collider>();
                // Unity follows the ray's direction and measures to the collider's surface; this
                // stub always looks along +z from the origin's x,y and measures to the object's z.
                float d = go.transform.position.z - _ray.origin.z;
                if (c != null && go.activeInHierarchy && d >= 0 && d <= _maxDistance && c.Hit(_ray.origin))
                {
                    _maxDistance = d;
                    _hit.collider = c;
                }
            }
            return _hit.collider != null;
        }
    }

    /// <summary>
    /// Orthographic, looking along +z at a screen of pixelWidth x pixelHeight, (0,0) bottom left.
    /// </summary>
    public class Camera : Component
    {
        public float orthographicSize = 1;
        public int pixelWidth = 480, pixelHeight = 800;

        public static Camera main
        {
            get
            {
                // Unity returns the first enabled camera tagged MainCamera; this stub takes the
                // first active object with a camera, whatever its tag.
                GameObject go = Player.objects.Find(g => g.activeInHierarchy && g.GetComponent<Camera>() != null);
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 _point)
        {
            float unit = 2 * orthographicSize / pixelHeight;
            Vector3 p = transform.position;
            return new Vector3(p.x + (_point.x - pixelWidth / 2f) * unit, p.y + (_point.y - pixelHeight / 2f) * unit, p.z + _point.z);
        }

        public Ray ScreenPointToRay(Vector3 _point)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(_point.x, _point.y, 0)), Vector3.forward);
        }
    }

    public class Light : Component
    {
        public float intensity = 1;
    }

    public class TextMesh : Component
    {
        public string text = "";
        public int fontSize;
    }

    public class HideInInspector : Attribute
    {
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string _menuName)
        {
        }
    }
}
