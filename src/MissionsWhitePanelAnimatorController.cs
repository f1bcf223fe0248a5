/*
 * Handles an animation event on a mission's white overlay panel. Flashed sets the linked mission
 * panel's "Return" trigger and plays the particle system for three seconds.
 */
using UnityEngine;
using System.Collections;

public class MissionsWhitePanelAnimatorController : MonoBehaviour
{
	
	public ParticleSystem particleSystem;
	public GameObject missionsPanel;
	
	public void Flashed (AnimationEvent animationEvent)
	{
		StartCoroutine (playFlashAnimation ());
	}

	IEnumerator playFlashAnimation ()
	{
		particleSystem.Play ();
		missionsPanel.GetComponent<Animator> ().SetTrigger ("Return");
		yield return new WaitForSeconds (3);
		particleSystem.Stop ();
	}
}
