// Stand-in for the rest of the Unity engine that the game calls: time, input, screen, camera,
// log, saved preferences, a plain rigid body, colliders, and blank art and sound (materials,
// sprites, animators, audio, particles, UI texts and images, the audio mixer).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

  public static class Time {
    public static float deltaTime;
    public static float timeScale = 1;
    public static float fixedDeltaTime = 0.02f;
  }

  /// <summary>
  /// Set by the host: where the finger is, and whether it went down, is held or lifted this frame.
  /// </summary>
  public static class Input {
    public static Vector3 mousePosition;
    public static bool s_bDown;
    public static bool s_bHeld;
    public static bool s_bUp;

    public static bool GetMouseButtonDown(int iButton) { return s_bDown; }
    public static bool GetMouseButton(int iButton) { return s_bHeld; }
    public static bool GetMouseButtonUp(int iButton) { return s_bUp; }
  }

  public static class Screen {
    public static int width = 1080;
    public static int height = 1920;
  }

  public class Camera : Behaviour {
    const float PIXELS_PER_UNIT = 20;
    float m_fAspect;
    Rect? m_rect;

    /// <summary>
    /// The enabled camera on an active object tagged MainCamera.
    /// </summary>
    public static Camera main {
      get { return Engine.All<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); }
    }

    public float aspect {
      get { return m_fAspect > 0 ? m_fAspect : pixelRect.width / pixelRect.height; }
      set { m_fAspect = value; }
    }

    public void ResetAspect() {
      m_fAspect = 0;
    }

    public Rect pixelRect {
      get { return m_rect ?? new Rect(0, 0, Screen.width, Screen.height); }
      set { m_rect = value; }
    }

    /// <summary>
    /// A plain top-down view centred on the camera: world x and z are screen x and y.
    /// </summary>
    public Vector3 WorldToScreenPoint(Vector3 v) {
      Vector3 c = transform.position;
      return new Vector3(Screen.width / 2f + (v.x - c.x) * PIXELS_PER_UNIT, Screen.height / 2f + (v.z - c.z) * PIXELS_PER_UNIT, c.y - v.y);
    }
  }

  public static class Debug {
    public static void Log(object message) {
      Console.WriteLine(message);
    }

    public static void LogError(object message) {
      Console.WriteLine("Error: " + message);
    }
  }

  /// <summary>
  /// Kept in a plain text file in the working directory, read on first use and written on each
  /// change, so progress outlasts a run.
  /// </summary>
  public static class PlayerPrefs {
    const string FILE = "PlayerPrefs.txt";
    static Dictionary<string, int> s_values;

    static Dictionary<string, int> Values() {
      if (s_values == null) {
        s_values = new Dictionary<string, int>();
        foreach (string sLine in File.Exists(FILE) ? File.ReadAllLines(FILE) : new string[0]) {
          int i = sLine.LastIndexOf('\t');
          s_values[sLine.Substring(0, i)] = int.Parse(sLine.Substring(i + 1));
        }
      }
      return s_values;
    }

    public static int GetInt(string sKey, int iDefault) {
      return Values().TryGetValue(sKey, out int i) ? i : iDefault;
    }

    public static void SetInt(string sKey, int iValue) {
      Values()[sKey] = iValue;
      File.WriteAllLines(FILE, s_values.Select(p => p.Key + "\t" + p.Value));
    }

    public static void DeleteAll() {
      Values().Clear();
      File.Delete(FILE);
    }
  }

  public enum ForceMode { Acceleration, VelocityChange }

  /// <summary>
  /// Moves by its velocity in each fixed step, slowed by its drag; nothing collides.
  /// </summary>
  public class Rigidbody : Component {
    public Vector3 velocity;
    public float drag;

    public void AddForce(Vector3 v3Force, ForceMode mode) {
      velocity += mode == ForceMode.Acceleration ? v3Force * Time.fixedDeltaTime : v3Force;
    }

    internal void Step() {
      velocity = velocity / (1 + drag * Time.fixedDeltaTime);
      transform.position += velocity * Time.fixedDeltaTime;
    }
  }

  public class Collider : Component {
    public bool enabled = true;
  }

  public class Collision {
    public Transform transform;

    internal Collision(GameObject other) {
      transform = other.transform;
    }
  }

  public class Renderer : Component {
    public bool enabled = true;
    public Material sharedMaterial;
    bool m_bOwnMaterial;

    /// <summary>
    /// The renderer's own copy of its material, made on first get.
    /// </summary>
    public Material material {
      get {
        if (!m_bOwnMaterial && sharedMaterial != null) {
          sharedMaterial = new Material(sharedMaterial);
        }
        m_bOwnMaterial = true;
        return sharedMaterial;
      }
      set {
        sharedMaterial = value;
        m_bOwnMaterial = true;
      }
    }
  }

  public class Material : Object {
    public Shader shader;

    public Material(Shader shader) {
      this.shader = shader;
    }

    public Material(Material source) {
      name = source.name;
      shader = source.shader;
    }
  }

  public class Shader : Object {
    Shader() {
    }

    public static Shader Find(string sName) {
      return new Shader { name = sName };
    }
  }

  public class Sprite : Object {
  }

  public class Animator : Behaviour {
    public string m_sLastTrigger;

    public void SetTrigger(string sName) {
      m_sLastTrigger = sName;
    }
  }

  public class AudioSource : Behaviour {
    public bool isPlaying { get; private set; }
    public void Play() { isPlaying = true; }
    public void Stop() { isPlaying = false; }
  }

  public class ParticleSystem : Component {
    public bool isPlaying { get; private set; }
    public void Play() { isPlaying = true; }
    public void Stop() { isPlaying = false; }
  }

  public class HeaderAttribute : Attribute {
    public HeaderAttribute(string sHeader) {
    }
  }

  public class RangeAttribute : Attribute {
    public RangeAttribute(float min, float max) {
    }
  }
}

namespace UnityEngine.UI {
  public class Text : Behaviour {
    public string text = string.Empty;
  }

  public class Image : Behaviour {
    public Sprite sprite;
  }
}

namespace UnityEngine.Audio {
  public class AudioMixer : Object {
    Dictionary<string, float> m_values = new Dictionary<string, float>();

    public bool SetFloat(string sName, float fValue) {
      m_values[sName] = fValue;
      return true;
    }

    public bool GetFloat(string sName, out float fValue) {
      return m_values.TryGetValue(sName, out fValue);
    }
  }
}

namespace UnityEngine.SceneManagement {
  public struct Scene {
    public string name;
  }

  public static class SceneManager {
    /// <summary>
    /// The load happens at the end of the frame.
    /// </summary>
    public static void LoadScene(string sName) {
      Engine.s_sNextScene = sName;
    }

    public static Scene GetActiveScene() {
      return new Scene { name = Engine.s_sScene };
    }
  }
}
