// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour and
// Transform. Objects live in the scene list of Engine; Instantiate copies a prefab's hierarchy.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

  /// <summary>
  /// Unity's Object overloads == so a destroyed object equals null; this one has no such overload,
  /// so a destroyed object stays non-null here.
  /// </summary>
  public class Object {
    public virtual string name { get; set; }

    public static T Instantiate<T>(T original) where T : Object {
      return Instantiate(original, null);
    }

    /// <summary>
    /// Copies the whole hierarchy with every component; references into the original hierarchy
    /// are pointed at their copies, other references are shared.
    /// </summary>
    public static T Instantiate<T>(T original, Transform parent) where T : Object {
      GameObject go = original as GameObject ?? ((Component)(Object)original).gameObject;
      Dictionary<Object, Object> map = new Dictionary<Object, Object>();
      GameObject copy = Copy(go, parent, map);
      copy.name = go.name + "(Clone)";
      foreach (Object o in map.Values) {
        for (Type t = o.GetType(); t.Assembly != typeof(Object).Assembly; t = t.BaseType) {
          foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
            object value = f.GetValue(o);
            Object[] array = value as Object[];
            if (array != null) {
              array = (Object[])array.Clone();
              for (int i = 0; i < array.Length; ++i) {
                array[i] = Mapped(array[i], map);
              }
              f.SetValue(o, array);
            }
            else if (value is Object) {
              f.SetValue(o, Mapped((Object)value, map));
            }
          }
        }
      }
      Engine.Awake(copy);
      return (T)map[original];
    }

    static Object Mapped(Object o, Dictionary<Object, Object> map) {
      return o != null && map.ContainsKey(o) ? map[o] : o;
    }

    static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map) {
      GameObject copy = new GameObject(original.name, parent);
      copy.tag = original.tag;
      copy.m_bActive = original.m_bActive;
      copy.transform.localPosition = original.transform.localPosition;
      copy.transform.localEulerAngles = original.transform.localEulerAngles;
      copy.transform.localScale = original.transform.localScale;
      map[original] = copy;
      map[original.transform] = copy.transform;
      foreach (Component c in original.m_components) {
        if (c != original.transform) {
          Component k = c.Clone(copy);
          copy.m_components.Add(k);
          map[c] = k;
        }
      }
      foreach (Transform t in original.transform.m_children) {
        Copy(t.gameObject, copy.transform, map);
      }
      return copy;
    }

    /// <summary>
    /// Removes a component from its object, or an object from the scene; twice is harmless.
    /// </summary>
    public static void Destroy(Object o) {
      // Removal happens at once; Unity destroys at the end of the frame, so code later in the same
      // frame still sees the object there.
      if (o is Component) {
        ((Component)o).gameObject.m_components.Remove((Component)o);
      }
      else {
        ((GameObject)o).transform.SetParent(null);
        Engine.s_roots.Remove((GameObject)o);
      }
    }

    public static void DontDestroyOnLoad(Object o) {
      (o as GameObject ?? ((Component)o).gameObject).m_bKept = true;
    }
  }

  public sealed class GameObject : Object {
    /// <summary>
    /// Any string is accepted; Unity throws when the tag is not defined in its tag list.
    /// </summary>
    public string tag = "Untagged";
    internal List<Component> m_components = new List<Component>();
    internal bool m_bActive = true;
    internal bool m_bKept;

    public Transform transform { get; private set; }

    public GameObject(string name) : this(name, null) {
    }

    internal GameObject(string name, Transform parent) {
      this.name = name;
      transform = AddComponent<Transform>();
      Engine.s_roots.Add(this);
      transform.SetParent(parent);
    }

    public bool activeSelf {
      get { return m_bActive; }
    }

    public bool activeInHierarchy {
      get { return m_bActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
    }

    public void SetActive(bool bActive) {
      bool bWasActive = activeInHierarchy;
      m_bActive = bActive;
      // Only Awake is sent, once per behaviour; Unity also sends OnEnable on activation and
      // OnDisable on deactivation.
      if (!bWasActive) {
        Engine.Awake(this);
      }
    }

    /// <summary>
    /// Finds by base type too, so GetComponent of Collider finds any collider.
    /// </summary>
    public T GetComponent<T>() where T : Component {
      foreach (Component c in m_components) {
        if (c is T) {
          return (T)c;
        }
      }
      return null;
    }

    /// <summary>
    /// No Awake here, while Unity calls Awake at once on a behaviour added to an active object; in
    /// this stub it waits for Engine.Load, SetActive or Instantiate.
    /// </summary>
    public T AddComponent<T>() where T : Component, new() {
      T c = new T();
      c.gameObject = this;
      m_components.Add(c);
      return c;
    }
  }

  public class Component : Object {
    public GameObject gameObject { get; internal set; }

    public Transform transform {
      get { return gameObject.transform; }
    }

    public string tag {
      get { return gameObject.tag; }
    }

    public override string name {
      get { return gameObject.name; }
      set { gameObject.name = value; }
    }

    public T GetComponent<T>() where T : Component {
      return gameObject.GetComponent<T>();
    }

    internal virtual Component Clone(GameObject go) {
      // MemberwiseClone copies every field, private and unserialized ones too, and shares list
      // fields with the original; Unity's Instantiate copies only serialized fields and gives each
      // copy its own lists.
      Component c = (Component)MemberwiseClone();
      c.gameObject = go;
      return c;
    }
  }

  public class Behaviour : Component {
    public bool enabled = true;
  }

  public class MonoBehaviour : Behaviour {
    internal bool m_bAwoken;
    internal bool m_bStarted;

    internal override Component Clone(GameObject go) {
      MonoBehaviour b = (MonoBehaviour)base.Clone(go);
      b.m_bAwoken = b.m_bStarted = false;
      return b;
    }
  }

  /// <summary>
  /// Position and rotation relative to the parent; rotations are Euler angles in degrees applied
  /// z, then x, then y, as in Unity. Scale is kept but left out of positions.
  /// </summary>
  public class Transform : Component {
    public Vector3 localPosition;
    public Vector3 localEulerAngles;
    public Vector3 localScale = Vector3.one;
    internal List<Transform> m_children = new List<Transform>();
    Transform m_parent;

    /// <summary>
    /// Setting the parent keeps the world position and rotation.
    /// </summary>
    public Transform parent {
      get { return m_parent; }
      set {
        Vector3 v3Position = position;
        Vector3 v3Euler = eulerAngles;
        SetParent(value);
        position = v3Position;
        eulerAngles = v3Euler;
      }
    }

    internal void SetParent(Transform t) {
      if (m_parent != null) {
        m_parent.m_children.Remove(this);
      }
      else {
        Engine.s_roots.Remove(gameObject);
      }
      m_parent = t;
      if (t != null) {
        t.m_children.Add(this);
      }
      else {
        Engine.s_roots.Add(gameObject);
      }
    }

    public int childCount {
      get { return m_children.Count; }
    }

    public Transform GetChild(int i) {
      return m_children[i];
    }

    public Vector3 position {
      get { return m_parent == null ? localPosition : m_parent.position + m_parent.TransformDirection(localPosition); }
      set { localPosition = m_parent == null ? value : m_parent.InverseTransformDirection(value - m_parent.position); }
    }

    public Vector3 eulerAngles {
      get { return Euler(forward, right); }
      set {
        Vector3 v3Forward = Turn(value, Vector3.forward), v3Right = Turn(value, Vector3.right);
        if (m_parent != null) {
          v3Forward = m_parent.InverseTransformDirection(v3Forward);
          v3Right = m_parent.InverseTransformDirection(v3Right);
        }
        localEulerAngles = Euler(v3Forward, v3Right);
      }
    }

    public Vector3 forward {
      get { return TransformDirection(Vector3.forward); }
    }

    public Vector3 right {
      get { return TransformDirection(Vector3.right); }
    }

    /// <summary>
    /// Turns about the object's own axes.
    /// </summary>
    public void Rotate(Vector3 v3Euler) {
      localEulerAngles = Euler(Turn(localEulerAngles, Turn(v3Euler, Vector3.forward)), Turn(localEulerAngles, Turn(v3Euler, Vector3.right)));
    }

    public Vector3 TransformDirection(Vector3 v) {
      v = Turn(localEulerAngles, v);
      return m_parent == null ? v : m_parent.TransformDirection(v);
    }

    public Vector3 InverseTransformDirection(Vector3 v) {
      if (m_parent != null) {
        v = m_parent.InverseTransformDirection(v);
      }
      Turn(ref v.z, ref v.x, -localEulerAngles.y);
      Turn(ref v.y, ref v.z, -localEulerAngles.x);
      Turn(ref v.x, ref v.y, -localEulerAngles.z);
      return v;
    }

    static Vector3 Turn(Vector3 v3Euler, Vector3 v) {
      Turn(ref v.x, ref v.y, v3Euler.z);
      Turn(ref v.y, ref v.z, v3Euler.x);
      Turn(ref v.z, ref v.x, v3Euler.y);
      return v;
    }

    static void Turn(ref float a, ref float b, float fDegrees) {
      double r = fDegrees * Math.PI / 180, c = Math.Cos(r), s = Math.Sin(r);
      float fA = a;
      a = (float)(fA * c - b * s);
      b = (float)(fA * s + b * c);
    }

    /// <summary>
    /// The Euler angles of the rotation that turns forward and right into these directions.
    /// </summary>
    static Vector3 Euler(Vector3 v3Forward, Vector3 v3Right) {
      float x = Degrees(Math.Asin(Math.Clamp(-v3Forward.y, -1, 1)));
      float y = Degrees(Math.Atan2(v3Forward.x, v3Forward.z));
      Vector3 v = v3Right;
      Turn(ref v.z, ref v.x, -y);
      Turn(ref v.y, ref v.z, -x);
      return new Vector3(x, y, Degrees(Math.Atan2(v.y, v.x)));
    }

    static float Degrees(double fRadians) {
      // Angles are rounded to a thousandth of a degree, which Unity does not do.
      double d = Math.Round(fRadians * 180 / Math.PI, 3) % 360;
      return (float)(d < 0 ? d + 360 : d);
    }
  }
}
