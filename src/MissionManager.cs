/*
 * Tracks progress on three mission slots whose kinds and counters live in GameControl. One
 * instance survives scene loads and listens for distance, kill and bonus notifications. Each
 * handler adds to every slot whose kind matches and then checks that slot. IsMissionAcomplished
 * posts MissionAcomplished with the slot number once the kind's target is reached. A per-slot flag
 * blocks any repeat until GenerateMision rolls a new kind for that slot and saves.
 */
using UnityEngine;
using System;
using System.Globalization;

public class MissionManager : MonoBehaviour {

    /// <summary>
    /// Per-slot announcement flags; they live in the surviving instance, so they carry across
    /// scenes and are reset only in GenerateMision or in the first instance's Awake.
    /// </summary>
    private bool mission1CompleteAnounced;
    private bool mission2CompleteAnounced;
    private bool mission3CompleteAnounced;

	/// <summary>
	/// The first instance; later copies destroy their GameObject in Awake.
	/// </summary>
	public static MissionManager _instance = null;

	void Awake(){
		// Only the first instance subscribes and resets the flags, so each notification reaches
		// one manager.
		if (_instance == null) { 
			_instance = this;
			DontDestroyOnLoad(this);

			NotificationCenter.DefaultCenter().AddObserver(this,"DistanceFliyingTraveled");
			NotificationCenter.DefaultCenter().AddObserver(this,"DistanceGroundTraveled");
			NotificationCenter.DefaultCenter().AddObserver(this,"GroundEnemyDefeated");
			NotificationCenter.DefaultCenter().AddObserver(this,"AirEnemyDefeated");
			NotificationCenter.DefaultCenter().AddObserver(this,"BonusEarned");

			mission1CompleteAnounced = false;
			mission2CompleteAnounced = false;
			mission3CompleteAnounced = false;
		}
		else if(this != _instance){
			Destroy(this.gameObject);
		}
	}




    public void DistanceFliyingTraveled(Notification notification){
        // distanceX and flyForX slots both gain flight distance, so one event can advance two
        // slots at once; distanceX also gains ground distance in DistanceGroundTraveled.
        if ((GameControl._instance.mission1Kind == getMissionNum("distanceX"))||(GameControl._instance.mission1Kind == getMissionNum("flyForX")))//Distancia o volar x
        {
            // Data is turned to text, parsed with the invariant culture and truncated: a posted
            // 2.7 adds 2. Single.Parse throws if the text is not a number.
            GameControl._instance.mission1Progression += (int)Single.Parse(notification.data.ToString(), CultureInfo.InvariantCulture.NumberFormat);
            IsMissionAcomplished(1);
        }
        
        if ((GameControl._instance.mission2Kind == getMissionNum("distanceX")) || (GameControl._instance.mission2Kind == getMissionNum("flyForX")))//Distancia o volar x
        {
            GameControl._instance.mission2Progression += (int)Single.Parse(notification.data.ToString(), CultureInfo.InvariantCulture.NumberFormat);
            IsMissionAcomplished(2);
        }
        
        if ((GameControl._instance.mission3Kind == getMissionNum("distanceX")) || (GameControl._instance.mission3Kind == getMissionNum("flyForX")))//Distancia o volar x
        {
            GameControl._instance.mission3Progression += (int)Single.Parse(notification.data.ToString(), CultureInfo.InvariantCulture.NumberFormat);
            IsMissionAcomplished(3);
        }
    }

    public void DistanceGroundTraveled(Notification notification){
        // Same as the flying handler, with runForX in place of flyForX.
        if ((GameControl._instance.mission1Kind == getMissionNum("distanceX")) || (GameControl._instance.mission1Kind == getMissionNum("runForX")))//Distancia o correr x
        {
            GameControl._instance.mission1Progression += (int)Single.Parse(notification.data.ToString(), CultureInfo.InvariantCulture.NumberFormat);
            IsMissionAcomplished(1);
        }
        if ((GameControl._instance.mission2Kind == getMissionNum("distanceX")) || (GameControl._instance.mission2Kind == getMissionNum("runForX")))//Distancia o correr x
        {
            GameControl._instance.mission2Progression += (int)Single.Parse(notification.data.ToString(), CultureInfo.InvariantCulture.NumberFormat);
            IsMissionAcomplished(2);
        }
        if ((GameControl._instance.mission3Kind == getMissionNum("distanceX")) || (GameControl._instance.mission3Kind == getMissionNum("runForX")))//Distancia o correr x
        {
            GameControl._instance.mission3Progression += (int)Single.Parse(notification.data.ToString(), CultureInfo.InvariantCulture.NumberFormat);
            IsMissionAcomplished(3);
        }
    }

    public void BonusEarned(Notification notification) {
        // Counts the bonus for the run score before any mission check, whatever the slot kinds
        // are.
        GameControl._instance.gameplayBonusEarned++;
        // Each getXbonus slot advances by one per bonus.
        if (GameControl._instance.mission1Kind == getMissionNum("getXbonus"))//Obtén x bonus
        {
            GameControl._instance.mission1Progression++;
            IsMissionAcomplished(1);
        }
        if (GameControl._instance.mission2Kind == getMissionNum("getXbonus"))//Obtén x bonus
        {
            GameControl._instance.mission2Progression++;
            IsMissionAcomplished(2);
        }
        if (GameControl._instance.mission3Kind == getMissionNum("getXbonus"))//Obtén x bonus
        {
            GameControl._instance.mission3Progression++;
            IsMissionAcomplished(3);
        }
    }

    public void GroundEnemyDefeated(Notification notification){
        // Each defeated ground enemy adds one to every killXground slot.
        if (GameControl._instance.mission1Kind == getMissionNum("killXground"))//Mata X enemigos en suelo
        {
            GameControl._instance.mission1Progression++;
            IsMissionAcomplished(1);
        }
        if (GameControl._instance.mission2Kind == getMissionNum("killXground"))//Mata X enemigos en suelo
        {
            GameControl._instance.mission2Progression++;
            IsMissionAcomplished(2);
        }
        if (GameControl._instance.mission3Kind == getMissionNum("killXground"))//Mata X enemigos en suelo
        {
            GameControl._instance.mission3Progression++;
            IsMissionAcomplished(3);
        }
    }
    public void AirEnemyDefeated(Notification notification) {
        // Same per-slot counting for flying enemies and killXfliying.
        if (GameControl._instance.mission1Kind == getMissionNum("killXfliying"))//Mata X enemigos voladores
        {
            GameControl._instance.mission1Progression++;
            IsMissionAcomplished(1);
        }
        if (GameControl._instance.mission2Kind == getMissionNum("killXfliying"))//Mata X enemigos voladores
        {
            GameControl._instance.mission2Progression++;
            IsMissionAcomplished(2);
        }
        if (GameControl._instance.mission3Kind == getMissionNum("killXfliying"))//Mata X enemigos voladores
        {
            GameControl._instance.mission3Progression++;
            IsMissionAcomplished(3);
        }
    }


    /// <summary>
    /// Comprueba si la misión se ha cumplido.
    /// </summary>
    /// <param name="numMission">Número de misión a comprobar</param>
    public void IsMissionAcomplished(int numMission){
        // The target comes from Constants for the slot's kind, and progress at or above it counts,
        // so overshoot still completes. Slot numbers other than 1 to 3 do nothing.
        switch(numMission){
            case 1:
            if ((Constants._instance.getMission(GameControl._instance.mission1Kind).getValue() <= GameControl._instance.mission1Progression)&&(!mission1CompleteAnounced))
            {
                // GamePlayUIScript's MissionAcomplished reads this int to pick the slot for its
                // alert text.
                NotificationCenter.DefaultCenter().PostNotification(this, "MissionAcomplished", 1);
                // Set after posting, so later progress on this slot posts nothing more.
                mission1CompleteAnounced = true;
            }

            break;

            case 2:
            if ((Constants._instance.getMission(GameControl._instance.mission2Kind).getValue() <= GameControl._instance.mission2Progression)&& (!mission2CompleteAnounced))
            {
                NotificationCenter.DefaultCenter().PostNotification(this, "MissionAcomplished", 2);
                mission2CompleteAnounced = true;
            }

            break;

            case 3:
            if ((Constants._instance.getMission(GameControl._instance.mission3Kind).getValue() <= GameControl._instance.mission3Progression)&&(!mission3CompleteAnounced))
            {
                NotificationCenter.DefaultCenter().PostNotification(this, "MissionAcomplished", 3);
                mission3CompleteAnounced = true;
            }

            break;
        }
    }

    /// <summary>
    /// Devuelve el número de la misión en string
    /// </summary>
    /// <param name="missionName">Nombre de la misión</param>
    /// <returns>Número de misión en numero</returns>
    public int getMissionNum(string missionName){
        // Maps kind names to the stored kind numbers: runForX 0, killXground 1, killXfliying 2,
        // flyForX 3, distanceX 4, getXbonus 5. An unknown name returns 0, the same as runForX.
        int missionNum = 0;
        switch (missionName) {
            case "runForX":
                missionNum = 0;
                break;
            case "killXground":
                missionNum = 1;
                break;
            case "killXfliying":
                missionNum = 2;
                break;
            case "flyForX":
                missionNum = 3;
                break;
            case "distanceX":
                missionNum = 4;
                break;
            case "getXbonus":
                missionNum = 5;
                break;
            default:
                break;
        }
        return missionNum;
    }

    /// <summary>
    /// Genera una misión nueva en el espacio indicado.
    /// </summary>
    /// <param name="numMission">Número de misión</param>
	public void GenerateMision(int numMission){

        // Random.Range with int bounds excludes the maximum, so kinds run from 0 to
        // getMaxMission() - 1. The loop rerolls until the kind differs from both other slots,
        // which needs at least three kinds to end.
        switch(numMission){
            case 1:
                do
                {
                    GameControl._instance.mission1Kind = UnityEngine.Random.Range(0, Constants._instance.getMaxMission());
                } while ((GameControl._instance.mission1Kind == GameControl._instance.mission2Kind) || (GameControl._instance.mission1Kind == GameControl._instance.mission3Kind));

                // The freshly rolled kind has not been announced yet.
                mission1CompleteAnounced = false;
                break;
            case 2:
                do
                {
                    GameControl._instance.mission2Kind = UnityEngine.Random.Range(0, Constants._instance.getMaxMission());
                } while ((GameControl._instance.mission2Kind == GameControl._instance.mission1Kind) || (GameControl._instance.mission2Kind == GameControl._instance.mission3Kind));

                mission2CompleteAnounced = false;
                break;

            case 3:
                do
                {
                    GameControl._instance.mission3Kind = UnityEngine.Random.Range(0, Constants._instance.getMaxMission());
                } while ((GameControl._instance.mission3Kind == GameControl._instance.mission1Kind) || (GameControl._instance.mission3Kind == GameControl._instance.mission2Kind));

                mission3CompleteAnounced = false;
                break;
        }

        // Saves after every call, including slot numbers outside 1 to 3 that change nothing.
        GameControl._instance.Save();//guardo los datos.
   }

}
