/*
 * Shows a life total as a row of child Image icons and gets new totals through the "LifeChanged"
 * notification. SetLife tints the icons that changed red for a loss or green for a gain, then
 * stores the total. Update eases each icon every frame toward white if it is still counted or
 * toward transparent if not, so the tint fades away.
 */
using UnityEngine;
using UnityEngine.UI;

public class LifePanelController : MonoBehaviour {

	private Vector4 invisibleColor;
	private Vector4 normalColor;
	private Vector4 redColor;
	private Vector4 greenColor;

	/// <summary>
	/// Filled from this object and its children in hierarchy order. Both loops start at index 1, so
	/// element 0 is never recolored and icon k stands for the k-th life point.
	/// </summary>
	private Image[] lifePoints;
	private int life;

	// Use this for initialization
	void Start () {
		this.invisibleColor = new Vector4 (0f, 0f, 0f, 0f);
		this.normalColor = new Vector4 (1f, 1f, 1f, 1f);
		this.redColor = new Vector4 (1f, .2f, .2f, 1f);
		this.greenColor = new Vector4 (.2f, 1f, .2f, 1f);
		this.lifePoints = this.GetComponentsInChildren<Image> ();
		this.life = 20;
		NotificationCenter.DefaultCenter ().AddObserver (this, "LifeChanged");
	}
	
	// Update is called once per frame
	void Update () {
		// Icon num counts while life > num. With life 3, icons 1 and 2 ease to white and icons 3
		// and up fade out. At zero or below, every icon from 1 up is hidden at once, with no fade.
		for (int num = 1; num < this.lifePoints.Length; num++) {
			if(this.life <= 0){
				this.lifePoints[num].color = this.invisibleColor;
			}else if (this.life > num){
				if(this.lifePoints[num].color.a != this.normalColor.w || this.lifePoints[num].color.r != this.normalColor.x){
					this.lifePoints[num].color = Vector4.Lerp(this.lifePoints[num].color, this.normalColor, Time.deltaTime * 3f);
				}
			}else if(this.lifePoints[num].color.a != this.invisibleColor.w){
				this.lifePoints[num].color = Vector4.Lerp(this.lifePoints[num].color, this.invisibleColor, Time.deltaTime * 3f);
			}
		}
	}

	public void SetLife(int newLife){
		if (this.life > newLife) {
			for (int num = 1; num < this.lifePoints.Length; num++) {
				// The icons lost are those with newLife <= num < old life. Going from 5 to 3 turns
				// icons 3 and 4 red. Update then fades them out.
				if(this.life > num && num >= newLife){
					this.lifePoints[num].color = this.redColor;
				}
			}
		} else if(this.life < newLife){
			for (int num = 1; num < this.lifePoints.Length; num++) {
				// The icons gained are those with old life <= num < newLife. Going from 3 to 5
				// turns icons 3 and 4 green.
				if(newLife > num && num >= this.life){
					this.lifePoints[num].color = this.greenColor;
				}
			}
		}
		this.life = newLife;
	}

	void LifeChanged(Notification notification){
		// The cast only succeeds if the notification carries a boxed int.
		int newLife = (int)notification.data;
		SetLife (newLife);
	}
}
