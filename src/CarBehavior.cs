/*
 * Drives one pooled car along a road. Setup parks the car off-screen once, and Reset picks a
 * random available model, clears all flags and launches it at a random speed. FixedUpdate then
 * keeps pushing the car forward unless it is stopped or hit. Cars on one road form a chain through
 * SetBackCar and SetFrontCar, which CarDetector triggers feed, so Stop, Run and AfterHit pass down
 * to the cars behind. A click toggles stop and run and starts a drag; a long drag along the car's
 * screen heading gives a turbo. During play, a collision between cars of different roads ends the
 * game.
 */
using UnityEngine;

public class CarBehavior : MonoBehaviour {

	public GameObject[] m_models;
	public CarLightBehavior m_carLightBehavior;
	public ParticleSystem m_particleSystem;
	public AudioSource m_audiosourceHit;
	public AudioSource m_audiosourceClaxon;
	public AudioSource m_audiosourceTurbo;

	/// <summary>
	/// The car following this one on the same road; Stop, Run and AfterHit are passed on to it.
	/// </summary>
	private CarBehavior m_carBehaviorBackCar;
	/// <summary>
	/// The car ahead; while set, Run waits for it to move and Turbo is refused.
	/// </summary>
	private CarBehavior m_carBehaviorFrontCar;
	private Transform m_transform;
	private Rigidbody m_rigidbody;
	private CarParpadeo m_carParpadeo;
	private Material m_materialParticleSystem;
	private Vector3 m_v3InitialMousePosition;
	private GameObject m_goRedLight;
	private GameObject m_goYellowLight;
	private GameObject m_goWhiteLight;

	/// <summary>
	/// Base cruise speed, drawn in Reset or copied from the front car by SetNewSpeed.
	/// </summary>
	private float m_fSpeed;
	/// <summary>
	/// Shared by the turbo timer and the hit blink timer in Update.
	/// </summary>
	private float m_fElapsedTime;
	/// <summary>
	/// Time spent stopped with no front car; reaching m_maxTimeWait starts the CarLightBehavior
	/// sequence.
	/// </summary>
	private float m_fElapsedTimeWait;
	private int[] m_vAvailableCars;

	private int m_iModelSelected;
	private bool m_bStop;
	private bool m_bTurbo;
	private bool m_bSelected;
	private bool m_bHit;
	/// <summary>
	/// Set only by Hit; AfterHit, which spreads along the chain, sets m_bHit alone.
	/// </summary>
	private bool m_bTrueHit;

	public float m_minSpeed = 3;
	public float m_maxSpeed = 7;
	public float m_forceFactor = 10;
	public float m_maxTimeWait = 1;

	float m_fTurboFactor = 3;
	float m_fTurboTime = 1;
	int m_iIdRoad = -1;

	/// <summary>
	/// Called once by CarCreator after instantiation. It unlinks any back car and parks the car
	/// behind the creator, spaced by id: id 2 sits at local z = -1200, so each idle car has its own
	/// spot.
	/// </summary>
	public void Setup( int iIdCar, int iIdRoad ){
		m_transform = transform;
		m_rigidbody = GetComponent<Rigidbody>();
		m_iIdRoad = iIdRoad;

		if(m_carBehaviorBackCar != null){
			m_carBehaviorBackCar.SetFrontCar(null);
		}
		m_carBehaviorBackCar = null;
		m_carBehaviorFrontCar = null;
		m_transform.localPosition = Vector3.back * (1000 + 100*iIdCar);
		m_transform.name = "Car" + iIdCar;
		m_carParpadeo = GetComponent<CarParpadeo>();

		m_vAvailableCars = Global.GetAvailableCars();
	}

	/// <summary>
	/// Integer Random.Range excludes its upper bound, so any index of m_vAvailableCars can be
	/// drawn.
	/// </summary>
	void SelectNewModel(){
		m_iModelSelected = m_vAvailableCars[Random.Range(0, m_vAvailableCars.Length)];
	}

	/// <summary>
	/// Shows only model iId with this car's collider and its third child's collider turned off; a
	/// model whose id Global reports as not available is drawn with the grayscale shader, and its
	/// children are hidden.
	/// </summary>
	public void SelectNewModel( int iId ){
		GetComponent<Collider>().enabled = false;
		m_iModelSelected = iId;
		for(int i=0; i<m_models.Length; i++){
			if(i == m_iModelSelected){
				m_models[i].SetActive(true);
				if(!Global.IsAvailable(Global.CARS_ID[i])){
					m_models[i].GetComponent<Renderer>().material.shader = Shader.Find("Unlit/GrayScale");
					for(int j=0; j<m_models[i].transform.childCount; j++){
						m_models[i].transform.GetChild(j).gameObject.SetActive(false);
					}
				}
			}
			else{
				m_models[i].SetActive(false);
			}
		}
		transform.GetChild(2).GetComponent<Collider>().enabled = false;
	}

	/// <summary>
	/// Reactivates a pooled car. It shows one random model and takes that model's material and
	/// lights from its ReturnMaterialScript, then zeroes the pose and the flags. Setting enabled
	/// here is what CarCreator checks to treat the car as in use.
	/// </summary>
	public void Reset(){
		SelectNewModel();
		for(int i=0; i<m_models.Length; i++){
			if(i == m_iModelSelected){
				m_models[i].SetActive(true);
				m_carParpadeo.SetModel(m_models[i]);
				ReturnMaterialScript returnMaterialScript = m_models[i].GetComponent<ReturnMaterialScript>();
				m_particleSystem.GetComponent<Renderer>().material = returnMaterialScript.GetMaterial();
				m_goRedLight = returnMaterialScript.GetRedLight();
				m_goRedLight.SetActive(false);
				m_goYellowLight = returnMaterialScript.GetYellowLight();
				m_goYellowLight.SetActive(false);
				m_goWhiteLight = returnMaterialScript.GetWhiteLight();
				m_goWhiteLight.SetActive(false);
				// Lets CarLightBehavior flash this model's own white light.
				m_carLightBehavior.m_whiteLight = m_goWhiteLight;
			}
			else{
				m_models[i].SetActive(false);
			}
		}
		
		// Velocity is zeroed first because RefreshSpeed adds a velocity change rather than setting
		// one.
		m_rigidbody.velocity = Vector3.zero;
		m_transform.localPosition = Vector3.zero;
		m_transform.localEulerAngles = Vector3.zero;

		m_bHit = false;
		m_bTrueHit = false;
		m_bStop = false;
		m_bTurbo = false;
		m_bSelected = false;

		// Float Random.Range includes both ends, so the defaults give 3 to 7.
		m_fSpeed = Random.Range(m_minSpeed, m_maxSpeed);
		enabled = true;
		RefreshSpeed(m_fSpeed);
	}

	void Update () {
		if( m_bSelected ){
			if (Input.GetMouseButtonUp(0)) {
				m_bSelected = false;
			}
			// The drag must pass 50 pixels. A dot product above 0.5 with the projected forward
			// means roughly within 60 degrees of the car's on-screen heading; a drag in any other
			// direction drops the selection.
			if(Vector3.Distance(Input.mousePosition, m_v3InitialMousePosition) > 50){
				Vector3 v3Direction = Input.mousePosition - m_v3InitialMousePosition;
				Vector3 v3ScreenForward = (Camera.main.WorldToScreenPoint(m_transform.position + m_transform.forward) -  Camera.main.WorldToScreenPoint(m_transform.position)).normalized;
				if(Vector3.Dot(v3ScreenForward, v3Direction.normalized) > 0.5){
					Turbo();
				}
				else{
					m_bSelected = false;
				}
			}
		}

		// After m_fTurboTime seconds the turbo ends with a further velocity change at base speed.
		if(m_bTurbo){
			m_fElapsedTime += Time.deltaTime;
			if(m_fElapsedTime >= m_fTurboTime){
				m_bTurbo = false;
				RefreshSpeed(m_fSpeed);
				m_goYellowLight.SetActive(false);
			}
		}
		// Once hit, the yellow light toggles every 0.5 s.
		if(m_bHit){
			m_fElapsedTime += Time.deltaTime;
			if(m_fElapsedTime >= 0.5f){
				m_goYellowLight.SetActive(!m_goYellowLight.activeSelf);
				m_fElapsedTime = 0;
			}
		}
	}

	/// <summary>
	/// With ForceMode.Acceleration the push scales with speed: factor 10 at speed 5 gives 50
	/// units/s², and 150 in turbo. A hit car gets no force and no rotation lock.
	/// </summary>
	void FixedUpdate () {
		if(!m_bHit){
			if(!m_bStop){
				if(m_bTurbo){
					m_rigidbody.AddForce(m_forceFactor*m_transform.forward*m_fSpeed*m_fTurboFactor, ForceMode.Acceleration);
				}
				else{
					m_rigidbody.AddForce(m_forceFactor*m_transform.forward*m_fSpeed, ForceMode.Acceleration);
				}
			}
			else{
				// MakeLights is called every step after the wait, but it only restarts when the
				// light sequence is idle.
				if(m_carBehaviorFrontCar == null){
					m_fElapsedTimeWait += Time.fixedDeltaTime;
					if(m_fElapsedTimeWait >= m_maxTimeWait){
						m_carLightBehavior.MakeLights();
					}
				}
			}
			// Zeroing the rotation each step keeps contacts from turning the car.
			m_transform.localEulerAngles = Vector3.zero;
		}
	}

	/// <summary>
	/// Adds sp along forward as an instant velocity change; called with 0, it only hides the red
	/// light.
	/// </summary>
	void RefreshSpeed( float sp ){
		m_rigidbody.AddForce(m_transform.forward * sp, ForceMode.VelocityChange);
		m_goRedLight.SetActive(false);
	}

	/// <summary>
	/// Works only during unpaused play. It toggles stop and run, toggles drag selection and stores
	/// the drag start, and flashes the model once.
	/// </summary>
	public void ClickMe(){
		if( MainGameSceneBehavior.IsPlaying() && !MainGameSceneBehavior.IsPaused() ){
			if ( m_bStop ){
				Run();
			}
			else{
				Stop();
			}
			m_bSelected = !m_bSelected;
			if(m_bSelected){
				m_v3InitialMousePosition = Input.mousePosition;
			}
			m_carParpadeo.MakeOne();
		}
	}

	/// <summary>
	/// Recurses down the back-car chain, so every car behind stops too.
	/// </summary>
	public void Stop(){
		m_bStop = true;
		m_bTurbo = false;
		m_fElapsedTimeWait = 0;
		if(m_carBehaviorBackCar != null){
			m_carBehaviorBackCar.Stop();
		}
		RefreshSpeed(0);
		m_goRedLight.SetActive(true);
		m_goYellowLight.SetActive(false);
	}

	/// <summary>
	/// Ignored during turbo, and a car whose front car is stopped stays stopped; otherwise it
	/// resumes and the cars behind resume as well.
	/// </summary>
	public void Run(){
		if(!m_bTurbo){
			if(m_carBehaviorFrontCar != null){
				if(!m_carBehaviorFrontCar.GetStop()){
					m_bStop = false;
					if(m_carBehaviorBackCar != null){
						m_carBehaviorBackCar.Run();
					}
					RefreshSpeed(m_fSpeed);
				}
			}
			else{
				m_bStop = false;
				if(m_carBehaviorBackCar != null){
					m_carBehaviorBackCar.Run();
				}
				RefreshSpeed(m_fSpeed);
			}
		}
	}

	/// <summary>
	/// A stopped car resumes first; the boost applies only when there is no front car.
	/// </summary>
	public void Turbo(){
		if(m_bStop){
			Run();
		}
		if(m_carBehaviorFrontCar == null){
			m_bTurbo = true;
			m_fElapsedTime = 0;
			m_bSelected = false;
			RefreshSpeed(m_fSpeed*m_fTurboFactor);
			m_audiosourceTurbo.Play();
			m_goYellowLight.SetActive(true);
		}
	}

	public bool GetStop(){
		return m_bStop;
	}

	/// <summary>
	/// Ends the game and leaves this car blinking for good.
	/// </summary>
	public void FirstHit(){
		m_carParpadeo.MakeEternal();
		MainGameSceneBehavior.GameEnd();
		Hit();
	}

	/// <summary>
	/// Stop before Play restarts the particles and sound even if they are already running.
	/// </summary>
	public void Hit(){
		m_bTrueHit = true;
		m_particleSystem.Stop();
		m_particleSystem.Play();
		m_audiosourceHit.Stop();
		m_audiosourceHit.Play();
		AfterHit();
	}
	public void AfterHit(){
		// The m_bHit guard makes each car in the chain take the hit only once.
		if(!m_bHit){
			m_bHit = true;
			if(m_carBehaviorBackCar != null){
				m_carBehaviorBackCar.AfterHit();
			}
		}
	}

	/// <summary>
	/// Called on the car ahead when cb enters its CarDetector. A hit state spreads whatever the
	/// road, but cars are linked only on the same road. The follower takes this car's speed and
	/// current velocity, unless this car is hit, and copies its stopped state.
	/// </summary>
	public void SetBackCar( CarBehavior cb ){
		if(m_bHit){
			cb.AfterHit();
		}
		if(m_iIdRoad == cb.GetIdRoad()){
			m_carBehaviorBackCar = cb;
			if(!m_bHit){
				cb.SetNewSpeed(m_fSpeed, m_rigidbody.velocity);
			}
			if(m_bStop){
				cb.Stop();
			}
			cb.SetFrontCar(this);
		}
	}

	public void RemoveBackCar( CarBehavior cb ){
		// Unlinks only the current back car, so other cars leaving the trigger keep the chain.
		if(m_carBehaviorBackCar == cb){
			m_carBehaviorBackCar.SetFrontCar(null);
			m_carBehaviorBackCar = null;
		}
	}

	public void SetFrontCar( CarBehavior cb ){
		m_carBehaviorFrontCar = cb;
	}

	public void SetNewSpeed( float speed, Vector3 velocity){
		m_fSpeed = speed;
		m_rigidbody.velocity = velocity;
		// Adopting the front car's speed also cancels any turbo.
		m_bTurbo = false;
	}

	public int GetIdRoad(){
		return m_iIdRoad;
	}

	private void OnCollisionEnter( Collision c ){
		// The enabled check skips recycled cars. During play, only contact across roads causes
		// FirstHit on both cars, and contact on the same road does nothing. Outside play, each car
		// plays its hit effects once, since m_bTrueHit blocks repeats.
		if( c.transform.tag == Global.LABEL_TAG_CAR && enabled ){
			if( MainGameSceneBehavior.IsPlaying() && c.transform.GetComponent<CarBehavior>().GetIdRoad() != m_iIdRoad){
				FirstHit();
				c.transform.GetComponent<CarBehavior>().FirstHit();
			}
			else{
				if(!MainGameSceneBehavior.IsPlaying() && !m_bTrueHit){
					Hit();
					c.transform.GetComponent<CarBehavior>().Hit();
				}
			}
		}
	}
}
