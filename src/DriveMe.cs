/*
 * Drives a car on WheelColliders and can turn it into a flying craft. Each frame Update reads the
 * stored input mode and updates the dust effect. It then either calls RunCar for ground driving
 * or, while the shared static IsFlyCar is set, pushes the car forward and turns it from the
 * joystick. PlaneTakeClick deploys the wings, and Update lifts off once speed reaches 43 km/h.
 * FanFlag sets DestroyFan three seconds after deploying, and StartSkyFly sets IsAirborne three
 * seconds after lift-off. Retracting, landing on a city object while airborne, or breaking the
 * main fan brings the car back to ground mode.
 */
using UnityEngine;
using System.Collections;          // required for Coroutines
using System.Collections.Generic;
using UnityEngine.UI;

public class DriveMe : MonoBehaviour
{
	/// <summary>
	/// Static, so every DriveMe instance shares it and other classes can read it; Start clears it
	/// because statics keep their value when a scene is reloaded.
	/// </summary>
	public static bool IsFlyCar =false;

    public Transform ResetPoint;
	
	/// <summary>
	/// Replaced in Start by getPathForReset, so values set in the inspector are discarded.
	/// </summary>
	public List<Transform> path;
	private Transform[] path_objs;
	Transform closestTransform;

    /// <summary>
    /// Front wheel angle in degrees: set from the joystick in mode 3, from the speed-based blend in
    /// mode 1, and forced to 0 in flight.
    /// </summary>
    public float currentsteer;
    /// <summary>
    /// Speed in km/h, worked out in RunCar as rigidbody m/s times 3.6; a velocity of 12 m/s gives
    /// 43.2, just over the lift-off threshold.
    /// </summary>
    public float speed;
    /// <summary>
    /// Compared with speed in km/h; BusterStart raises it to 100 and BusterOff sets it to 40, not
    /// back to this default.
    /// </summary>
    public float topSpeed = 50f;
    public Vector3 Center;
    /// <summary>
    /// forCheck and revCheck hold the on-screen accelerate and reverse buttons, and boostCheck
    /// forces acceleration while a boost runs.
    /// </summary>
    bool forCheck;
    bool revCheck;
    bool boostCheck;

    public WheelCollider FrontLeftWheel;
    public WheelCollider FrontRightWheel;
    public WheelCollider RearLeftWheel;
    public WheelCollider RearRightWheel;

    /// <summary>
    /// brakeTorque is applied when input opposes the wheels' spin; decellarationSpeed is the
    /// lighter brake used when coasting or above topSpeed.
    /// </summary>
    public float brakeTorque = 1500f;
    public float maxTroque = 500f;
    public float decellarationSpeed = 200f;

    public Transform JoyObject;
        public GameObject CamObject;
    /// <summary>
    /// IsFan means the wings are out. DestroyFan turns on 3 s after deploying and makes city hits
    /// break fans. IsMainFan is set by Fan.ItsMe and blocks lift-off.
    /// </summary>
    public bool IsFan=false;
    bool IsAirborne = false;
    public bool DestroyFan;
    public bool IsMainFan=false;
    bool IsSpeedPlane = false;

    public RawImage planeimg;
    public Texture planegreen;
    public Texture planered;

    public GameObject[] particle;
        public GameObject LightB;

    WheelHit WheelHitRL;
    WheelHit WheelHitRR;
    WheelHit WheelHitFL;
    WheelHit WheelHitFR;

    public ParticleSystem dust;
	/// <summary>
	/// Forward flight speed in units per second, applied with Translate along the car's own forward
	/// axis.
	/// </summary>
	float MoveSkySpeed =10f;
	float MoveSkySpeedMax =13f;
	float MoveSkySpeedMin =10f;
	/// <summary>
	/// Mode 1 steering blends from lowspeedSteer at rest to highspeedsteer once speedFactor reaches
	/// 1. At 5 m/s with topSpeed 50, the factor is 0.1 × 2.8 = 0.28, giving 30 − 25 × 0.28 = 23
	/// degrees.
	/// </summary>
	float lowspeedSteer = 30f;
	float highspeedsteer = 5f;
	float currentsteer1= 0.02f;

	/// <summary>
	/// Set by the touch buttons and read only in input mode 1.
	/// </summary>
	public bool leftCheckB;
	public bool rightCheckB;

	/// <summary>
	/// Read only in input mode 4, where they decide whether currentsteer reaches the wheels.
	/// </summary>
	public bool leftCheck;
	public bool rightCheck;
    public float speedFactor;
    void Start()
    {
		IsFlyCar=false;
        GetComponent<Rigidbody>().centerOfMass = Center;

        GameObject TheReqObj = GameObject.Find("forSound");
        if (TheReqObj)
        {
            BGSound BSound = TheReqObj.GetComponent<BGSound>();
            if (BSound)
            {
                // The sound system gets topSpeed truncated to an int, so a boost raised later is
                // not passed on.
                BSound.MAXSPEED = (int)topSpeed;
                BSound.StartCarEngineSound();
            }
        }
    
        // Effects stay hidden until a boost or the wings switch them on.
        foreach (GameObject child in particle)
        {
            child.SetActive(false);
        }

		// Must run before any ResetCar call, which searches path.
		getPathForReset ();
		LightB.SetActive (false);
    }
    void ClickSound()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so the click plays unless "sound2" has
        // been stored as 1.
        int sound1 = PlayerPrefs.GetInt("sound2");
        if (sound1 != 1)
        {
            GameObject TheReqObj = GameObject.Find("forSound");
            if (TheReqObj)
            {
                BGSound BSound = TheReqObj.GetComponent<BGSound>();
                if (BSound)
                {
                    BSound.BTEffect();
                }

            }
        }
    }

	/// <summary>
	/// GetComponentsInChildren includes ResetPoint itself. The filter drops only this car's own
	/// transform, so ResetPoint also becomes a reset candidate.
	/// </summary>
	void getPathForReset()
	{
		path_objs = ResetPoint.GetComponentsInChildren<Transform>();
		path = new List<Transform>();
		foreach (Transform path_obj in path_objs)
		{
			if (path_obj != this.transform)
			{
				path.Add(path_obj);
			}
		}

	}
		
    /// <summary>
    /// Plays dust only when both rear wheels touch objects named "dust" above 10 km/h. If either
    /// wheel is off the ground, the particle system keeps its current state.
    /// </summary>
    void DhuvadoStart()
    {
        if (RearLeftWheel.GetGroundHit(out WheelHitRL) && RearRightWheel.GetGroundHit(out WheelHitRR))
        {
            if (WheelHitRL.collider.gameObject.name == "dust" && WheelHitRR.collider.gameObject.name == "dust" && speed > 10f)
            {
                dust.Play();
            }
            else
            {
                dust.Stop();
            }
        }

    }
    /// <summary>
    /// Moves the car to the straight-line nearest reset point and zeroes its linear velocity; it
    /// does nothing while the GameObject is inactive.
    /// </summary>
    public void ResetCar()//--------------------------------------RestCar---------------------------------
    {
		ClickSound ();
        if (this.gameObject.activeSelf)
        {
			// Starts far above any real distance. An empty path leaves closestTransform as it was,
			// or null on first use.
			float closestDistance = 1e9f;
			Vector3 currentPosition = transform.position;
			foreach(Transform potentialTarget in path)
			{
				float distanceToTarget = Vector3.Distance(currentPosition, potentialTarget.position);
				if(distanceToTarget < closestDistance)
				{
					closestDistance = distanceToTarget;
					closestTransform = potentialTarget;
				}
			}
			this.transform.position= closestTransform.position;
			this.transform.rotation= closestTransform.rotation;
			transform.GetComponent<Rigidbody>().velocity = Vector3.zero;
        }
    }

    /// <summary>
    /// Lights the plane icon and stores "plane" as 1 without changing IsFan.
    /// </summary>
    public void ResetPlaneImage()//--------------------------------------PlaneImageReset---------------------------------
    {
        foreach (GameObject child in particle)
        {
            child.SetActive(true);
        }

        planeimg.texture = planegreen;
        PlayerPrefs.SetInt("plane", 1);
    }


    /// <summary>
    /// Gives a 10 second boost, with boostCheck driving RunCar's accelerate branch even without
    /// input. Each call starts another BusterOff by name, so the first one to finish ends the
    /// boost.
    /// </summary>
    public void BusterStart()//--------------------------------------BusterStart---------------------------------
    {
        maxTroque = 2000;
        topSpeed = 100f;
        boostCheck = true;
        StartCoroutine("BusterOff");

        foreach (GameObject child in particle)
        {
            child.SetActive(true);
        }
    }

    /// <summary>
    /// Restores torque 1000 and topSpeed 40, which differ from the field defaults of 500 and 50.
    /// </summary>
    IEnumerator BusterOff()//--------------------------------------BusterOff---------------------------------
    {
        yield return new WaitForSeconds(10f);
        foreach (GameObject child in particle)
        {
            child.SetActive(false);
        }
        boostCheck = false;
        maxTroque = 1000;
        topSpeed = 40f;
        StopCoroutine("BusterOff");
    }
    void Update()
    {
        // Mode is read from PlayerPrefs every frame, so switching controls takes effect at once;
        // mode 3 maps joystick x to steering at 20 degrees per unit.
        int mode = PlayerPrefs.GetInt("Input_Controllers");
        if (mode == 3)
        {
            currentsteer = JoyObject.transform.localPosition.x * 20f;
        }

        DhuvadoStart();

        if (!IsFlyCar)
        {
            RunCar();

            // Lift-off needs wings out, main fan intact and at least 43 km/h, with speed fresh
            // from the RunCar call above. Once a boost ends, topSpeed 40 cuts motor torque below
            // this threshold.
            if (IsFan == true && IsMainFan==false && speed>= 43)
            {
                dust.Stop();
                GetComponent<Rigidbody>().useGravity = false;
                StartCoroutine("StartSkyFly");
               // From the next frame RunCar is skipped, and the rear wheels are braked with no
               // torque so they do not drive the hovering body.
               IsFlyCar = true;
				RearLeftWheel.brakeTorque = brakeTorque;
				RearRightWheel.brakeTorque = brakeTorque;
				RearLeftWheel.motorTorque = 0;
				RearRightWheel.motorTorque = 0;
            }
        }
        else
        {
            dust.Stop();
            currentsteer = 0f;
            // Translate defaults to local space, so the car keeps moving along its nose wherever
            // it points.
            transform.Translate(Vector3.forward * Time.deltaTime * MoveSkySpeed);
            GameObject camObj = GameObject.FindWithTag("MainCamera");
            playarea playArea = camObj.GetComponent<playarea>();
            // Ground steering controls are hidden and the joystick shown on every flight frame;
            // playarea.ChooseControl restores them on landing.
            playArea.steer.enabled = false;
            playArea.left.enabled = false;
            playArea.right.enabled = false;
            playArea.Joystick.SetActive(true);
            float stickX = JoyObject.transform.localPosition.x;
            float stickY = JoyObject.transform.localPosition.y;
            // Pitch comes from stick y, and yaw and roll from stick x, in degrees per frame
            // without Time.deltaTime. Stick x = 10 turns 5 degrees right and rolls 5 degrees each
            // frame.
            transform.Rotate(-stickY / 3f, stickX / 2f, -stickX / 2f);
            // Levelling runs only with the stick exactly centred and after StartSkyFly has set
            // IsAirborne.
            if (JoyObject.transform.localPosition.x == 0)
            {
                if (JoyObject.transform.localPosition.y == 0 && IsAirborne)
                {
                    float zangle = 0;
                    float xangle = 0;
                    // Euler angles run from 0 to 360, so an angle above 180 aims for 360, the
                    // nearer level value. At z = 350 it eases up to 360 instead of swinging back
                    // through 180.
                    if (transform.eulerAngles.z > 180)
                        zangle = 360;

                    if (transform.eulerAngles.x > 180)
                        xangle = 360;


                    Vector3 realAngle = new Vector3(xangle, transform.eulerAngles.y, zangle);

                    // Each frame moves a Time.deltaTime share of the way, so it slows as it nears
                    // level.
                    transform.eulerAngles = Vector3.Slerp(transform.eulerAngles, realAngle, Time.deltaTime * 1f);
                }
            }
        }
		// Caps height at 40 in both ground and flight mode.
		if(transform.position.y > 40f)
		{
			transform.position = new Vector3(transform.position.x, 40f,transform.position.z);
		}
    }

    void RunCar()
    {
        GameObject TheReqObj = GameObject.Find("forSound");
        if (TheReqObj)
        {
            BGSound BSound = TheReqObj.GetComponent<BGSound>();
            if (BSound)
            {
                // The sound gets speed before the line below updates it, so it sees the previous
                // frame's value.
                BSound.CurentSpeed = speed;
            }
        }
        speed = GetComponent<Rigidbody>().velocity.magnitude * 3.6f;
        // Default steering for any mode; modes 4 and 1 below overwrite it in the same call.
        FrontLeftWheel.steerAngle = currentsteer;
        FrontRightWheel.steerAngle = currentsteer;
  
        if (Input.GetKey("up") || forCheck==true || boostCheck==true)
        {
            // A rear wheel turning backward brakes instead of driving, so forward input first
            // stops reverse motion; motorTorque keeps whatever it held before.
            if (RearLeftWheel.rpm < -1f || RearRightWheel.rpm < -1f)
            {
                RearLeftWheel.brakeTorque = brakeTorque;
                RearRightWheel.brakeTorque = brakeTorque;

            }
            else if (speed <= topSpeed)
            {
                RearLeftWheel.motorTorque = maxTroque;
                RearRightWheel.motorTorque = maxTroque;
                RearLeftWheel.brakeTorque = 0;
                RearRightWheel.brakeTorque = 0;
            }
            else {
                RearLeftWheel.motorTorque = 0;
                RearRightWheel.motorTorque = 0;
                RearLeftWheel.brakeTorque = decellarationSpeed;
                RearRightWheel.brakeTorque = decellarationSpeed;
            }
        }
        else if (Input.GetKey("down") || revCheck==true)
        {
            // Mirror of the forward case: forward wheel spin is braked first, and the same
            // topSpeed cap holds in reverse.
            if (RearLeftWheel.rpm > 1f || RearRightWheel.rpm > 1f)
            {
                RearLeftWheel.brakeTorque = brakeTorque;
                RearRightWheel.brakeTorque = brakeTorque;

            }
            else if (speed <= topSpeed)
            {
                RearLeftWheel.motorTorque = maxTroque * -1;
                RearRightWheel.motorTorque = maxTroque * -1;
                RearLeftWheel.brakeTorque = 0;
                RearRightWheel.brakeTorque = 0;
            }
            else
            {
                RearLeftWheel.motorTorque = 0;
                RearRightWheel.motorTorque = 0;
                RearLeftWheel.brakeTorque = decellarationSpeed;
                RearRightWheel.brakeTorque = decellarationSpeed;
            }
        }
        else
        {
            // No input means no drive and a light brake, so the car rolls to a stop.
            RearLeftWheel.motorTorque = 0;
            RearRightWheel.motorTorque = 0;
            RearLeftWheel.brakeTorque = decellarationSpeed;
            RearRightWheel.brakeTorque = decellarationSpeed;
        }
		int mode = PlayerPrefs.GetInt("Input_Controllers");
		// Mode 4 passes currentsteer through unchanged, taking its sign from whatever set it; with
		// neither flag set, both the wheels and currentsteer go to 0.
		if (mode == 4) {
			if (leftCheck) {
				speedFactor =	GetComponent<Rigidbody>().velocity.magnitude / topSpeed;
				currentsteer1 = currentsteer;
				FrontLeftWheel.steerAngle = currentsteer1;
				FrontRightWheel.steerAngle = currentsteer1;
			} else if (rightCheck) {
				speedFactor =GetComponent<Rigidbody>().velocity.magnitude / topSpeed;
				currentsteer1 = currentsteer;
				FrontLeftWheel.steerAngle = currentsteer1;
				FrontRightWheel.steerAngle = currentsteer1;
			} else {
				FrontLeftWheel.steerAngle = 0;
				FrontRightWheel.steerAngle = 0;
				currentsteer = 0f;

			}

		} else if (mode == 1) {
			// Mode 1 steers left with a negative angle and right with a positive one. On release
			// only the wheels go to 0, and currentsteer keeps its last magnitude.
			if (leftCheckB || Input.GetKey ("left")) {
			
				speedFactor =GetComponent<Rigidbody>().velocity.magnitude / topSpeed;
				speedFactor *=2.8f;
				currentsteer = Mathf.Lerp (lowspeedSteer, highspeedsteer,speedFactor);
				FrontLeftWheel.steerAngle = currentsteer * -1f;
				FrontRightWheel.steerAngle = currentsteer * -1f;
			
			} else if (rightCheckB || Input.GetKey ("right")) {
				speedFactor =GetComponent<Rigidbody>().velocity.magnitude / topSpeed;
				speedFactor *=2.8f;
				currentsteer = Mathf.Lerp (lowspeedSteer, highspeedsteer,speedFactor);
				FrontLeftWheel.steerAngle = currentsteer * 1f;
				FrontRightWheel.steerAngle = currentsteer * 1f;
			} else {
				FrontLeftWheel.steerAngle = 0;
				FrontRightWheel.steerAngle = 0;

			}
		}
    }

    /// <summary>
    /// Accelerate button press; it clears reverse so only one drive flag is on.
    /// </summary>
    public void LiverDown()
    {
        forCheck = true;
        revCheck = false;

        GameObject TheReqObj = GameObject.Find("forSound");
        if (TheReqObj)
        {
            BGSound BSound = TheReqObj.GetComponent<BGSound>();
            if (BSound)
            {
                BSound.IsACCELARATING = true;
            }
        }
        
    }
    /// <summary>
    /// Accelerate button release; it clears both drive flags, which leaves RunCar coasting.
    /// </summary>
    public void LiverUp()
    {
        GameObject TheReqObj = GameObject.Find("forSound");
        if (TheReqObj)
        {
            BGSound BSound = TheReqObj.GetComponent<BGSound>();
            if (BSound)
            {
                BSound.IsACCELARATING = false;
            }
        }

        forCheck = false;
        revCheck = false;
    }

    /// <summary>
    /// Reverse button press; it also lights LightB.
    /// </summary>
    public void BreakDown()
    {
        GameObject TheReqObj = GameObject.Find("forSound");
        if (TheReqObj)
        {
            BGSound BSound = TheReqObj.GetComponent<BGSound>();
            if (BSound)
            {
                BSound.IsACCELARATING = true;
            }
        }
        forCheck = false;
        revCheck = true;
        LightB.SetActive (true);
    }
    /// <summary>
    /// Reverse button release; it clears both drive flags and turns off LightB.
    /// </summary>
    public void BreakUp()
    {
        GameObject TheReqObj = GameObject.Find("forSound");
        if (TheReqObj)
        {
            BGSound BSound = TheReqObj.GetComponent<BGSound>();
            if (BSound)
            {
                BSound.IsACCELARATING = false;
            }
        }

        forCheck = false;
        revCheck = false;
        LightB.SetActive (false);
    }

	public void touchDownLeft()
	{
		leftCheckB = true;
	}
	public void touchUpLeft()
	{
		leftCheckB = false;
	}
	public void touchDownRight()
	{
		rightCheckB = true;
	}
	public void touchUpRight()
	{
		rightCheckB = false;
	}


    public void RestartClick()
    {
        Application.LoadLevel("Main");
    }

    /// <summary>
    /// The icon and the stored "plane" value flip on their own stored value, not on IsFan.
    /// </summary>
    public void PlaneTakeClick()//--------------------------------------PlaneTake---------------------------------
    {
        ClickSound();
        int plane1 = PlayerPrefs.GetInt("plane");
        if (plane1 == 0)
        {
            planeimg.texture = planegreen;
            PlayerPrefs.SetInt("plane", 1);
        }
        else
        {
            planeimg.texture = planered;
            PlayerPrefs.SetInt("plane", 0);
        }

        if (IsFan == false)
        {
            // Deploying only starts the clip and sets flags; lift-off waits for Update's speed
            // check, and FanFlag enables fan damage after 3 s.
            this.gameObject.GetComponent<Animation>()["Take 001"].speed = 1f;
            this.gameObject.GetComponent<Animation>().Play("Take 001");
            IsFan = true;
            StartCoroutine("FanFlag");
            foreach (GameObject child in particle)
            {
                child.SetActive(true);
            }

        }
        else if (IsFan == true)
        {
            // With a negative speed the clip must start at its end to play backward. From time 0
            // it would have nothing left to play.
            this.gameObject.GetComponent<Animation>()["Take 001"].speed = -1f;
            this.gameObject.GetComponent<Animation>()["Take 001"].time = this.gameObject.GetComponent<Animation>()["Take 001"].length;
            this.gameObject.GetComponent<Animation>().Play("Take 001");

			// Restores normal physics that lift-off and StartSkyFly turned off.
			GetComponent<Rigidbody>().useGravity = true;
			GetComponent<Rigidbody>().isKinematic = false;

            GameObject camObj = GameObject.FindWithTag("MainCamera");
            if (camObj)
            {
                playarea playArea = camObj.GetComponent<playarea>();
                if (playArea)
                {
                    playArea.ChooseControl();
                }
            }

            foreach (GameObject child in particle)
            {
                child.SetActive(false);
            }

            // IsMainFan is left as it is, so once the main fan breaks, lift-off stays blocked.
            IsFlyCar = false;
            IsFan = false;
            IsAirborne = false;
            DestroyFan = false;
           
            // Coroutines started by name must be stopped by the same name; this stops pending
            // timers from re-arming the flags.
            StopCoroutine("StartSkyFly");
            StopCoroutine("FanFlag");
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        // Only CITY-tagged objects matter here, and only the first contact point is checked.
        if (collision.gameObject.tag == "CITY")
        {
            // Fans break only after FanFlag's delay, and only when this car's own colliding part
            // is tagged FAN.
            if (DestroyFan == true && collision.contacts[0].thisCollider.gameObject.tag == "FAN")
            {
                ContactPoint contact = collision.contacts[0];
                GameObject Effect = Instantiate(Resources.Load("Sparks"), contact.point, Quaternion.identity) as GameObject;
                Destroy(Effect, 1f);
                GameObject camObj = GameObject.FindWithTag("MainCamera");
                if (camObj)
                {
                    playarea playArea = camObj.GetComponent<playarea>();
                    if (playArea)
                    {
                        playArea.ChooseControl();
                    }
                }
                // GetComponentInChildren also checks the hit object itself.
                Fan FanObj = collision.contacts[0].thisCollider.gameObject.GetComponentInChildren<Fan>();

                foreach (GameObject child in particle)
                {
                    child.SetActive(false);
                }
                if (FanObj != null)
                {
                    FanObj.ItsMe();
                }

                // Checked after ItsMe, which may have just set IsMainFan, so a main-fan hit
                // grounds the car in the same collision.
                if (IsMainFan)
                {
                    GetComponent<Rigidbody>().useGravity = true;
                    GetComponent<Rigidbody>().isKinematic = false;
                    IsFlyCar = false;
                    IsFan = false;
                    IsAirborne = false;
                   
                    StopCoroutine("StartSkyFly");
                    StopCoroutine("FanFlag");
                }
            }

            // Landing on the city after the lift-off step drops the car back to ground mode.
            // As on the trigger path, the reverse clip starts from its end.
            if (IsFan == true && IsFlyCar == true && IsAirborne == true)
            {
                // Unlike the trigger path, this landing also turns the icon red and stores "plane"
                // as 0.
                planeimg.texture = planered;
                PlayerPrefs.SetInt("plane", 0);

                this.gameObject.GetComponent<Animation>()["Take 001"].speed = -1f;
                this.gameObject.GetComponent<Animation>()["Take 001"].time = this.gameObject.GetComponent<Animation>()["Take 001"].length;
                this.gameObject.GetComponent<Animation>().Play("Take 001");

                GetComponent<Rigidbody>().useGravity = true;
                GetComponent<Rigidbody>().isKinematic = false;
                GameObject camObj = GameObject.FindWithTag("MainCamera");
                if (camObj)
                {
                    playarea playArea = camObj.GetComponent<playarea>();
                    if (playArea)
                    {
                        playArea.ChooseControl();
                    }
                }
                IsFlyCar = false;
                IsFan = false;
                IsAirborne = false;
                DestroyFan = false;

                StopCoroutine("StartSkyFly");
                StopCoroutine("FanFlag");

                foreach (GameObject child in particle)
                {
                    child.SetActive(false);
                }
            }
        }
    }
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "CheckPoint")
		{
			// Checkpoints are removed 0.1 s after the car passes through.
			Destroy(other.gameObject, 0.1f);
		}
     

		// Same landing as the collision path, but the plane icon and stored "plane" value are left
		// as they are.
		if (other.gameObject.tag == "CITY" && IsFan == true && IsFlyCar == true && IsAirborne == true)
		{
			this.gameObject.GetComponent<Animation>()["Take 001"].speed = -1f;
			this.gameObject.GetComponent<Animation>()["Take 001"].time = this.gameObject.GetComponent<Animation>()["Take 001"].length;
			this.gameObject.GetComponent<Animation>().Play("Take 001");

			GetComponent<Rigidbody>().useGravity = true;
			GetComponent<Rigidbody>().isKinematic = false;
			GameObject camObj = GameObject.FindWithTag("MainCamera");
			if (camObj)
			{
				playarea playArea = camObj.GetComponent<playarea>();
				if (playArea)
				{
					playArea.ChooseControl();
				}
			}
			IsFlyCar = false;
			IsFan = false;
			IsAirborne = false;
			DestroyFan = false;
			StopCoroutine("StartSkyFly");
			StopCoroutine("FanFlag");
			foreach (GameObject child in particle)
			{
				child.SetActive(false);
			}
		}
	}
    /// <summary>
    /// After 3 seconds, one 0.1 second kinematic pulse stops the car's motion. IsAirborne then marks
    /// the airborne state that levelling and crash handling need.
    /// </summary>
    IEnumerator StartSkyFly()
    {
        yield return new WaitForSeconds(3f);

        // If the main fan broke during the wait, IsAirborne stays false, so levelling and both
        // airborne landing paths never engage.
        if (IsMainFan == false)
        {
            dust.Stop();
            GetComponent<Rigidbody>().isKinematic = true;
            IsAirborne = true;
            yield return new WaitForSeconds(0.1f);
            GetComponent<Rigidbody>().isKinematic = false;
            // Gravity stays off, so from here on Update's Translate alone moves the car.
            GetComponent<Rigidbody>().useGravity = false;
          
        }
    }

    /// <summary>
    /// A 3 second grace period: city contacts right after deploying skip the fan-breaking branch.
    /// </summary>
    IEnumerator FanFlag()
    {
   
        yield return new WaitForSeconds(3f);
        DestroyFan = true;

    }
}
