/*
 * Builds a row of every car model, 10 units apart along the anchor's forward axis, and lets the
 * player browse it with a camera that moves along its right axis, by buttons or by dragging. The
 * selected index m_iPosition follows the camera's x divided by 10. SetLogicalPosition enlarges and
 * spins the selected car, sets the name label and hides the arrow button at either end. Drag
 * limits use world x, so the layout relies on the camera's right axis lining up with the row.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectionCarSceneBehavior : MonoBehaviour {

  public GameObject m_botonLeft;
  public GameObject m_botonRight;
  public Transform m_transformCamera;
  public Transform m_prefabCar;
  public Transform m_transformModel;
  public Text m_textName;
  public Text m_textPrize;
  public float m_rotationSpeed;
  
  Transform[] m_vTransformCars;
  Transform m_transformPointer;
  Vector3 m_v3MousePosition, m_v3CameraInitialPosition, m_v3InitialPosition, m_v3FinalPosition;
  float m_fCameraAnimationTicker;
  int m_iPosition;
  bool m_bCameraAnimation;

  void Start () {
    m_vTransformCars = new Transform[Global.CARS_ID.Length];

    for (int i = 0; i < m_vTransformCars.Length; ++i) {
      m_vTransformCars[i] = Instantiate(m_prefabCar, transform);
      m_vTransformCars[i].GetComponent<CarBehavior>().SelectNewModel(i);
      m_vTransformCars[i].eulerAngles = m_transformModel.eulerAngles;
      // Car i sits 10·i units along forward; car 3, for example, sits at 30, the camera x at which
      // it is selected.
      m_vTransformCars[i].position = m_transformModel.position + i * m_transformModel.forward * 10;
      m_vTransformCars[i].localScale = m_transformModel.localScale;

      m_vTransformCars[i].name = Global.CARS_ID[i];
      // Parented in order, so child i of m_transformModel is car i, which SetLogicalPosition
      // relies on.
      m_vTransformCars[i].parent = m_transformModel;
    }

    m_v3CameraInitialPosition = m_transformCamera.localPosition;
    // Move(0) selects car 0 without moving the camera.
    Move(0);
  }

  void Update () {
    if (m_transformPointer != null) {
      m_transformPointer.Rotate(Vector3.up * m_rotationSpeed * Time.deltaTime);
    }


    if (Input.GetMouseButtonDown(0)) {
      m_bCameraAnimation = false;
      // m_v3MousePosition keeps the camera's y and z from here while its x holds the last pointer
      // x; the snap below reuses it as the camera position.
      m_v3MousePosition = m_transformCamera.position;
      m_v3MousePosition.x = Input.mousePosition.x;
    }
    if (Input.GetMouseButton(0)) {
      // Dragging left moves the camera right; a 100-pixel drag moves it 3 units.
      m_transformCamera.position += m_transformCamera.right * (m_v3MousePosition.x - Input.mousePosition.x) * 0.03f;
      m_v3MousePosition.x = Input.mousePosition.x;

      // Clamps the camera between the first and last car, 0 to (count - 1) × 10, which is 240 for
      // 25 cars.
      if (m_transformCamera.position.x < 0) {
        m_v3InitialPosition = m_transformCamera.position;
        m_v3InitialPosition.x = 0;
        m_transformCamera.position = m_v3InitialPosition;
      }
      if (m_transformCamera.position.x > (m_vTransformCars.Length - 1) * 10) {
        m_v3InitialPosition = m_transformCamera.position;
        m_v3InitialPosition.x = (m_vTransformCars.Length - 1) * 10;
        m_transformCamera.position = m_v3InitialPosition;
      }

      // During a drag the selection follows the nearest car: x = 23.7 rounds to car 2.
      if (Mathf.Round(m_transformCamera.position.x / 10) != m_iPosition) {
        m_iPosition = (int)Mathf.Round(m_transformCamera.position.x / 10);
        SetLogicalPosition();
      }
    }
    if (Input.GetMouseButtonUp(0)) {
      m_v3InitialPosition = m_transformCamera.position;
      m_v3FinalPosition = m_v3InitialPosition;
      // On release the camera snaps to the nearest multiple of 10 over 0.2 s, so 23.7 goes to 20.
      m_v3FinalPosition.x = Mathf.Round(m_v3InitialPosition.x / 10) * 10;
      m_bCameraAnimation = true;
      m_fCameraAnimationTicker = 0;
    }
    if (m_bCameraAnimation) {
      m_v3MousePosition.x = Mathf.Lerp(m_v3InitialPosition.x, m_v3FinalPosition.x, m_fCameraAnimationTicker / 0.2f);
      m_transformCamera.position = m_v3MousePosition;
      m_fCameraAnimationTicker += Time.deltaTime;
      // The last frame sets the exact target, because the Lerp factor can stop short of 1.
      if (m_fCameraAnimationTicker >= 0.2f) {
        m_transformCamera.position = m_v3FinalPosition;
        m_bCameraAnimation = false;
      }
    }
  }

  public void ToRight () {
    Move(1);
  }

  public void ToLeft () {
    Move(-1);
  }

  void Move (int iDirection) {
    // Buttons move one full car step at once, with no snap animation.
    m_transformCamera.position += iDirection * m_transformCamera.right * 10;
    m_iPosition += iDirection;

    SetLogicalPosition();
  }

  void SetLogicalPosition () {

    if (m_transformPointer != null) {
      // Returns the previous selection to normal scale before the new one is enlarged to 1.5.
      m_transformPointer.localScale = new Vector3 (1f, 1f, 1f);
    }
    m_transformPointer = m_transformModel.GetChild(m_iPosition);
    m_transformPointer.localScale = new Vector3 (1.5f, 1.5f, 1.5f);

    m_textName.text = Global.CARS_ID[m_iPosition];

    if (m_iPosition <= 0) {
      m_botonLeft.SetActive(false);
      m_botonRight.SetActive(true);
    }
    else if (m_iPosition >= m_vTransformCars.Length - 1) {
      m_botonRight.SetActive(false);
      m_botonLeft.SetActive(true);
    }
    else {
      m_botonLeft.SetActive(true);
      m_botonRight.SetActive(true);
    }

  }

  public void BuyCar () {
    // Unlocks the car without spending coins here, then Move(0) refreshes the view at the same
    // index.
    Global.SetCarAvailable(Global.CARS_ID[m_iPosition]);
    Move(0);
  }

}
