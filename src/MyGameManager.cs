/*
 * Sets up a level scene and then switches the player between walking and driving. Awake reads the
 * saved level and activates Levels[CurrentLevel - 1]; Start then depends on that value for the
 * level's child markers, shadows, money and sound, and places the hero at the level's StartPoint.
 * During play, ChangePC shows a fade and two seconds later either hands control to CurrentCar or
 * puts the hero back beside it. MYCAR[1].activeSelf is the shared flag that says which of the two
 * modes is current.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class MyGameManager : MonoBehaviour {
	#region references
	public Sprite BulletImg, KnifeImg;
	public GameObject MainAttackBtn;
	public Text GameOverText;
	public GameObject HeroBomb, BombPlantBtn, MainBomb, BlastParticles, Helicopter, HintPanel, DiLight, MiniMapCanvas,Bank6 ;
	public bool StoryDone;
	/// <summary>
	/// Static, so the value is shared by every instance; Start loads it from the saved "TotalMoney"
	/// key.
	/// </summary>
	public static int TotalMoney;
	public GameObject PoliceVigo;
	private EVP.VehicleManager VM;
	public UIManager UIM;
	/// <summary>
	/// HERO[0] carries the Camera and TPSA_PlayerCamera, and HERO[1] is the character that gets
	/// moved, crouched and given weapons.
	/// </summary>
	public GameObject[] HERO, MYCAR, CityCars;
	public int CurrentLevel,CarNum;
	private Transform StartPoint, CarPoint;
	public GameObject[] Levels;
	public Text RewardedVideoText;
	public int collectedMoney,totalMoney,killCount;
	public Animator anim;
	public GameObject MiniMap,EnemyGenerator,CurrentCar,FadeInImg,HeroRender,CamTarget,HeliPlayerCube;
	public AudioSource CarStart;
	public GameObject Crouch,Aim,Fire,WeaponChange,PickUp;
	public GameObject TPSCam;
	public Text DollarText, HintText;
	public bool CarActivated;
	#endregion
	void Start()
	{
		// StoryDone stays true unless the level has an "SPoint" child; SetMethodsWithLevels only
		// opens the EndPoint when it is true.
		StoryDone = true;

		if(Levels [CurrentLevel - 1].transform.FindChild ("SPoint")) {
			StoryDone = false;

		}

		// Only the values 1 and 0 change shadows; any other value keeps the light's scene setting.
		if(PlayerPrefs.GetInt("Quality") == 1)
		{	
			DiLight.GetComponent<Light>().shadows = LightShadows.Soft;
		}

		if(PlayerPrefs.GetInt("Quality") == 0)
		{
			DiLight.GetComponent<Light>().shadows = LightShadows.None;
		}

		TotalMoney = PlayerPrefs.GetInt ("TotalMoney");
		DollarText.text = "$" + TotalMoney;

		VM = GameObject.Find ("Vehicle Manager").GetComponent<EVP.VehicleManager> ();



		// A missing key counts as sound on here, because the default is 1.
		if (PlayerPrefs.GetInt("Sound", 1) == 1)
        {
			print ("Music is ON!");
			if (GameObject.Find ("SoundBG")) {
	            GameObject.Find("SoundBG").GetComponent<AudioSource>().volume = .3f;
			}
        }

		Invoke ("DestroyBanner", 5);

		// Every branch for levels 1 to 10 calls GetStartPoints before ActivateHero, because
		// ActivateHero reads StartPoint while no car is current.
		if(CurrentLevel == 1)
		{
			GetStartPoints ();
	
			ActivateHero (true);
			WeaponChange.SetActive (false);
		}

		if(CurrentLevel == 2)
		{
			GetStartPoints ();
			ActivateHero (true);
			WeaponChange.SetActive (false);
		}

		if(CurrentLevel == 3)
		{
			WeaponChange.SetActive (false);
			GetStartPoints ();
			ActivateHero (true);
			WeaponChange.SetActive (false);
			// The weapon switch happens two seconds later, through setWeapon.
			StartCoroutine (setWeapon (6));
		}

		if(CurrentLevel == 4)
		{
			GetStartPoints ();
			ActivateHero (true);


			// Level 4 is the only level that spawns the police car at start.
			ActivatePoliceCar();


			StartCoroutine (setWeapon (6));
			WeaponChange.SetActive(false);
		}

		if(CurrentLevel == 5)
		{
			GetStartPoints ();
			ActivateHero (true);

			WeaponChange.SetActive (false);
		}

		if(CurrentLevel == 6)
		{
			GetStartPoints ();
			ActivateHero (true);
			StartCoroutine (setWeapon (1));
		}

		if(CurrentLevel == 7)
		{
			GetStartPoints ();
			ActivateHero (true);
			StartCoroutine (setWeapon (1));
		}
		if(CurrentLevel == 8)
		{
			GetStartPoints ();
			ActivateHero (true);
		}

		if(CurrentLevel == 9)
		{
			GetStartPoints ();
			ActivateHero (true);
			HERO [1].GetComponent<TPSA_PlayerController> ().IsCrouched = true;
			StartCoroutine (setWeapon (1));
		}

		if(CurrentLevel == 10)
		{
			HERO [1].GetComponent<TPSA_PlayerController> ().IsCrouched = true;
			GetStartPoints ();
			ActivateHero (true);
			StartCoroutine (setWeapon (1));
			HERO [0].GetComponent<TPSA_PlayerCamera> ().yAimMinLimit = -90;
		}

	}

void Awake()
{
		// PlayerPrefs.GetInt returns 0 for a missing key, so this needs a saved level from 1 to
		// Levels.Length; for example, level 3 activates Levels[2].
		anim = HERO [1].GetComponent<Animator> ();
		CurrentLevel = PlayerPrefs.GetInt ("CurrentLevel");
		Levels [CurrentLevel - 1].SetActive (true);
		print ("This is Current Level Number" + CurrentLevel);
		if(CurrentLevel == 6)
		{
			Bank6.SetActive (true);
		}
	}

/// <summary>
/// The loop starts at index 1 and never touches HERO[0]. Deactivating disables the camera script,
/// but activating does not turn it back on.
/// </summary>
public void ActivateHero(bool isActive)
	{
		for(var i = 1; i < HERO.Length; i++)
		{
			HERO [i].SetActive (isActive);
		}

		if(isActive && CurrentCar == null)
		{
			HERO [1].transform.position = StartPoint.transform.position;
			HERO [1].transform.rotation = StartPoint.transform.rotation;
		}
		if(isActive)
		{
			MiniMap.GetComponent<bl_MiniMap>().m_Target = CamTarget;
		}
		if(!isActive)
		{
			TPSCam.GetComponent<TPSA_PlayerCamera>().enabled = isActive;
		}
	}

	/// <summary>
	/// If the level has no "PolicePos" child, the police car keeps its scene position.
	/// </summary>
	public void ActivatePoliceCar()
	{
		PoliceVigo.SetActive (true);
		if (Levels [CurrentLevel - 1].transform.FindChild ("PolicePos")) {

			PoliceVigo.transform.position = Levels [CurrentLevel - 1].transform.FindChild ("PolicePos").transform.position;
			PoliceVigo.transform.rotation = Levels [CurrentLevel - 1].transform.FindChild ("PolicePos").transform.rotation;

		}
	}

	/// <summary>
	/// Only CityCars[0] is moved to the level's CarPoint. For level 7 and for levels above 8, its
	/// "ChangeCar" child is hidden as well.
	/// </summary>
	public void ActivateCityCars(bool isActive)
	{
		for (var i = 0; i < CityCars.Length; i++) {
			CityCars[i].SetActive (isActive);
		}

		print ("All the Cars are now: " + isActive);
		if (Levels [CurrentLevel - 1].transform.FindChild ("CarPoint")) {

			CityCars [0].transform.position = Levels [CurrentLevel - 1].transform.FindChild ("CarPoint").transform.position;
			CityCars [0].transform.rotation = Levels [CurrentLevel - 1].transform.FindChild ("CarPoint").transform.rotation;

			if(CurrentLevel > 8 || CurrentLevel == 7)
			{
				
				CityCars [0].transform.FindChild ("ChangeCar").gameObject.SetActive (false);
				print ("Close Car Change Player");
			}
		}
	}

	/// <summary>
	/// CarNum selects the vehicle in the vehicle manager and also indexes CityCars for the minimap,
	/// so both lists must share the same order.
	/// </summary>
	public void ActivateCar(bool isActive)
	{
		for (var i = 0; i < MYCAR.Length; i++) { 
			MYCAR [i].SetActive (isActive);
		}	
		if (isActive && CurrentCar.gameObject != null) {
			VM.SelectVehicle (CarNum);
			MiniMap.GetComponent<bl_MiniMap> ().m_Target = CityCars [CarNum];
		}
	}

	/// <summary>
	/// If the level has no "StartPoint" child, StartPoint keeps its previous value.
	/// </summary>
	void GetStartPoints()
	{
		if(Levels [CurrentLevel - 1].transform.FindChild ("StartPoint")) {
			StartPoint = Levels [CurrentLevel - 1].transform.FindChild ("StartPoint");
		}
	}

	public void DestroyBanner()
	{
		ConsoliAds.Instance.HideBanner ();
		print ("Banner Destroyed!");
	}

	IEnumerator setWeapon (int w)
	{
		yield return new WaitForSeconds (2f);
		HERO [1].GetComponent<TPSA_WeaponController> ().SelectWeaponByIndex (w);
	}

	/// <summary>
	/// Control is taken away at once when the hero is hidden, but it comes back 0.5 seconds after
	/// the hero is shown.
	/// </summary>
	IEnumerator SetHero(bool active)
	{
		HeroRender.SetActive(active);
		HERO [2].SetActive (active);

		HERO[0].GetComponent<Camera>().enabled = active;

		if(!active)
		{
			HERO [0].GetComponent<TPSA_PlayerCamera> ().CanControll = active;
		}
		if(active)
		{
			yield return new WaitForSeconds (.5f);
			HERO [0].GetComponent<TPSA_PlayerCamera> ().CanControll = active;
		}
	}


	/// <summary>
	/// After the player gets into a car on level 1 or 2 with the story done, the level's EndPoint
	/// is shown.
	/// </summary>
	void SetMethodsWithLevels()
	{
		if(StoryDone)
		{
			if(CurrentLevel == 1 || CurrentLevel == 2)
			{
				Levels[CurrentLevel - 1].transform.FindChild ("EndPoint").gameObject.SetActive (true);
			}
		}
	}

	/// <summary>
	/// When already driving, the car is made kinematic before the two-second wait so it stays still
	/// under the fade. The branch is chosen after the wait.
	/// </summary>
	IEnumerator SetChanging()
	{
		if(MYCAR[1].activeSelf)
		{
			CurrentCar.GetComponent<Rigidbody> ().isKinematic = true;
		}
		yield return new WaitForSeconds (2f);

        if(!MYCAR[1].activeSelf)
        {
			print ("Car Activated!");
			CarActivated = true;
			ActivateCar(true);
			StartCoroutine(SetHero(false));

			CurrentCar.GetComponent<Rigidbody> ().isKinematic = false;
			// Clearing constraints together with isKinematic gives the car full physics while it
			// is driven.
			CurrentCar.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
			CurrentCar.transform.FindChild ("ChangeCar").GetComponent<MeshRenderer> ().enabled = false;

			if(PoliceVigo.activeInHierarchy)
			{
				SetPoliceTarget(CurrentCar);
			}

			// This check has no default, unlike the one in Start, so a missing "Sound" key leaves
			// car audio off.
			if(PlayerPrefs.GetInt ("Sound") == 1)
			{
				CurrentCar.transform.FindChild ("Audio").gameObject.SetActive (true);
				CurrentCar.GetComponent<EVP.VehicleAudio> ().enabled = true;
			}

			CurrentCar.GetComponent<EVP.VehicleController> ().enabled = true;
			CurrentCar.GetComponent<EVP.VehicleStandardInput> ().enabled = true;
            HERO[1].GetComponent<TPSA_PlayerController>().CanControll = false;
			StartCoroutine (SetLights(true));
			SetMethodsWithLevels ();
			// On level 5 the EndPoint appears only if WeaponChange is active when the player
			// enters the car.
			if(CurrentLevel == 5 && WeaponChange.activeInHierarchy)
			{
				Levels[CurrentLevel - 1].transform.FindChild ("EndPoint").gameObject.SetActive (true);
			}

        }else if (MYCAR[1].activeSelf)
        {			
			
			print ("Hero Activated!");
			FadeInImg.SetActive (true);
			StartCoroutine(SetHero(true));
			ActivateCar(false);
			CarActivated = false;

			CurrentCar.transform.FindChild ("ChangeCar").GetComponent<MeshRenderer> ().enabled = true;
			if(PoliceVigo.activeInHierarchy)
			{
				SetPoliceTarget(HERO[1]);
			}
			MiniMap.GetComponent<bl_MiniMap> ().m_Target = CamTarget;
			// The hero reappears at the car's own "StartPoint" child, not at the level's start.
			HERO[1].transform.position = CurrentCar.transform.FindChild ("StartPoint").gameObject.transform.position;
			HERO[1].transform.rotation = CurrentCar.transform.FindChild ("StartPoint").gameObject.transform.rotation;
			HERO[1].GetComponent<TPSA_PlayerController>().CanControll = true;
			CurrentCar.GetComponent<Rigidbody>().isKinematic = true;
			CurrentCar.GetComponent<EVP.VehicleAudio> ().enabled = false;
			CurrentCar.GetComponent<EVP.VehicleStandardInput> ().enabled = false;
			CurrentCar.GetComponent<EVP.VehicleController> ().enabled = false;
			StartCoroutine (SetLights(false));
        }

    }

	/// <summary>
	/// Each call toggles the mode, and the fade image is shown at once.
	/// </summary>
	public void ChangePC()
	{
		FadeInImg.SetActive (true);
		StartCoroutine (SetChanging ());
	}

	/// <summary>
	/// The engine sound plays at 0.7 seconds (only when turning on with sound enabled), and the
	/// headlights change at 1.5 seconds.
	/// </summary>
	IEnumerator SetLights(bool isActive)
	{
		yield return new WaitForSeconds (.7f);
		if (isActive && PlayerPrefs.GetInt ("Sound") == 1) {
			CarStart.Play ();
		}
		yield return new WaitForSeconds (.8f);
		CurrentCar.transform.FindChild ("HeadLight").gameObject.SetActive (isActive);
	}

	IEnumerator SetRewaredtext()
	{
		yield return new WaitForSeconds (1); 
		RewardedVideoText.text = "Continue by Watching Video";
	}

	/// <summary>
	/// This shows the saved total instead of adding to it, so money must already be written to
	/// PlayerPrefs.
	/// </summary>
	public void CollectMoney()
	{
		collectedMoney = PlayerPrefs.GetInt ("TotalMoney");
		DollarText.text = "$" + collectedMoney;
	}

	void SetPoliceTarget(GameObject obj)
	{
		PoliceVigo.GetComponent<NavAgentMove> ().FollowObject = obj;
	}

}
