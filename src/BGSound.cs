/*
 * A single audio object kept across scene loads. Awake keeps the first instance and destroys any
 * later copy. Other scripts reach it through Instance or by name to play or stop voices, skid,
 * background and button sounds. Four engine layers are blended each frame from CurentSpeed and
 * IsACCELARATING, which are set from outside. That blending runs only between StartCarEngineSound
 * and StopCarEngineSound.
 */
using UnityEngine;

public class BGSound : MonoBehaviour {

	public AudioSource BackGroundSound;
	public AudioSource PlayAreaSound;
	public AudioSource BTSound;
	public AudioSource skid;
	public AudioSource girlvoice;
	public AudioSource manvoice;
	bool EngineSoundOnOff;
	public AudioSource HighAcc;
	public AudioSource LowAcc;


	public AudioSource HighDicc;
	public AudioSource LowDicc;
	public float CurentSpeed;
	public bool IsACCELARATING;
	public int MAXSPEED=270;


	private static BGSound instance = null;

	// Game Instance Singleton
	public static BGSound Instance
	{
		get
		{
			return instance;
		}
	}

	void Awake()
	{
		if (instance != null && instance != this) {
			Destroy (this.gameObject);
			return;
		} else {
			instance = this;
		}
		DontDestroyOnLoad(this.gameObject);
	}

	void Start()
	{
		// Engine layers start with Doppler turned off. StartCarEngineSound turns it on, and
		// StopCarEngineSound turns it off again.
		HighAcc.minDistance = 5;
		LowAcc.minDistance = 5;
		HighDicc.minDistance = 5;
		LowDicc.minDistance = 5;

		HighAcc.dopplerLevel = 0f;		LowAcc.dopplerLevel = 0f;
		HighDicc.dopplerLevel = 0f;		LowDicc.dopplerLevel = 0f;
	}
	void Update()
	{
		if (EngineSoundOnOff)
		{
			// With MAXSPEED 270 and speed 54: low pitch is 1.0, high pitch 0.2, HighAcc volume 0.2
			// and HighDicc volume 0.8.
			LowAcc.pitch = CurentSpeed / MAXSPEED*5;
			LowDicc.pitch = CurentSpeed / MAXSPEED*5;

			HighAcc.pitch = CurentSpeed / MAXSPEED;
			HighDicc.pitch = CurentSpeed / MAXSPEED;

			HighAcc.volume = CurentSpeed / MAXSPEED;
			HighDicc.volume = (1 - CurentSpeed /MAXSPEED);

			if (IsACCELARATING)
			{
					// MAXSPEED / 5 is integer division, giving 54 for 270. Only at or below that
					// speed are the low layers crossfaded; at 27 both get 0.5. Above it, they keep
					// their last volumes.
					if (CurentSpeed <= MAXSPEED / 5) 
					{
						LowAcc.volume = CurentSpeed / (MAXSPEED / 5);
						LowDicc.volume = (1 - CurentSpeed / (MAXSPEED / 5));

					}

			}
			else
			{
				LowAcc.volume = 0;
				LowDicc.volume = 0;

			}
		}
	}

	public void CharacteManON()
	{
		manvoice.Play ();
	}

	public void CharacteGirlON()
	{
		girlvoice.Play ();
	}

	public void SkidPlay()
	{
		skid.Play ();
	}

	public void SkidStop()
	{
		skid.Stop ();
	}

	public void bgPlay()
	{
		BackGroundSound.Play ();
	}
	public void bgStop()
	{
		BackGroundSound.Stop ();
	}
	public void PlayAreaPlay()
	{
		PlayAreaSound.Play ();
	}
	public void PlayAreaStop()
	{
		PlayAreaSound.Stop ();
	}

	public void BTEffect()
	{
		// Any stored value other than 1 plays the click, including the default 0 when the key is
		// absent.
		int sound = PlayerPrefs.GetInt ("sound2");
		if (sound != 1) 
		{
				BTSound.Play ();
		}
	}

	public void StartCarEngineSound()
	{
		HighAcc.dopplerLevel = 1f;		LowAcc.dopplerLevel = 1f;
		HighDicc.dopplerLevel = 1f;		LowDicc.dopplerLevel = 1f;

		HighAcc.Play ();
		LowAcc.Play ();
		HighDicc.Play ();
		LowDicc.Play ();
		EngineSoundOnOff = true;
	}

	public void StopCarEngineSound()
	{
		HighAcc.dopplerLevel = 0f;		LowAcc.dopplerLevel = 0f;
		HighDicc.dopplerLevel = 0f;		LowDicc.dopplerLevel = 0f;

		HighAcc.Stop ();
		LowAcc.Stop ();
		HighDicc.Stop ();
		LowDicc.Stop ();
		EngineSoundOnOff = false;

	}
}
