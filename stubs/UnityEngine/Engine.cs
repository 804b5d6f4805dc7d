// Stand-in for Unity's player loop, scene loading and message sending, driven by the host: it
// runs the frames, registers a builder for each scene and says what is tapped and what touches.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

  public static class Engine {
    /// <summary>
    /// The objects at the root of the scene, the kept ones included.
    /// </summary>
    public static List<GameObject> s_roots = new List<GameObject>();
    public static Dictionary<string, Action> s_builders = new Dictionary<string, Action>();
    internal static string s_sScene;
    internal static string s_sNextScene;
    static bool s_bLoading;
    static double s_dFixedTime;
    static Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();

    /// <summary>
    /// One frame: fixed steps of scaled time (FixedUpdate, then the bodies move), then Update, then
    /// the scene load asked for during the frame.
    /// </summary>
    public static void Frame(float fSeconds) {
      Time.deltaTime = fSeconds * Time.timeScale;
      for (s_dFixedTime += Time.deltaTime; s_dFixedTime >= Time.fixedDeltaTime - 1e-6; s_dFixedTime -= Time.fixedDeltaTime) {
        Each("FixedUpdate");
        foreach (Rigidbody r in All<Rigidbody>()) {
          r.Step();
        }
      }
      Each("Update");
      Load();
    }

    static void Each(string sMessage) {
      foreach (MonoBehaviour b in All<MonoBehaviour>()) {
        if (b.enabled && b.gameObject.activeInHierarchy && !b.m_bStarted) {
          b.m_bStarted = true;
          Call(b, "Start", null);
        }
        if (b.enabled && b.gameObject.activeInHierarchy) {
          Call(b, sMessage, null);
        }
      }
    }

    /// <summary>
    /// Removes every object not kept by DontDestroyOnLoad and builds the scene asked for.
    /// </summary>
    public static void Load() {
      string sName = s_sNextScene;
      s_sNextScene = null;
      if (sName == null) {
        return;
      }
      if (!s_builders.ContainsKey(sName)) {
        Debug.LogError("Scene '" + sName + "' has no builder");
        return;
      }
      s_roots.RemoveAll(g => !g.m_bKept);
      s_sScene = sName;
      s_bLoading = true;
      s_builders[sName]();
      s_bLoading = false;
      foreach (GameObject g in s_roots.ToArray()) {
        Awake(g);
      }
    }

    /// <summary>
    /// Awake for the behaviours of an object that is active in the scene, once each.
    /// </summary>
    internal static void Awake(GameObject g) {
      Transform t = g.transform;
      while (t.parent != null) {
        t = t.parent;
      }
      if (!s_bLoading && g.activeInHierarchy && s_roots.Contains(t.gameObject)) {
        foreach (MonoBehaviour b in Under<MonoBehaviour>(g, new List<MonoBehaviour>())) {
          if (!b.m_bAwoken) {
            b.m_bAwoken = true;
            Call(b, "Awake", null);
          }
        }
      }
    }

    /// <summary>
    /// The components of type T on the active objects of the scene.
    /// </summary>
    internal static List<T> All<T>() where T : Component {
      List<T> list = new List<T>();
      foreach (GameObject g in s_roots.ToArray()) {
        Under(g, list);
      }
      return list;
    }

    static List<T> Under<T>(GameObject g, List<T> list) where T : Component {
      if (g.activeSelf) {
        foreach (Component c in g.m_components) {
          if (c is T) {
            list.Add((T)c);
          }
        }
        foreach (Transform t in g.transform.m_children.ToArray()) {
          Under(t.gameObject, list);
        }
      }
      return list;
    }

    /// <summary>
    /// A tap on an object: OnMouseDown to its behaviours.
    /// </summary>
    public static void Tap(GameObject g) {
      if (Touchable(g)) {
        Send(g, "OnMouseDown", null);
      }
    }

    /// <summary>
    /// A contact between two objects (OnCollisionEnter, OnTriggerEnter or OnTriggerExit), sent to
    /// the behaviours of both, disabled ones too.
    /// </summary>
    public static void Contact(string sMessage, GameObject a, GameObject b) {
      if (Touchable(a) && Touchable(b)) {
        bool bCollision = sMessage == "OnCollisionEnter";
        Send(a, sMessage, bCollision ? new Collision(b) : (object)b.GetComponent<Collider>());
        Send(b, sMessage, bCollision ? new Collision(a) : (object)a.GetComponent<Collider>());
      }
    }

    static bool Touchable(GameObject g) {
      Collider c = g?.GetComponent<Collider>();
      return c != null && c.enabled && g.activeInHierarchy;
    }

    static void Send(GameObject g, string sMessage, object arg) {
      foreach (Component c in g.m_components.ToArray()) {
        if (c is MonoBehaviour) {
          Call((MonoBehaviour)c, sMessage, arg);
        }
      }
    }

    /// <summary>
    /// Calls a message method, private or public, if the behaviour has one; an exception is logged
    /// and the loop goes on, as in Unity.
    /// </summary>
    static void Call(MonoBehaviour b, string sMessage, object arg) {
      string sKey = b.GetType().FullName + "." + sMessage;
      if (!s_methods.ContainsKey(sKey)) {
        s_methods[sKey] = b.GetType().GetMethod(sMessage, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
      }
      MethodInfo m = s_methods[sKey];
      try {
        m?.Invoke(b, m.GetParameters().Length == 0 ? null : new object[] { arg });
      }
      catch (TargetInvocationException e) {
        Debug.LogError(e.InnerException);
      }
    }
  }
}
