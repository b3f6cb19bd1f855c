// Stand-in for the engine's frame loop (not the engine): the host (player or test) calls Step once
// a frame and feeds input through Touch, Key and Type.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> destroyQueue = new List<Object>();

        internal static void QueueDestroy(Object obj) { if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj); }

        /// <summary>Every live component of an object that is active in the hierarchy.</summary>
        static List<MonoBehaviour> Live()
        {
            return objects.ToList().Where(o => !o.m_destroyed && o.activeInHierarchy)
                .SelectMany(o => o.components.ToList()).OfType<MonoBehaviour>()
                .Where(b => !b.m_destroyed && b.enabled).ToList();
        }

        /// <summary>Calls the message on the most derived class that declares it, as the engine does.</summary>
        public static void Send(Component c, string message)
        {
            for (System.Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
                if (m != null) { m.Invoke(c, null); return; }
            }
        }

        /// <summary>One frame: Start for new components, Update, coroutines, OnGUI, then the destroys.</summary>
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            List<MonoBehaviour> fresh;
            while ((fresh = Live().Where(b => !b.started).ToList()).Count > 0)
                foreach (MonoBehaviour b in fresh) { b.started = true; Send(b, "Start"); }
            foreach (MonoBehaviour b in Live()) if (!b.m_destroyed && b.gameObject.activeInHierarchy) Send(b, "Update");
            foreach (Coroutine c in coroutines.ToList())
                if (c.owner.m_destroyed || !c.routine.MoveNext()) coroutines.Remove(c);
            GUI.records.Clear();
            foreach (MonoBehaviour b in Live()) Send(b, "OnGUI");
            Input.EndFrame();
            while (destroyQueue.Count > 0)
            {
                Object obj = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                if (obj is GameObject go) DestroyObject(go);
                else if (obj is Component c && !c.m_destroyed) { c.m_destroyed = true; Send(c, "OnDestroy"); c.gameObject.components.Remove(c); }
                else obj.m_destroyed = true;
            }
        }

        static void DestroyObject(GameObject go)
        {
            if (go.m_destroyed) return;
            go.m_destroyed = true;
            foreach (Transform child in go.transform.children.ToList()) DestroyObject(child.gameObject);
            foreach (Component c in go.components.ToList()) { c.m_destroyed = true; Send(c, "OnDestroy"); }
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            objects.Remove(go);
        }

        /// <summary>The application quits: OnApplicationQuit on every component, then PlayerPrefs are written.</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour b in Live()) Send(b, "OnApplicationQuit");
            PlayerPrefs.Save();
        }

        /// <summary>Empties the scene (between tests), but for the objects kept.</summary>
        public static void Clear(Func<GameObject, bool> keep = null)
        {
            foreach (GameObject go in objects.ToList()) if (keep == null || !keep(go)) DestroyObject(go);
            coroutines.RemoveAll(c => c.owner.m_destroyed);
            destroyQueue.Clear();
        }

        /// <summary>The finger (mouse button 0) is at pos, pressed or not, from the next frame on.</summary>
        public static void Touch(Vector2 pos, bool pressed) { Input.SetTouch(pos, pressed); }
        public static void Key(KeyCode key, bool down) { Input.SetKey(key, down); }
        /// <summary>The open on-screen keyboard now holds this text.</summary>
        public static void Type(string text) { if (TouchScreenKeyboard.current != null) TouchScreenKeyboard.current.text = text; }

        public static IEnumerable<GameObject> Scene { get { return objects.Where(o => !o.m_destroyed); } }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
        public static float timeScale = 1f;
    }

    public static class Input
    {
        static bool s_pressed, s_wasPressed;
        static readonly HashSet<KeyCode> s_keys = new HashSet<KeyCode>(), s_keysBefore = new HashSet<KeyCode>();
        public static Vector3 mousePosition;

        internal static void SetTouch(Vector2 pos, bool pressed) { mousePosition = pos; s_pressed = pressed; }
        internal static void SetKey(KeyCode key, bool down) { if (down) s_keys.Add(key); else s_keys.Remove(key); }
        internal static void EndFrame()
        {
            s_wasPressed = s_pressed;
            s_keysBefore.Clear();
            s_keysBefore.UnionWith(s_keys);
        }

        public static bool GetMouseButton(int button) { return s_pressed; }
        public static bool GetMouseButtonDown(int button) { return s_pressed && !s_wasPressed; }
        public static bool GetMouseButtonUp(int button) { return !s_pressed && s_wasPressed; }
        public static bool GetKey(KeyCode key) { return s_keys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return s_keys.Contains(key) && !s_keysBefore.Contains(key); }
    }

    public static class Screen
    {
        public static int width = 640;
        public static int height = 960;
    }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static bool quitRequested;
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
        public static void Quit() { Console.WriteLine("Application.Quit"); quitRequested = true; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get { return Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant(); }
        }
    }

    public enum RuntimePlatform { OSXEditor, WindowsEditor, IPhonePlayer, Android, WindowsPlayer }
    public enum SystemLanguage { English, Spanish }
    public enum KeyCode { None, Escape, Return, Backspace, Space }
    public enum TextAlignment { Left, Center, Right }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum TouchScreenKeyboardType { Default, ASCIICapable, NumberPad, EmailAddress }

    /// <summary>The on-screen keyboard; its text is what the player types.</summary>
    public class TouchScreenKeyboard
    {
        internal static TouchScreenKeyboard current;
        public string text;
        public bool secure;
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type = TouchScreenKeyboardType.Default, bool autocorrection = true, bool multiline = false, bool secure = false)
        {
            current = new TouchScreenKeyboard { text = text, secure = secure };
            return current;
        }
    }
}
