/*
 * Runs the mission screen with three mission slots. Start draws each panel and marks any slot
 * whose saved progress has reached the mission's target. Update then collects the marked slots one
 * at a time, half a second apart: it adds the prize to saved money, resets progress and triggers
 * the panel's flash animation. That animation calls CoinGeneration through
 * MissionsPanelAnimationController. CoinGeneration spawns coins, adds the prize to the on-screen
 * counter two seconds later, and three seconds later generates a new mission and redraws the
 * panel. The money display counts up one unit per frame.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class MissionsUIScript : MonoBehaviour
{
	GameObject missionPanel1;
	GameObject missionPanel2;
	GameObject missionPanel3;

	GameObject missionWhitePanel1;
	GameObject missionWhitePanel2;
	GameObject missionWhitePanel3;

	GameObject missionSealText1;
	GameObject missionSealText2;
	GameObject missionSealText3;

	GameObject missionCoinExplosion1;
	GameObject missionCoinExplosion2;
	GameObject missionCoinExplosion3;

	Text moneyPanel;
	/// <summary>
	/// These flags are inverted. False means the slot is finished and still waiting to be
	/// collected; true means nothing is pending.
	/// </summary>
	bool isCheckedPanel1;
	bool isCheckedPanel2;
	bool isCheckedPanel3;

	/// <summary>
	/// moneyToAdd holds prize units not yet counted onto the display. moneyToShow is the displayed
	/// number, which lags behind GameControl statsMoney.
	/// </summary>
	int moneyToAdd;
	int moneyToShow;

	public GameObject coin;
	
	public Sprite missionIconKill;
	public Sprite missionIconRun;
	public Sprite missionIconGet;

	/// <summary>
	/// Countdown that spaces out collections so each panel's flash starts separately.
	/// </summary>
	float timeToAnimateFlash;

	void Awake ()
	{
		missionPanel1 = GameObject.Find ("Missions_Panel_1");
		missionPanel2 = GameObject.Find ("Missions_Panel_2");
		missionPanel3 = GameObject.Find ("Missions_Panel_3");

		missionWhitePanel1 = GameObject.Find ("Missions_White_Panel_1");
		missionWhitePanel2 = GameObject.Find ("Missions_White_Panel_2");
		missionWhitePanel3 = GameObject.Find ("Missions_White_Panel_3");

		missionSealText1 = GameObject.Find ("ExtraText1");
		missionSealText2 = GameObject.Find ("ExtraText2");
		missionSealText3 = GameObject.Find ("ExtraText3");

		missionCoinExplosion1 = GameObject.Find ("SmokeXplosion1");
		missionCoinExplosion2 = GameObject.Find ("SmokeXplosion2");
		missionCoinExplosion3 = GameObject.Find ("SmokeXplosion3");

		moneyPanel = GameObject.Find ("Missions_Money_Panel").GetComponentInChildren<Text> ();
	}
	
	void Start ()
	{
		AudioManager.instance.PlayMusic (eMusic.mainMenu);
		timeToAnimateFlash = 0.5f;
		// All slots start as nothing pending; only finished missions are marked below.
		isCheckedPanel1 = true;
		isCheckedPanel2 = true;
		isCheckedPanel3 = true;
		PrintMissionPanel (1);
		PrintMissionPanel (2);
		PrintMissionPanel (3);
		moneyToAdd = 0;
		// The display starts from the saved total before any collection. ColectMission adds each
		// prize to statsMoney, and addSomeCoin later feeds the same prize into moneyToAdd, so the
		// count-up ends on the new saved total.
		moneyToShow = GameControl._instance.statsMoney;
		moneyPanel.text = moneyToShow.ToString ();

		// A mission counts as finished once progress is at least the target returned by getValue.
		if (GameControl._instance.mission1Progression >= Constants._instance.getMission(GameControl._instance.mission1Kind).getValue()) {
			isCheckedPanel1 = false;
		}
		if (GameControl._instance.mission2Progression >= Constants._instance.getMission(GameControl._instance.mission2Kind).getValue()) {
			isCheckedPanel2 = false;
		}
		if (GameControl._instance.mission3Progression >= Constants._instance.getMission(GameControl._instance.mission3Kind).getValue()) {
			isCheckedPanel3 = false;
		}
	}
	
	void Update ()
	{
		timeToAnimateFlash -= Time.deltaTime;
		// Once the timer reaches zero, one pending slot is collected per frame in the order 1, 2,
		// 3, and the timer is reset to 0.5 s. If slots 1 and 3 are finished, slot 1 is collected
		// at 0.5 s and slot 3 at 1.0 s. With nothing pending, the timer just keeps going negative.
		if (timeToAnimateFlash <= 0) {
			if (isCheckedPanel1 == false) {
				ColectMission (1);
				isCheckedPanel1 = true;
				timeToAnimateFlash = 0.5f;
			} else if (isCheckedPanel2 == false) {
				ColectMission (2);
				isCheckedPanel2 = true;
				timeToAnimateFlash = 0.5f;
			} else if (isCheckedPanel3 == false) {
				ColectMission (3);
				isCheckedPanel3 = true;
				timeToAnimateFlash = 0.5f;
			}
		}
		// Moves one unit per frame, so a prize of 100 takes 100 frames to show in full.
		if (moneyToAdd > 0) {
			moneyToAdd--;
			moneyToShow++;
			moneyPanel.text = moneyToShow.ToString ();
		}
	}

	/// <summary>
	/// Numbers outside 1 to 3 still play the sound and save. Progress is reset here, but the
	/// mission is replaced only later, by createNewMission.
	/// </summary>
	public void ColectMission (int numMission)
	{
		AudioManager.instance.PlaySfx (eSfx.uiCompleted);
		switch (numMission) {
		case 1:
			missionSealText1.GetComponent<Animator>().SetTrigger("Flash");
			missionPanel1.GetComponent<Animator>().SetTrigger("Flash");
			GameControl._instance.statsMoney += Constants._instance.getMission(GameControl._instance.mission1Kind).getPrize();
			GameControl._instance.mission1Progression = 0;
			break;
		case 2:
			missionSealText2.GetComponent<Animator>().SetTrigger("Flash");
			missionPanel2.GetComponent<Animator>().SetTrigger("Flash");
			GameControl._instance.statsMoney += Constants._instance.getMission(GameControl._instance.mission2Kind).getPrize();
			GameControl._instance.mission2Progression = 0;
			break;
		case 3:
			missionSealText3.GetComponent<Animator>().SetTrigger("Flash");
			missionPanel3.GetComponent<Animator>().SetTrigger("Flash");
			GameControl._instance.statsMoney += Constants._instance.getMission(GameControl._instance.mission3Kind).getPrize();
			GameControl._instance.mission3Progression = 0;
			break;
		default:
			break;
		}
		GameControl._instance.Save ();
	}

	/// <summary>
	/// name is the panel GameObject name passed by the animation event handler. One coin is spawned
	/// per 10 prize units using integer division, so a prize of 25 gives 2 coins and a prize under
	/// 10 gives none. The full prize still reaches the counter.
	/// </summary>
	public void CoinGeneration (string name)
	{
		switch (name) {
		case "Missions_Panel_1":
			CreateCoins(missionCoinExplosion1.transform.position, Constants._instance.getMission(GameControl._instance.mission1Kind).getPrize() / 10);
			StartCoroutine(addSomeCoin(Constants._instance.getMission(GameControl._instance.mission1Kind).getPrize()));
			StartCoroutine (createNewMission(1));
			break;
		case "Missions_Panel_2":
			CreateCoins(missionCoinExplosion2.transform.position, Constants._instance.getMission(GameControl._instance.mission2Kind).getPrize() / 10);
			StartCoroutine(addSomeCoin(Constants._instance.getMission(GameControl._instance.mission2Kind).getPrize()));
			StartCoroutine (createNewMission(2));
			break;
		case "Missions_Panel_3":
			CreateCoins(missionCoinExplosion3.transform.position, Constants._instance.getMission(GameControl._instance.mission3Kind).getPrize() / 10);
			StartCoroutine(addSomeCoin(Constants._instance.getMission(GameControl._instance.mission3Kind).getPrize()));
			StartCoroutine (createNewMission(3));
			break;
		default:
			break;
		}
	}

	public void CreateCoins (Vector3 newPosition, int numCoins)
	{
		for (int i = 0; i < numCoins; i++) {
			Instantiate (coin, newPosition, Quaternion.identity);
		}
	}

	/// <summary>
	/// Adds to moneyToAdd rather than replacing it, so prizes from panels collected close together
	/// are all counted.
	/// </summary>
	IEnumerator addSomeCoin (int someCoin)
	{
		yield return new WaitForSeconds (2);
		moneyToAdd += someCoin;
	}

	/// <summary>
	/// After three seconds, replaces the slot's mission, redraws the panel and flashes its white
	/// overlay. The overlay's own animation event then plays particles and sets the panel's
	/// "Return" trigger.
	/// </summary>
	IEnumerator createNewMission (int numMission)
	{
		yield return new WaitForSeconds (3);
		AudioManager.instance.PlaySfx (eSfx.uiNewMission);
		switch (numMission) {
		case 1:
			MissionManager._instance.GenerateMision(1);
			PrintMissionPanel(1);
			missionWhitePanel1.GetComponent<Animator> ().SetTrigger ("Flash");
			break;
		case 2:
			MissionManager._instance.GenerateMision(2);
			PrintMissionPanel(2);
			missionWhitePanel2.GetComponent<Animator> ().SetTrigger ("Flash");
			break;
		case 3:
			MissionManager._instance.GenerateMision(3);
			PrintMissionPanel(3);
			missionWhitePanel3.GetComponent<Animator> ().SetTrigger ("Flash");
			break;
		default:
			break;
		}
	}

	public void ExitButtonClick ()
	{
		AudioManager.instance.PlaySfx (eSfx.uiClick);
		StartCoroutine (WaitAndLoad (.3f, "Inventory"));
	}

	/// <summary>
	/// The text is two localized pieces, keys "mission.&lt;name&gt;.0" and
	/// "mission.&lt;name&gt;.1", around the target value, then "( progress / target )" on a new
	/// line. With target 500 and progress 120, the second line reads "( 120 / 500 )".
	/// </summary>
	public void PrintMissionPanel (int numPanel)
	{
		string missionPath = "mission.";
		switch (numPanel) {
		case 1:
			missionPath += Constants._instance.getMission(GameControl._instance.mission1Kind).getName();
			missionPanel1.GetComponentInChildren<Text> ().text = MultiLanguage._instance.getLiteral (missionPath + ".0") + Constants._instance.getMission(GameControl._instance.mission1Kind).getValue() + MultiLanguage._instance.getLiteral (missionPath + ".1") + "\n( " + GameControl._instance.mission1Progression + " / " + Constants._instance.getMission(GameControl._instance.mission1Kind).getValue() + " )";
			// GetComponentsInChildren includes the panel's own Image if it has one, so index 1 is
			// the second Image in hierarchy order.
			missionPanel1.GetComponentsInChildren<Image>() [1].sprite = GetIcon(Constants._instance.getMission(GameControl._instance.mission1Kind));
			missionPanel1.transform.Find("TextPrize").GetComponent<Text>().text = "" + Constants._instance.getMission(GameControl._instance.mission1Kind).getPrize();
			break;
		case 2:
			missionPath += Constants._instance.getMission(GameControl._instance.mission2Kind).getName();
			missionPanel2.GetComponentInChildren<Text> ().text = MultiLanguage._instance.getLiteral (missionPath + ".0") + Constants._instance.getMission(GameControl._instance.mission2Kind).getValue() + MultiLanguage._instance.getLiteral (missionPath + ".1") + "\n( " + GameControl._instance.mission2Progression + " / " + Constants._instance.getMission(GameControl._instance.mission2Kind).getValue() + " )";
			missionPanel2.GetComponentsInChildren<Image>() [1].sprite = GetIcon(Constants._instance.getMission(GameControl._instance.mission2Kind));
			missionPanel2.transform.Find("TextPrize").GetComponent<Text>().text = "" + Constants._instance.getMission(GameControl._instance.mission2Kind).getPrize();
			break;
		case 3:
			missionPath += Constants._instance.getMission(GameControl._instance.mission3Kind).getName();
			missionPanel3.GetComponentInChildren<Text> ().text = MultiLanguage._instance.getLiteral (missionPath + ".0") + Constants._instance.getMission(GameControl._instance.mission3Kind).getValue() + MultiLanguage._instance.getLiteral (missionPath + ".1") + "\n( " + GameControl._instance.mission3Progression + " / " + Constants._instance.getMission(GameControl._instance.mission3Kind).getValue() + " )";
			missionPanel3.GetComponentsInChildren<Image>() [1].sprite = GetIcon(Constants._instance.getMission(GameControl._instance.mission3Kind));
			missionPanel3.transform.Find("TextPrize").GetComponent<Text>().text = "" + Constants._instance.getMission(GameControl._instance.mission3Kind).getPrize();
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Maps each mission name to one of three icons. Unknown names fall back to the "get" icon.
	/// </summary>
	public Sprite GetIcon (Mission mission)	//Fetchs the icon
	{
		switch (mission.getName()) {
		case "runForX":
			return missionIconRun;
		case "killXground":
			return missionIconKill;
		case "killXfliying":
			return missionIconKill;
		case "flyForX":
			return missionIconRun;
		case "distanceX":
			return missionIconRun;
		case "getXbonus":
			return missionIconGet;
		default:
			return missionIconGet;
		}
	}

	IEnumerator WaitAndLoad (float seconds, string scene)
	{
		yield return new WaitForSeconds (seconds);
		Application.LoadLevel (scene);
	}
}
