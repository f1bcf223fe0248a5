/*
 * Handles animation events by flipping the animator's "LeftFoot" bool: the left-foot event sets it
 * false and the right-foot event sets it true. Grounded does nothing.
 */
using UnityEngine;

public class ZoeAnimationController : MonoBehaviour
{
	Animator animator;

	// Use this for initialization
	void Start ()
	{
		animator = this.gameObject.GetComponent<Animator> ();
	}
	
	public void LeftFoot (AnimationEvent animationEvent)
	{
		animator.SetBool ("LeftFoot", false);
	}
	
	public void RightFoot (AnimationEvent animationEvent)
	{
		animator.SetBool ("LeftFoot", true);
	}
	
	public void Grounded (AnimationEvent animationEvent) {
	}
}
