/*
 * Drives the in-run HUD and the end-of-run points window. Awake fills labels with translated text
 * and current run stats, then registers this object for named notifications; the handlers below
 * show alerts and track missions. Start caches the player and may swap the jump and fire buttons.
 * During play the on-screen buttons fade, the jump and fire buttons set flags on the player, and
 * Escape or the exit button opens a confirmation dialog that pauses the game. GameFinished pauses
 * time, computes the score and starts a per-frame count that moves points into the money total;
 * the finish button then banks the points, saves and loads the next scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class GamePlayUIScript : MonoBehaviour {

    /// <summary>
    /// Cached in Start; the jump and fire handlers write its button flags.
    /// </summary>
    private PlayerController playerController;

    private ModalPanel modalPanel;

    private GameObject collectingPointsPanel;

    /// <summary>
    /// showingButtons stays true until the jump and fire buttons reach their fixed faded alpha.
    /// </summary>
    private bool showingButtons;
    private float timeToShowButtons;
    private float timeToAnimateButtons;


    /// <summary>
    /// Score of the finished run; the recount in Update consumes it one point per frame.
    /// </summary>
    private int totalPointsEarned;
    /// <summary>
    /// Intact copy of the score used for banking, since totalPointsEarned counts down to zero.
    /// </summary>
    private int totalPointsEarnedToSum;
    /// <summary>
    /// Money shown in the points window, starting from the saved money and rising as the recount
    /// runs.
    /// </summary>
    private int totalSumPoints;
    /// <summary>
    /// Set by GameFinished; cleared by Update once the recount has used up all points.
    /// </summary>
    private bool recountPoints;

    /// <summary>
    /// Set when any mission completes this run; decides which scene loads after the points window.
    /// </summary>
    private bool someMissionAcomplished;


    void Awake ()
    {
        modalPanel = ModalPanel.Instance();
        showingButtons = true;
        timeToShowButtons = 6.0f;
        timeToAnimateButtons = 3.0f;

        // GameObject.Find returns only active objects, so these lookups depend on the points
        // window being active during Awake; GameFinished later refills the stat values.
        GameObject.Find("CollectingPoints_Window_Title_Panel").GetComponentInChildren<Text>().text = MultiLanguage._instance.getLiteral("gamePlay.pointsTitle");
        GameObject.Find("CollectingPoints_Window_Content_EnemiesKilled_Panel").GetComponentInChildren<Text>().text = (GameControl._instance.gameplayGroundEnemiesKilled + GameControl._instance.gameplayFliyingEnemiesKilled).ToString();
        GameObject.Find("CollectingPoints_Window_Content_Distance_Panel").GetComponentInChildren<Text>().text = ((int)GameObject.Find("Player").transform.position.x).ToString();
        GameObject.Find("CollectingPoints_Window_Content_Bonus_Panel").GetComponentInChildren<Text>().text = GameControl._instance.gameplayBonusEarned.ToString();
        // Score shown at load: kills plus a tenth of the total distance, times the bonus count.
        GameObject.Find("CollectingPoints_Window_Content_Sum_Panel").GetComponentInChildren<Text>().text = ((GameControl._instance.gameplayGroundEnemiesKilled + GameControl._instance.gameplayFliyingEnemiesKilled + (int)((GameControl._instance.gameplayRunningDistanceTraveled + GameControl._instance.gameplayFlyingDistanceTraveled) / 10) ) * GameControl._instance.gameplayBonusEarned).ToString();
        GameObject.Find("CollectingPoints_Window_Content_MoneyEarned_Panel").GetComponentInChildren<Text>().text = GameControl._instance.statsMoney+" c.";

        GameObject.Find("EnemiesKilled_Text").GetComponent<Text>().text = MultiLanguage._instance.getLiteral("gamePlay.pointsEnemies");
        GameObject.Find("Distance_Text").GetComponentInChildren<Text>().text = MultiLanguage._instance.getLiteral("gamePlay.pointsDistance");
        GameObject.Find("BonusExtra_Text").GetComponentInChildren<Text>().text = MultiLanguage._instance.getLiteral("gamePlay.pointsBonus");
        GameObject.Find("Total_Text").GetComponentInChildren<Text>().text = MultiLanguage._instance.getLiteral("gamePlay.pointsTotal");
        GameObject.Find("CollectingPoints_Window_Content_Back_Button").GetComponentInChildren<Text>().text = MultiLanguage._instance.getLiteral("common.back");

        // Kept as a reference because Find cannot return the window once it is hidden, and
        // GameFinished must show it again.
        collectingPointsPanel = GameObject.Find("CollectingPoints_Panel");
        GameObject.Find("Text_Speed").GetComponentInChildren<Text>().text = MultiLanguage._instance.getLiteral("gamePlay.speedUp");

        someMissionAcomplished = false;

        // The observed names match the handler methods below; MissionAcomplished is posted by
        // MissionManager, and GameplayAlert is also posted by GameFinished in this class.
        NotificationCenter.DefaultCenter().AddObserver(this, "MissionAcomplished");
        NotificationCenter.DefaultCenter().AddObserver(this, "GameplayAlert");
        NotificationCenter.DefaultCenter().AddObserver(this, "GameplaySpeedAlert");
        NotificationCenter.DefaultCenter().AddObserver(this, "GameplayBonusAlert");
    }

    void Start(){
        AudioManager.instance.PlayMusic(eMusic.gamePlay);
        playerController = GameObject.Find("Player").GetComponent<PlayerController>();

        //JUMP ORIENTATION
        if (GameControl._instance.gameControls == 1){
            // With control setting 1, the jump and fire buttons trade screen positions through a
            // temporary copy.
            Vector3 jumpPosition = GameObject.Find("GamePlay_Jump_Button").GetComponent<RectTransform>().position;
            GameObject.Find("GamePlay_Jump_Button").GetComponent<RectTransform>().position = GameObject.Find("GamePlay_Fire_Button").GetComponent<RectTransform>().position;
            GameObject.Find("GamePlay_Fire_Button").GetComponent<RectTransform>().position = jumpPosition;
        }
    }

    void Update(){
        // Escape opens the same exit confirmation as the on-screen exit button.
        if (Input.GetKeyDown(KeyCode.Escape)){
       		ExitButtonClick();
        }
        if (showingButtons){
            // Uses scaled delta time, so the countdown and fade halt while Time.timeScale is 0, as
            // when the exit dialog is open.
            timeToShowButtons -= Time.deltaTime;
            if (timeToShowButtons <= 0)
            {
                timeToAnimateButtons -= Time.deltaTime;
                // After 6 s the buttons fade over about 1.8 s, from alpha 1 down to the 0.4 they
                // are then fixed at.
                GameObject.Find("GamePlay_Jump_Button").GetComponent<Image>().color = new Color(1,1,1,timeToAnimateButtons/3.0f);
                GameObject.Find("GamePlay_Fire_Button").GetComponent<Image>().color = new Color(1,1,1,timeToAnimateButtons/3.0f);
                
                
                
                if (timeToAnimateButtons / 3.0f <= 0.4f)
                {
                    showingButtons = false;
                    // Both buttons are snapped to exactly 0.4, because the last frame's step can
                    // take the alpha below it.
                    GameObject.Find("GamePlay_Jump_Button").GetComponent<Image>().color = new Color(1,1,1,0.4f);
                    GameObject.Find("GamePlay_Fire_Button").GetComponent<Image>().color = new Color(1,1,1,0.4f);
                }
            }
        }

        // The recount steps once per frame and never reads time, so it still runs while
        // GameFinished holds Time.timeScale at 0. For example, 70 points and 500 money reach 0 and
        // 570 c. after 70 frames.
        if (recountPoints){
            if (totalPointsEarned == 0)
            {
                recountPoints = false;
            }
            else
            {
                totalPointsEarned--;
                totalSumPoints++;
                GameObject.Find("CollectingPoints_Window_Content_Sum_Panel").GetComponentInChildren<Text>().text = totalPointsEarned.ToString();
                GameObject.Find("CollectingPoints_Window_Content_MoneyEarned_Panel").GetComponentInChildren<Text>().text = totalSumPoints.ToString() + " c.";
            }
        }
    }

    public void ExitButtonClick(){
      // Pauses the run while the dialog is shown; only the cancel action restores the time scale.
      Time.timeScale = 0;

      ModalPanelDetails concreteModalInfo = new ModalPanelDetails();
      concreteModalInfo.question = MultiLanguage._instance.getLiteral("gamePlay.exitConfirmation");
      concreteModalInfo.button1Details = new EventButtonDetails();
      concreteModalInfo.button1Details.buttonTitle = MultiLanguage._instance.getLiteral("common.exit");
      concreteModalInfo.button1Details.action = delegate {
            AudioManager.instance.PlaySfx(eSfx.uiClick);
            // Exit ends the run by killing the player instead of loading a scene, and time stays
            // paused here.
            GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().KillPlayer();
        };
      
      concreteModalInfo.button2Details = new EventButtonDetails();
      concreteModalInfo.button2Details.buttonTitle = MultiLanguage._instance.getLiteral("common.cancel");
      concreteModalInfo.button2Details.action = delegate {
            AudioManager.instance.PlaySfx(eSfx.uiCancel);
            Time.timeScale = 1;
        };
      
      modalPanel.NewChoice(concreteModalInfo);
    }

    public void JumpButtonDown(){
        // Each flag stays true from button press until release.
        playerController.JumpUIButtonPressed = true;
    }
    public void JumpButtonUp(){
        playerController.JumpUIButtonPressed = false;
    }
    public void FireButtonDown()
    {
        playerController.FireUIButtonPressed = true;
    }
    public void FireButtonUp()
    {
        playerController.FireUIButtonPressed = false;
    }


    public void ExitGameFinishedButtonClick(){
        AudioManager.instance.PlaySfx(eSfx.uiClick);
        // Time scale is global and survives scene loads, so it is reset before leaving the paused
        // points window.
        Time.timeScale = 1;

        // Adds the intact copy, so the full score is banked even if the recount is still running;
        // the recount only changes the displayed numbers.
        GameControl._instance.statsMoney += totalPointsEarnedToSum;
        GameControl._instance.Save();
        //Si se consigue una mision, te lleva a la pantalla correspondiente
        if (someMissionAcomplished){
            Application.LoadLevel("Missions");
        }else{
            Application.LoadLevel("Inventory");
		}
    }

    public void GameFinished(){
        Time.timeScale = 0;
        collectingPointsPanel.SetActive(true);
        recountPoints = true;

        GameObject.Find("CollectingPoints_Window_Content_EnemiesKilled_Panel").GetComponentInChildren<Text>().text = (GameControl._instance.gameplayGroundEnemiesKilled + GameControl._instance.gameplayFliyingEnemiesKilled).ToString();
        GameObject.Find("CollectingPoints_Window_Content_Distance_Panel").GetComponentInChildren<Text>().text = ((int)GameObject.Find("Player").transform.position.x).ToString();
        GameObject.Find("CollectingPoints_Window_Content_Bonus_Panel").GetComponentInChildren<Text>().text = GameControl._instance.gameplayBonusEarned.ToString();
        // Score is (kills + (running + flying distance) / 10) times the bonus count, cast to int.
        // For example, 5 kills, 300 distance and a bonus of 2 give (5 + 30) × 2 = 70, and a bonus
        // count of 0 gives 0.
        totalPointsEarned = (int)((GameControl._instance.gameplayGroundEnemiesKilled + GameControl._instance.gameplayFliyingEnemiesKilled + (GameControl._instance.gameplayRunningDistanceTraveled + GameControl._instance.gameplayFlyingDistanceTraveled) / 10) * GameControl._instance.gameplayBonusEarned);

        //Compruebo si ha superado el record.
        if (GameControl._instance.bestPuntuationAchieved < totalPointsEarned)
        {
            // Only a strictly higher score replaces the record; the posted GameplayAlert is shown
            // by this object's own GameplayAlert handler.
            GameControl._instance.bestPuntuationAchieved = totalPointsEarned;
            NotificationCenter.DefaultCenter().PostNotification(this, "GameplayAlert", MultiLanguage._instance.getLiteral("gamePlay.bestDistanceReached"));
        }

        totalPointsEarnedToSum = totalPointsEarned;
        GameObject.Find("CollectingPoints_Window_Content_Sum_Panel").GetComponentInChildren<Text>().text = totalPointsEarned.ToString();

        // The money counter starts at the saved total, and the recount raises it toward saved
        // money plus this score.
        totalSumPoints = GameControl._instance.statsMoney;
        GameObject.Find("CollectingPoints_Window_Content_MoneyEarned_Panel").GetComponentInChildren<Text>().text = totalSumPoints.ToString() + " c.";
    
    }

  public void GameplayAlert(Notification notification){
    // Shows the posted data, which must be a string, and fires the Play trigger.
    GameObject.Find("Text_Alert").GetComponent<Text>().text = (string)notification.data;
    GameObject.Find("Text_Alert").GetComponent<Animator>().SetTrigger("Play");
  }

  public void GameplaySpeedAlert(Notification notification){
		// WaitSfx delays the speed sound by one second, while the text animation starts at once.
		StartCoroutine(WaitSfx(1f,eSfx.uiAlertSpeed));
    GameObject.Find("Text_Speed").GetComponent<Animator>().SetTrigger("Play");
  }

  public void GameplayBonusAlert(Notification notification){
		AudioManager.instance.PlaySfx(eSfx.uiAlertMission);
    Debug.Log("BONUS!!!");
    // Reads the bonus count, which MissionManager's BonusEarned handler increments.
    GameObject.Find("Text_Bonus").GetComponent<Text>().text = "Bonus x"+ GameControl._instance.gameplayBonusEarned;
    GameObject.Find("Text_Bonus").GetComponent<Animator>().SetTrigger("Play");
  }

  public void MissionAcomplished(Notification notification){
		AudioManager.instance.PlaySfx(eSfx.uiAlertMission);
    // Makes ExitGameFinishedButtonClick load the Missions scene.
    someMissionAcomplished = true;
    string missionConcreteText = MultiLanguage._instance.getLiteral("gamePlay.missionEarned");
    string stringLiteral = "mission.";
    // Data is the mission slot, 1 to 3, posted by MissionManager. The text becomes the base
    // literal plus the mission's .0 literal, its target value and its .1 literal; any other number
    // leaves only the base literal.
    switch ((int)notification.data)
    {
        case 1:
        Debug.Log("Mission 1 Completa!");
        stringLiteral += Constants._instance.getMission(GameControl._instance.mission1Kind).getName();
        missionConcreteText += MultiLanguage._instance.getLiteral(stringLiteral + ".0") + Constants._instance.getMission(GameControl._instance.mission1Kind).getValue() + MultiLanguage._instance.getLiteral(stringLiteral + ".1");
        break;
        case 2:
        Debug.Log("Mission 2 Completa!");
        stringLiteral += Constants._instance.getMission(GameControl._instance.mission2Kind).getName();
        missionConcreteText += MultiLanguage._instance.getLiteral(stringLiteral + ".0") + Constants._instance.getMission(GameControl._instance.mission2Kind).getValue() + MultiLanguage._instance.getLiteral(stringLiteral + ".1");
        break;
        case 3:
        Debug.Log("Mission 3 Completa!");
        stringLiteral += Constants._instance.getMission(GameControl._instance.mission3Kind).getName();
        missionConcreteText += MultiLanguage._instance.getLiteral(stringLiteral + ".0") + Constants._instance.getMission(GameControl._instance.mission3Kind).getValue() + MultiLanguage._instance.getLiteral(stringLiteral + ".1");
        break;
    }
    Debug.Log(missionConcreteText);
    GameObject.Find("Text_Alert").GetComponent<Text>().text = missionConcreteText;
    GameObject.Find("Text_Alert").GetComponent<Animator>().SetTrigger("Play");
  }



    /// <summary>
    /// Waits in scaled time, so it stalls while the game is paused, then loads the scene.
    /// </summary>
    IEnumerator WaitAndLoad(float seconds,string scene){      
        yield return new WaitForSeconds(seconds);      
        Application.LoadLevel(scene);
    }

	/// <summary>
	/// Plays the effect after the delay, which also runs in scaled time.
	/// </summary>
	IEnumerator WaitSfx(float seconds,eSfx esfx){      
		yield return new WaitForSeconds(seconds);    
		AudioManager.instance.PlaySfx(esfx);
	}


}
