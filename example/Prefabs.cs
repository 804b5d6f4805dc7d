// The car prefab, built once per scene load outside the scene as a prefab asset, and copied by
// the scripts' own Instantiate calls.
using UnityEngine;

public static partial class Scenes {

  /// <summary>
  /// An object that stands outside the scene, as a prefab asset does.
  /// </summary>
  public static GameObject Prefab(string sName) {
    GameObject g = new GameObject(sName);
    // new GameObject puts itself in Engine.s_roots; taking it out keeps the prefab from Update,
    // Awake, Find and show, while its Instantiate copies join the scene.
    Engine.s_roots.Remove(g);
    return g;
  }

  /// <summary>
  /// The car and its behaviours start disabled: CarCreator takes only disabled cars, and Reset
  /// enables them.
  /// </summary>
  public static Transform CarPrefab() {
    GameObject car = Prefab("Car");
    car.tag = Global.LABEL_TAG_CAR;
    CarBehavior behavior = car.AddComponent<CarBehavior>();
    behavior.enabled = false;
    car.AddComponent<Rigidbody>().drag = 10;
    car.AddComponent<Collider>();
    CarParpadeo parpadeo = car.AddComponent<CarParpadeo>();
    parpadeo.enabled = false;
    parpadeo.m_materialWhite = new Material(Shader.Find("Unlit/Color")) { name = "White" };
    behavior.m_audiosourceHit = car.AddComponent<AudioSource>();
    behavior.m_audiosourceClaxon = car.AddComponent<AudioSource>();
    behavior.m_audiosourceTurbo = car.AddComponent<AudioSource>();

    behavior.m_particleSystem = Add<ParticleSystem>("Particles", car);
    behavior.m_particleSystem.gameObject.AddComponent<Renderer>();
    GameObject detector = New("Detector", car);
    // Three units ahead along the car's own forward axis.
    detector.transform.localPosition = Vector3.forward * 3;
    detector.AddComponent<Collider>();
    detector.AddComponent<CarDetector>().m_myBehavior = behavior;
    // Children in order are Particles, Detector, Click, so Click is child 2, which the Tutorial
    // scene finds with GetChild(2); a child added before it changes that.
    GameObject click = New("Click", car);
    click.AddComponent<Collider>();
    click.AddComponent<CarClickBehavior>().m_carBehavior = behavior;
    CarLightBehavior lights = Add<CarLightBehavior>("Lights", car);
    lights.enabled = false;
    lights.m_carBehavior = behavior;
    lights.m_rendererLight = new Renderer[] { Add<Renderer>("Lamp0", lights.gameObject), Add<Renderer>("Lamp1", lights.gameObject) };
    // Lights use the same AudioSource as behavior.m_audiosourceClaxon, not one of their own.
    lights.m_audiosourceClaxon = behavior.m_audiosourceClaxon;
    behavior.m_carLightBehavior = lights;

    // m_models[i] is the model for Global.CARS_ID[i]; all start inactive.
    behavior.m_models = new GameObject[Global.CARS_ID.Length];
    for (int i = 0; i < Global.CARS_ID.Length; ++i) {
      string sId = Global.CARS_ID[i];
      GameObject model = behavior.m_models[i] = New(sId, car);
      model.SetActive(false);
      ReturnMaterialScript materials = model.AddComponent<ReturnMaterialScript>();
      // One new material per model, named after its id, stored both as the renderer's
      // sharedMaterial and in m_material, the same instance.
      materials.m_material = model.AddComponent<Renderer>().sharedMaterial = new Material(Shader.Find("Standard")) { name = sId };
      materials.m_redLight = New("RedLight", model);
      materials.m_yellowLight = New("YellowLight", model);
      materials.m_whiteLight = New("WhiteLight", model);
      // Only these three ids get a Siren with two lights.
      if (sId == "police" || sId == "ambulance" || sId == "firefighters") {
        CarSpecialLights siren = Add<CarSpecialLights>("Siren", model);
        siren.m_lightList = new GameObject[] { New("Light0", siren.gameObject), New("Light1", siren.gameObject) };
      }
    }
    return car.transform;
  }
}
