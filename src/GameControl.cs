/*
 * Holds the player's settings, money, records, three mission slots and shop inventory in one
 * singleton that survives scene loads, and moves them between memory and a binary save file. The
 * first Awake calls Load, which fills every field from playerInfo.dat or from a fresh profile,
 * then copies the values into PlayerPrefs. Save later flattens the same fields, including the
 * statsItems dictionary, into a PlayerData record and writes it with BinaryFormatter.
 * PlayerDataBinder limits what Load will read back to the PlayerData type. Save indexes statsItems
 * by 26 fixed shop keys, so Load must run first, and the key lists in Save, Load and
 * InitializeStatsItems must stay in step.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

/// <summary>
/// Flat snapshot of GameControl's saved state, with the dictionary spread into one int field per
/// shop key. The formatter stores these fields by name, so renaming, adding or removing one changes
/// what older files contain.
/// </summary>
[System.Serializable]
class PlayerData
{
    public int gameMusicMute;
    public int gameFxMute;
    public string gameLanguage;
    public int gameControls;
    public int statsMoney;
    public int bestDistanceAchieved;
    public int bestPuntuationAchieved;
    /// <summary>
    /// Each mission slot is saved as a kind plus a progression value.
    /// </summary>
    public int mission1Kind;
    public int mission1Progression;
    public int mission2Kind;
    public int mission2Progression;
    public int mission3Kind;
    public int mission3Progression;
    public string statsEquippedHead;
    public string statsEquippedBack;
    public string statsEquippedWeapon;
    public string statsEquippedFeet;

    /// <summary>
    /// Field names do not always follow the shop keys: itemBackEPM holds Back_ShieldGen1,
    /// itemWeaponStandard holds Weapon_PlasmaMK1 and itemFeetFast holds Feet_Speedy.
    /// </summary>
    public int itemHeadNull;
    public int itemHeadT1;
    public int itemHeadT2;
    public int itemHeadT3;
    public int itemHeadMDK;
    public int itemHeadVR;
    public int itemHeadCube;

    public int itemBackNull;
    public int itemBackEPM;
    public int itemBackDrone;
    public int itemBackNano;
    public int itemBackTasty;

    public int itemWeaponNull;
    public int itemWeaponStandard;
    public int itemWeaponMedium;
    public int itemWeaponAdvanced;
    public int itemWeaponDoubleTap;
    public int itemWeaponTriplethread;
    public int itemWeaponLastShoot;

    public int itemFeetNull;
    public int itemFeetStandard;
    public int itemFeetSlow;
    public int itemFeetFast;
    public int itemFeetHermes;
    public int itemFeetIronman;
    public int itemFeetWhat;

}

/// <summary>
/// BinaryFormatter asks BindToType for the types named in the stream. Any name other than
/// PlayerData's full name throws SerializationException, which Load catches and treats as having no
/// save.
/// </summary>
sealed class PlayerDataBinder : SerializationBinder
{
    public override Type BindToType(string assemblyName, string typeName)
    {
        // The assembly name is not compared, so only the type's full name decides the match.
        if (typeName == typeof(PlayerData).FullName)
            return typeof(PlayerData);
        throw new SerializationException("Unexpected type in save file: " + typeName);
    }
}

public class GameControl : MonoBehaviour
{
    /// <summary>
    /// Assigned in the first Awake and read by other code such as AudioManager. It is null before
    /// any GameControl has woken.
    /// </summary>
    public static GameControl _instance = null;

    /// <summary>
    /// AudioManager assigns this int straight to the music AudioSource.volume, so 1 plays at full
    /// volume and 0 is silent.
    /// </summary>
    [UnityEngine.HideInInspector]
    public int gameMusicMute;
    /// <summary>
    /// Used the same way as the volume for sound effects in PlaySfx and PlayOnlyOneSfx.
    /// </summary>
    [UnityEngine.HideInInspector]
    public int gameFxMute;
    [UnityEngine.HideInInspector]
    public string gameLanguage;
    [UnityEngine.HideInInspector]
    public int gameControls;
    /// <summary>
    /// Not copied to PlayerData, so it is neither saved nor loaded.
    /// </summary>
    [UnityEngine.HideInInspector]
    public string nextSceneName;

    [UnityEngine.HideInInspector]
    public int statsMoney;
    [UnityEngine.HideInInspector]
    public int bestDistanceAchieved;
    [UnityEngine.HideInInspector]
    public int bestPuntuationAchieved;
    /// <summary>
    /// Mission kinds are plain ints. A fresh profile sets 0, 1 and 5, which lie inside the 0..5
    /// range that Constants.getMission accepts.
    /// </summary>
    [UnityEngine.HideInInspector]
    public int mission1Kind;
    [UnityEngine.HideInInspector]
    public int mission1Progression;
    [UnityEngine.HideInInspector]
    public int mission2Kind;
    [UnityEngine.HideInInspector]
    public int mission2Progression;
    [UnityEngine.HideInInspector]
    public int mission3Kind;
    [UnityEngine.HideInInspector]
    public int mission3Progression;
    /// <summary>
    /// Maps each of the 26 shop keys to an int. It stays null until Load fills it.
    /// </summary>
    [UnityEngine.HideInInspector]
    public Dictionary<string, int> statsItems;
    [UnityEngine.HideInInspector]
    public string statsEquippedHead;
    [UnityEngine.HideInInspector]
    public string statsEquippedBack;
    [UnityEngine.HideInInspector]
    public string statsEquippedWeapon;
    [UnityEngine.HideInInspector]
    public string statsEquippedFeet;

    /// <summary>
    /// Per-run counters: none of these five fields is copied to PlayerData, so they live only in
    /// memory and never reach the save file.
    /// </summary>
    [UnityEngine.HideInInspector]
    public int gameplayGroundEnemiesKilled;
    [UnityEngine.HideInInspector]
    public int gameplayFliyingEnemiesKilled;
    [UnityEngine.HideInInspector]
    public float gameplayRunningDistanceTraveled;
    [UnityEngine.HideInInspector]
    public float gameplayFlyingDistanceTraveled;
    /// <summary>
    /// Starts at 1 rather than 0, and nothing in this class changes it.
    /// </summary>
    [UnityEngine.HideInInspector]
    public int gameplayBonusEarned = 1;

    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            // Load runs here only on the surviving instance, so later scenes see the values read
            // at startup until Save or Load is called again.
            DontDestroyOnLoad(this);
            Load();
        }
        else if (this != _instance)
        {
            // A later copy is destroyed without calling Load, so entering a scene never resets the
            // loaded state.
            Destroy(gameObject);
        }
    }

    public void Save()
    {
        // Writes to the same persistentDataPath file that Load reads.
        BinaryFormatter bf = new BinaryFormatter();
        using FileStream file = File.Open(Application.persistentDataPath + "/playerInfo.dat", FileMode.OpenOrCreate); // Application.persistentDataPath is a string, so if you wanted you can put that into debug.log if you want to know where save games are located

        // A new record on each call; every field is copied, so the file holds a full snapshot
        // rather than changes.
        PlayerData player = new PlayerData();

        player.gameMusicMute = gameMusicMute;
        player.gameFxMute = gameFxMute;
        player.gameLanguage = gameLanguage;
        player.gameControls = gameControls;

        player.statsMoney = statsMoney;
        player.bestDistanceAchieved = bestDistanceAchieved;
        player.bestPuntuationAchieved = bestPuntuationAchieved;
        player.mission1Kind = mission1Kind;
        player.mission1Progression = mission1Progression;
        player.mission2Kind = mission2Kind;
        player.mission2Progression = mission2Progression;
        player.mission3Kind = mission3Kind;
        player.mission3Progression = mission3Progression;

        // Equipped items are stored as shop key strings. Load copies them back unchanged and does
        // not check them against statsItems.
        player.statsEquippedHead = statsEquippedHead;
        player.statsEquippedBack = statsEquippedBack;
        player.statsEquippedWeapon = statsEquippedWeapon;
        player.statsEquippedFeet = statsEquippedFeet;

        // Each indexer lookup throws if statsItems is null or lacks the key, so Save needs an
        // earlier Load and all 26 keys present.
        player.itemHeadNull = statsItems["Inventory_Shop_Head_Null"];
        player.itemHeadT1 = statsItems["Inventory_Shop_Head_T1"];
        player.itemHeadT2 = statsItems["Inventory_Shop_Head_T2"];
        player.itemHeadT3 = statsItems["Inventory_Shop_Head_T3"];
        player.itemHeadMDK = statsItems["Inventory_Shop_Head_MDK"];
        player.itemHeadVR = statsItems["Inventory_Shop_Head_VR"];
        player.itemHeadCube = statsItems["Inventory_Shop_Head_Cube"];
        player.itemBackNull = statsItems["Inventory_Shop_Back_Null"];
        player.itemBackEPM = statsItems["Inventory_Shop_Back_ShieldGen1"];
        player.itemBackDrone = statsItems["Inventory_Shop_Back_Drone1"];
        player.itemBackNano = statsItems["Inventory_Shop_Back_Nano1"];
        player.itemBackTasty = statsItems["Inventory_Shop_Back_Tasty1"];
        player.itemWeaponNull = statsItems["Inventory_Shop_Weapon_Null"];
        player.itemWeaponStandard = statsItems["Inventory_Shop_Weapon_PlasmaMK1"];
        player.itemWeaponMedium = statsItems["Inventory_Shop_Weapon_PlasmaMK2"];
        player.itemWeaponAdvanced = statsItems["Inventory_Shop_Weapon_PlasmaMK3"];
        player.itemWeaponDoubleTap = statsItems["Inventory_Shop_Weapon_PlasmaMK4"];
        player.itemWeaponTriplethread = statsItems["Inventory_Shop_Weapon_PlasmaMK5"];
        player.itemWeaponLastShoot = statsItems["Inventory_Shop_Weapon_PlasmaMK6"];
        player.itemFeetNull = statsItems["Inventory_Shop_Feet_Null"];
        player.itemFeetStandard = statsItems["Inventory_Shop_Feet_Standard"];
        player.itemFeetSlow = statsItems["Inventory_Shop_Feet_Slowly"];
        player.itemFeetFast = statsItems["Inventory_Shop_Feet_Speedy"];
        player.itemFeetHermes = statsItems["Inventory_Shop_Feet_Hermes"];
        player.itemFeetIronman = statsItems["Inventory_Shop_Feet_IronMan"];
        player.itemFeetWhat = statsItems["Inventory_Shop_Feet_What"];


        // Only a PlayerData goes into the stream, which is the one type PlayerDataBinder lets Load
        // read back.
        bf.Serialize(file, player);
        file.Close();
    }

    /// <summary>
    /// Settings get defaults first. A save file then overwrites everything; without a readable
    /// one, a fresh profile is built. Either way, statsItems ends with exactly the 26 shop keys.
    /// </summary>
    public void Load()
    {

        // Settings get values before any file access, so they keep these defaults if reading the
        // file throws something Load does not catch.
        gameMusicMute = 1;
        gameFxMute = 1;
        gameLanguage = "en";
        gameControls = 0;

        // Same path as Save. With no file, player stays null and the fresh-profile branch runs.
        FileInfo playerFile = new FileInfo(Application.persistentDataPath + "/playerInfo.dat");
        PlayerData player = null;
        if (playerFile.Exists)
        {
            BinaryFormatter bf = new BinaryFormatter();
            // The binder must be set before Deserialize, because it is what limits the stream to
            // PlayerData.
            bf.Binder = new PlayerDataBinder();
            using FileStream file = File.Open(Application.persistentDataPath + "/playerInfo.dat", FileMode.OpenOrCreate);
            // Deserialize throws here on a damaged file, one with a different PlayerData layout
            // or one not written by Save. That file is then read as no save: a fresh profile is
            // built and the next Save writes over it.
            try
            {
                player = (PlayerData)bf.Deserialize(file);
            }
            catch (SerializationException e)
            {
                // Only SerializationException is caught: its message is logged and player stays
                // null. Other exception types propagate out of Load.
                Debug.Log(e.Message);
            }
            file.Close();
        }
        // player is non-null only after a successful Deserialize; otherwise the fresh profile
        // below is built.
        if (player != null)
        {
            // Loaded values replace the defaults set above, including gameLanguage, which becomes
            // whatever string the file holds.
            gameMusicMute = player.gameMusicMute;
            gameFxMute = player.gameFxMute;
            gameLanguage = player.gameLanguage;
            gameControls = player.gameControls;

            statsMoney = player.statsMoney;
            bestDistanceAchieved = player.bestDistanceAchieved;
            bestPuntuationAchieved = player.bestPuntuationAchieved;
            mission1Kind = player.mission1Kind;
            mission1Progression = player.mission1Progression;
            mission2Kind = player.mission2Kind;
            mission2Progression = player.mission2Progression;
            mission3Kind = player.mission3Kind;
            mission3Progression = player.mission3Progression;
            // Load is public and may run again, so an existing dictionary is emptied; otherwise
            // Add would throw ArgumentException on keys left from an earlier call.
            if (statsItems != null)
                statsItems.Clear();
            else
                statsItems = new Dictionary<string, int>();
            statsEquippedHead = player.statsEquippedHead;
            statsEquippedBack = player.statsEquippedBack;
            statsEquippedWeapon = player.statsEquippedWeapon;
            statsEquippedFeet = player.statsEquippedFeet;
            // Rebuilds all 26 keys from their PlayerData fields, using the same key-to-field pairs
            // as Save.
            statsItems.Add("Inventory_Shop_Head_Null", player.itemHeadNull);
            statsItems.Add("Inventory_Shop_Head_T1", player.itemHeadT1);
            statsItems.Add("Inventory_Shop_Head_T2", player.itemHeadT2);
            statsItems.Add("Inventory_Shop_Head_T3", player.itemHeadT3);
            statsItems.Add("Inventory_Shop_Head_MDK", player.itemHeadMDK);
            statsItems.Add("Inventory_Shop_Head_VR", player.itemHeadVR);
            statsItems.Add("Inventory_Shop_Head_Cube", player.itemHeadCube);
            statsItems.Add("Inventory_Shop_Back_Null", player.itemBackNull);
            statsItems.Add("Inventory_Shop_Back_ShieldGen1", player.itemBackEPM);
            statsItems.Add("Inventory_Shop_Back_Drone1", player.itemBackDrone);
            statsItems.Add("Inventory_Shop_Back_Nano1", player.itemBackNano);
            statsItems.Add("Inventory_Shop_Back_Tasty1", player.itemBackTasty);
            statsItems.Add("Inventory_Shop_Weapon_Null", player.itemWeaponNull);
            statsItems.Add("Inventory_Shop_Weapon_PlasmaMK1", player.itemWeaponStandard);
            statsItems.Add("Inventory_Shop_Weapon_PlasmaMK2", player.itemWeaponMedium);
            statsItems.Add("Inventory_Shop_Weapon_PlasmaMK3", player.itemWeaponAdvanced);
            statsItems.Add("Inventory_Shop_Weapon_PlasmaMK4", player.itemWeaponDoubleTap);
            statsItems.Add("Inventory_Shop_Weapon_PlasmaMK5", player.itemWeaponTriplethread);
            statsItems.Add("Inventory_Shop_Weapon_PlasmaMK6", player.itemWeaponLastShoot);
            statsItems.Add("Inventory_Shop_Feet_Null", player.itemFeetNull);
            statsItems.Add("Inventory_Shop_Feet_Standard", player.itemFeetStandard);
            statsItems.Add("Inventory_Shop_Feet_Slowly", player.itemFeetSlow);
            statsItems.Add("Inventory_Shop_Feet_Speedy", player.itemFeetFast);
            statsItems.Add("Inventory_Shop_Feet_Hermes", player.itemFeetHermes);
            statsItems.Add("Inventory_Shop_Feet_IronMan", player.itemFeetIronman);
            statsItems.Add("Inventory_Shop_Feet_What", player.itemFeetWhat);

        }
        else
        {
            // Fresh profile: zero money, records and mission progress, and each slot equipped with
            // its Null item.
            gameMusicMute = 1;
            gameFxMute = 1;
            gameLanguage = "en";
            gameControls = 0;

            statsMoney = 0;
            bestDistanceAchieved = 0;
            bestPuntuationAchieved = 0;
            mission1Kind = 0;
            mission1Progression = 0;
            mission2Kind = 1;
            mission2Progression = 0;
            mission3Kind = 5;
            mission3Progression = 0;
            // These equipped names are the four Null keys that InitializeStatsItems sets to 1.
            statsEquippedHead = "Inventory_Shop_Head_Null";
            statsEquippedBack = "Inventory_Shop_Back_Null";
            statsEquippedWeapon = "Inventory_Shop_Weapon_Null";
            statsEquippedFeet = "Inventory_Shop_Feet_Null";
            if (statsItems != null)
                statsItems.Clear();
            else
                statsItems = new Dictionary<string, int>();
            // Runs only on an empty dictionary, because its Add calls throw on existing keys.
            InitializeStatsItems();

        }

        // Both branches end here, so every Load copies the loaded or fresh values into
        // PlayerPrefs. Save reads only the fields, never PlayerPrefs.
        PlayerPrefs.SetInt("gameMusicMute", gameMusicMute);
        PlayerPrefs.SetInt("gameFxMute", gameFxMute);
        PlayerPrefs.SetString("gameLanguage", gameLanguage);
        PlayerPrefs.SetInt("gameControls", gameControls);

        PlayerPrefs.SetInt("statsMoney", statsMoney);
        PlayerPrefs.SetInt("bestDistanceAchieved", bestDistanceAchieved);
        PlayerPrefs.SetInt("bestPuntuationAchieved", bestPuntuationAchieved);
        PlayerPrefs.SetInt("mission1Kind", mission1Kind);
        PlayerPrefs.SetInt("mission1Progression", mission1Progression);
        PlayerPrefs.SetInt("mission2Kind", mission2Kind);
        PlayerPrefs.SetInt("mission2Progression", mission2Progression);
        PlayerPrefs.SetInt("mission3Kind", mission3Kind);
        PlayerPrefs.SetInt("mission3Progression", mission3Progression);
        // PlayerPrefs keys use the PlayerData field names, so Back_ShieldGen1 is stored under
        // itemBackEPM and Weapon_PlasmaMK1 under itemWeaponStandard.
        PlayerPrefs.SetInt("itemHeadNull", statsItems["Inventory_Shop_Head_Null"]);
        PlayerPrefs.SetInt("itemHeadT1", statsItems["Inventory_Shop_Head_T1"]);
        PlayerPrefs.SetInt("itemHeadT2", statsItems["Inventory_Shop_Head_T2"]);
        PlayerPrefs.SetInt("itemHeadT3", statsItems["Inventory_Shop_Head_T3"]);
        PlayerPrefs.SetInt("itemHeadMDK", statsItems["Inventory_Shop_Head_MDK"]);
        PlayerPrefs.SetInt("itemHeadVR", statsItems["Inventory_Shop_Head_VR"]);
        PlayerPrefs.SetInt("itemHeadCube", statsItems["Inventory_Shop_Head_Cube"]);
        PlayerPrefs.SetInt("itemBackNull", statsItems["Inventory_Shop_Back_Null"]);
        PlayerPrefs.SetInt("itemBackEPM", statsItems["Inventory_Shop_Back_ShieldGen1"]);
        PlayerPrefs.SetInt("itemBackDrone", statsItems["Inventory_Shop_Back_Drone1"]);
        PlayerPrefs.SetInt("itemBackNano", statsItems["Inventory_Shop_Back_Nano1"]);
        PlayerPrefs.SetInt("itemBackTasty", statsItems["Inventory_Shop_Back_Tasty1"]);
        PlayerPrefs.SetInt("itemWeaponNull", statsItems["Inventory_Shop_Weapon_Null"]);
        PlayerPrefs.SetInt("itemWeaponStandard", statsItems["Inventory_Shop_Weapon_PlasmaMK1"]);
        PlayerPrefs.SetInt("itemWeaponMedium", statsItems["Inventory_Shop_Weapon_PlasmaMK2"]);
        PlayerPrefs.SetInt("itemWeaponAdvanced", statsItems["Inventory_Shop_Weapon_PlasmaMK3"]);
        PlayerPrefs.SetInt("itemWeaponDoubleTap", statsItems["Inventory_Shop_Weapon_PlasmaMK4"]);
        PlayerPrefs.SetInt("itemWeaponTriplethread", statsItems["Inventory_Shop_Weapon_PlasmaMK5"]);
        PlayerPrefs.SetInt("itemWeaponLastShoot", statsItems["Inventory_Shop_Weapon_PlasmaMK6"]);
        PlayerPrefs.SetInt("itemFeetNull", statsItems["Inventory_Shop_Feet_Null"]);
        PlayerPrefs.SetInt("itemFeetStandard", statsItems["Inventory_Shop_Feet_Standard"]);
        PlayerPrefs.SetInt("itemFeetSlow", statsItems["Inventory_Shop_Feet_Slowly"]);
        PlayerPrefs.SetInt("itemFeetFast", statsItems["Inventory_Shop_Feet_Speedy"]);
        PlayerPrefs.SetInt("itemFeetHermes", statsItems["Inventory_Shop_Feet_Hermes"]);
        PlayerPrefs.SetInt("itemFeetIronman", statsItems["Inventory_Shop_Feet_IronMan"]);
        PlayerPrefs.SetInt("itemFeetWhat", statsItems["Inventory_Shop_Feet_What"]);
    }

    /// <summary>
    /// Precondition: statsItems is non-null and holds none of the 26 keys, or Add throws
    /// ArgumentException. The four Null entries start at 1 and the rest at 0.
    /// </summary>
    public void InitializeStatsItems()
    {
        statsItems.Add("Inventory_Shop_Head_Null", 1);
        statsItems.Add("Inventory_Shop_Head_T1", 0);
        statsItems.Add("Inventory_Shop_Head_T2", 0);
        statsItems.Add("Inventory_Shop_Head_T3", 0);
        statsItems.Add("Inventory_Shop_Head_MDK", 0);
        statsItems.Add("Inventory_Shop_Head_VR", 0);
        statsItems.Add("Inventory_Shop_Head_Cube", 0);
        statsItems.Add("Inventory_Shop_Back_Null", 1);
        statsItems.Add("Inventory_Shop_Back_ShieldGen1", 0);
        statsItems.Add("Inventory_Shop_Back_Drone1", 0);
        statsItems.Add("Inventory_Shop_Back_Nano1", 0);
        statsItems.Add("Inventory_Shop_Back_Tasty1", 0);
        statsItems.Add("Inventory_Shop_Weapon_Null", 1);
        statsItems.Add("Inventory_Shop_Weapon_PlasmaMK1", 0);
        statsItems.Add("Inventory_Shop_Weapon_PlasmaMK2", 0);
        statsItems.Add("Inventory_Shop_Weapon_PlasmaMK3", 0);
        statsItems.Add("Inventory_Shop_Weapon_PlasmaMK4", 0);
        statsItems.Add("Inventory_Shop_Weapon_PlasmaMK5", 0);
        statsItems.Add("Inventory_Shop_Weapon_PlasmaMK6", 0);
        statsItems.Add("Inventory_Shop_Feet_Null", 1);
        statsItems.Add("Inventory_Shop_Feet_Standard", 0);
        statsItems.Add("Inventory_Shop_Feet_Slowly", 0);
        statsItems.Add("Inventory_Shop_Feet_Speedy", 0);
        statsItems.Add("Inventory_Shop_Feet_Hermes", 0);
        statsItems.Add("Inventory_Shop_Feet_IronMan", 0);
        statsItems.Add("Inventory_Shop_Feet_What", 0);
    }
}
