/*
 * Handles an animation event on a mission panel. Flashed plays the particle system for three
 * seconds and asks MissionsUIScript to spawn coins, passing this object's name. That name must
 * match one of the panel names CoinGeneration switches on, or no coins appear.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class MissionsPanelAnimationController : MonoBehaviour
{
	public ParticleSystem particleSystem;
	public GameObject missionsCanvasEventSystem;

	public void Flashed (AnimationEvent animationEvent)
	{
		StartCoroutine (playCoinAnimation ());
		missionsCanvasEventSystem.GetComponent<MissionsUIScript> ().CoinGeneration (transform.name);
	}

	IEnumerator playCoinAnimation ()
	{
		particleSystem.Play ();
		yield return new WaitForSeconds (3);
		particleSystem.Stop ();
	}
}
