// Stand-in for the Unity engine's player: the loop that a host drives frame by frame, with time,
// input, scenes, the application and PlayerPrefs, as far as the game's scripts call them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host registers the scenes in build order, loads the first and runs the frames.
    /// </summary>
    public static class Player
    {
        class Routine
        {
            public MonoBehaviour m_owner;
            public IEnumerator m_routine;
            public int m_frame;
            public float m_until;
        }

        static readonly List<KeyValuePair<string, Action>> s_scenes = new List<KeyValuePair<string, Action>>();
        static readonly List<Routine> s_routines = new List<Routine>();
        public static readonly List<GameObject> objects = new List<GameObject>();

        /// <summary>
        /// What the game asked of the outside: ads, analytics, the store page, quitting.
        /// </summary>
        public static readonly List<string> asked = new List<string>();
        public static bool quit;
        internal static int s_loaded, s_frame;
        internal static AsyncOperation s_load;

        public static void Reset()
        {
            s_scenes.Clear();
            LoadScene(-1);
            asked.Clear();
            quit = false;
            s_load = null;
            Time.time = 0;
            Input.SetTouch(null);
            Input.SetKey(KeyCode.Escape, false);
        }

        public static void AddScene(string _name, Action _build)
        {
            s_scenes.Add(new KeyValuePair<string, Action>(_name, _build));
        }

        internal static int SceneIndex(string _name)
        {
            return s_scenes.FindIndex(s => s.Key == _name);
        }

        /// <summary>
        /// Destroys every object of the scene before, then builds the new one.
        /// </summary>
        public static void LoadScene(int _index)
        {
            foreach (GameObject go in objects)
                go.m_destroyed = true;
            objects.Clear();
            s_routines.Clear();
            s_loaded = _index;
            if (_index >= 0)
                s_scenes[_index].Value();
        }

        public static void Ask(string _what)
        {
            Console.WriteLine(_what);
            asked.Add(_what);
        }

        internal static void Destroy(GameObject _go)
        {
            _go.m_destroyed = true;
            objects.Remove(_go);
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == _go.transform)
                    Destroy(go);
        }

        /// <summary>
        /// One frame: Awake, Start and Update on the active objects' scripts, then the coroutines,
        /// then a scene load that was asked for. Nothing runs once the game has quit.
        /// </summary>
        public static void Frame(float _deltaTime)
        {
            if (quit)
                return;
            s_frame++;
            Time.deltaTime = _deltaTime;
            Time.time += _deltaTime;
            Input.NextFrame();
            foreach (MonoBehaviour b in Live())
                if (!b.m_awake)
                {
                    b.m_awake = true;
                    Call(b, "Awake");
                }
            foreach (MonoBehaviour b in Live())
                if (b.m_awake && !b.m_started)
                {
                    b.m_started = true;
                    Call(b, "Start");
                }
            foreach (MonoBehaviour b in Live())
                if (b.m_started)
                    Call(b, "Update");
            foreach (Routine r in s_routines.ToArray())
                if (r.m_owner.gameObject.m_destroyed)
                    s_routines.Remove(r);
                else if (r.m_frame < s_frame && Time.time >= r.m_until)
                    Step(r);
            if (s_load != null && s_load.progress < 1)
                s_load.progress = 1;
            else if (s_load != null)
            {
                AsyncOperation load = s_load;
                s_load = null;
                LoadScene(load.m_scene);
                load.isDone = true;
            }
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            foreach (GameObject go in objects.ToArray())
                foreach (MonoBehaviour b in go.m_components.OfType<MonoBehaviour>().ToArray())
                    if (go.activeInHierarchy)
                        yield return b;
        }

        static void Call(MonoBehaviour _b, string _method)
        {
            MethodInfo m = _b.Find(_method);
            if (m != null)
                m.Invoke(_b, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        internal static void StartCoroutine(MonoBehaviour _owner, IEnumerator _routine)
        {
            Routine r = new Routine { m_owner = _owner, m_routine = _routine };
            s_routines.Add(r);
            Step(r);
        }

        /// <summary>
        /// Runs a coroutine to its next yield: WaitForSeconds waits that much game time, any other
        /// value a frame.
        /// </summary>
        static void Step(Routine _r)
        {
            _r.m_frame = s_frame;
            if (!_r.m_routine.MoveNext())
                s_routines.Remove(_r);
            else
            {
                WaitForSeconds wait = _r.m_routine.Current as WaitForSeconds;
                _r.m_until = wait == null ? 0 : Time.time + wait.m_seconds;
            }
        }
    }

    public static class Time
    {
        public static float deltaTime, time;
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public struct Touch
    {
        public Vector2 position;
    }

    /// <summary>
    /// One finger and the keys, set by the host; the first frame of a touch is also a click.
    /// </summary>
    public static class Input
    {
        static Vector2? s_touch;
        static bool s_began, s_click;
        static readonly HashSet<KeyCode> s_keys = new HashSet<KeyCode>();

        public static Vector3 mousePosition;

        public static int touchCount { get { return s_touch.HasValue ? 1 : 0; } }

        public static Touch GetTouch(int _index)
        {
            return new Touch { position = s_touch.Value };
        }

        public static bool GetKey(KeyCode _key)
        {
            return s_keys.Contains(_key);
        }

        public static bool GetMouseButtonDown(int _button)
        {
            return _button == 0 && s_click;
        }

        /// <summary>
        /// A screen point puts the finger down there or moves it; null lifts it.
        /// </summary>
        public static void SetTouch(Vector2? _position)
        {
            s_began |= s_touch == null && _position != null;
            s_touch = _position;
            if (_position != null)
                mousePosition = _position.Value;
        }

        public static void SetKey(KeyCode _key, bool _down)
        {
            if (_down)
                s_keys.Add(_key);
            else
                s_keys.Remove(_key);
        }

        internal static void NextFrame()
        {
            s_click = s_began;
            s_began = false;
        }
    }

    public class WaitForSeconds
    {
        internal float m_seconds;

        public WaitForSeconds(float _seconds)
        {
            m_seconds = _seconds;
        }
    }

    /// <summary>
    /// A scene load: loaded at the end of the frame it is asked in, switched to at the end of the next.
    /// </summary>
    public class AsyncOperation
    {
        public bool isDone;
        public float progress;
        internal int m_scene;
    }

    public static class Application
    {
        public static string bundleIdentifier = "";

        public static int loadedLevel { get { return Player.s_loaded; } }

        public static AsyncOperation LoadLevelAsync(string _name)
        {
            return Player.s_load = new AsyncOperation { m_scene = Player.SceneIndex(_name) };
        }

        public static void LoadLevel(int _index)
        {
            Player.s_load = new AsyncOperation { m_scene = _index, progress = 1 };
        }

        public static void OpenURL(string _url)
        {
            Player.Ask("open " + _url);
        }

        public static void Quit()
        {
            Player.Ask("quit");
            Player.quit = true;
        }
    }

    /// <summary>
    /// Kept in a file, so that saves outlive a launch; every change is written at once.
    /// </summary>
    public static class PlayerPrefs
    {
        public static string path = "PlayerPrefs.txt";
        static Dictionary<string, object> s_data;

        static Dictionary<string, object> Data
        {
            get
            {
                if (s_data == null)
                {
                    s_data = new Dictionary<string, object>();
                    foreach (string line in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
                    {
                        string[] part = line.Split('\t');
                        s_data[part[0]] = part[1] == "i" ? int.Parse(part[2]) : (object)part[2];
                    }
                }
                return s_data;
            }
        }

        static void Set(string _key, object _value)
        {
            Data[_key] = _value;
            Save();
        }

        static void Save()
        {
            File.WriteAllLines(path, Data.Select(d => d.Key + (d.Value is int ? "\ti\t" : "\ts\t") + d.Value));
        }

        public static bool HasKey(string _key) { return Data.ContainsKey(_key); }
        public static int GetInt(string _key) { object v; return Data.TryGetValue(_key, out v) && v is int ? (int)v : 0; }
        public static string GetString(string _key) { object v; Data.TryGetValue(_key, out v); return v as string ?? ""; }
        public static void SetInt(string _key, int _value) { Set(_key, _value); }
        public static void SetString(string _key, string _value) { Set(_key, _value); }

        public static void DeleteAll()
        {
            Data.Clear();
            Save();
        }
    }
}
