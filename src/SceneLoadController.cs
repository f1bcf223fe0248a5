using UnityEngine;

/// <summary>
/// The loading scene's script: goes on to the scene that GameControl.nextSceneName names.
/// </summary>
public class SceneLoadController : MonoBehaviour {

	void Start () {
		Application.LoadLevel (GameControl._instance.nextSceneName);
	}
}
