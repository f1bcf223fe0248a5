/*
 * Holds the game's translated strings as one parsed JSON tree and looks them up by dotted keys.
 * Awake keeps the first instance across scenes, picks the language saved under gameLanguage in
 * PlayerPrefs or falls back to en, and loads it.
 */
using UnityEngine;
using System;
using SimpleJSON;


public class MultiLanguage : MonoBehaviour {
    JSONNode N;
    readonly string _PATH = "Json/Languages/";
    private string _SELECTED_LANGUAGE = "en";
    private string _STANDARD_LANGUAGE = "en";
    public static MultiLanguage _instance = null;

    void Awake(){
        string idioma = _STANDARD_LANGUAGE;
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this);
        }
        else if (this != _instance)
        {
            Destroy(this.gameObject);
        }

        if (PlayerPrefs.GetString("gameLanguage") != null && PlayerPrefs.GetString("gameLanguage") != string.Empty)
        {
            idioma = PlayerPrefs.GetString("gameLanguage");
        }else{
            idioma = _STANDARD_LANGUAGE;
        }

        setLanguage(idioma);
    }
    
    public void setLanguage(string newLanguage){
        _SELECTED_LANGUAGE = newLanguage;
        // Loads Resources/Json/Languages/<code> as a text asset and replaces the tree; a code with
        // no such asset leaves asset null, so reading its text throws.
        TextAsset asset = Resources.Load(_PATH + _SELECTED_LANGUAGE) as TextAsset;

        string dataAsJson = asset.text;
        N = JSON.Parse(dataAsJson);
    }

    

    public string getLanguage(){
        return _SELECTED_LANGUAGE;
    }

    public string getLiteral(string key){
        // Each dot-separated part indexes one level deeper: gamePlay.pointsTitle reads
        // N["gamePlay"]["pointsTitle"]. Keys of one to five parts are looked up; more return
        // "error".
        string[] keys = key.Split('.');
        string  translated = string.Empty;
        switch(keys.Length){
            case 1:
                translated = N[keys[0]];
            break;
            case 2:
                translated = N[keys[0]][keys[1]];
            break;
            case 3:
                translated = N[keys[0]][keys[1]][keys[2]];
            break;
            case 4:
                translated = N[keys[0]][keys[1]][keys[2]][keys[3]];
            break;
            case 5:
                translated = N[keys[0]][keys[1]][keys[2]][keys[3]][keys[4]];
            break;
            default:
            translated = "error";
            break;
        }
        return translated;
    }

}
