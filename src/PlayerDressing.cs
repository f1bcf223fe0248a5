/*
 * Dresses the character with models for the equipped head, weapon and back items read from
 * GameControl. Start builds all three slots, and each Change method can be called again to swap
 * one slot. A call destroys the slot's previous model, instantiates the prefab matched to the
 * current string and parents it under the slot's anchor; a string with no match leaves the slot
 * empty.
 */
using UnityEngine;

public class PlayerDressing : MonoBehaviour {
	/// <summary>
	/// Anchors that the equipped models are parented to.
	/// </summary>
	public Transform head;
	public Transform back;
	public Transform weapon;

	public GameObject Inventory_Shop_Head_T1;
	public GameObject Inventory_Shop_Head_T2;
	public GameObject Inventory_Shop_Head_T3;
	public GameObject Inventory_Shop_Head_MDK;
	public GameObject Inventory_Shop_Head_VR;
	public GameObject Inventory_Shop_Head_Cube;

	public GameObject Inventory_Shop_Weapon_PlasmaMK1;
	public GameObject Inventory_Shop_Weapon_PlasmaMK2;
	public GameObject Inventory_Shop_Weapon_PlasmaMK3;
	public GameObject Inventory_Shop_Weapon_PlasmaMK4;
	public GameObject Inventory_Shop_Weapon_PlasmaMK5;
	public GameObject Inventory_Shop_Weapon_PlasmaMK6;
	public GameObject Inventory_Shop_Weapon_PlasmaMK7;

	public GameObject Inventory_Shop_Back_Null;
	public GameObject Inventory_Shop_Back_ShieldGen1;
	public GameObject Inventory_Shop_Back_Drone1;
	public GameObject Inventory_Shop_Back_Nano1;
	public GameObject Inventory_Shop_Back_Tasty1;

	/// <summary>
	/// Current instances, kept so the next Change call can destroy them before replacing them.
	/// </summary>
	private GameObject equippedHead;
	private GameObject equippedWeapon;
	private GameObject equippedBack;

	// Use this for initialization
	void Start () {
		// Order does not matter, because each slot reads its own GameControl string and anchor.
		ChangeHead();
		ChangeWeapon();
		ChangeBack();
	}

	public void ChangeHead(){
		// change turns false when no prefab matches, which skips the parenting step for an unset
		// reference.
		bool change = true;
		if (equippedHead != null) {
			// The old model is removed even if nothing replaces it, so an unknown string leaves
			// the head bare.
			Destroy (equippedHead);
		}
		switch(GameControl._instance.statsEquippedHead){
		// The empty head slot still shows the T1 model.
		case "Inventory_Shop_Head_Null":
			equippedHead = Instantiate(Inventory_Shop_Head_T1, Vector3.zero, Quaternion.identity) as GameObject;
			break;
		case "Inventory_Shop_Head_T1":
			equippedHead = Instantiate(Inventory_Shop_Head_T1, Vector3.zero, Quaternion.identity) as GameObject;
			break;
		case "Inventory_Shop_Head_T2":
			equippedHead = Instantiate(Inventory_Shop_Head_T2, Vector3.zero, Quaternion.identity) as GameObject;
			break;
		case "Inventory_Shop_Head_T3":
			equippedHead = Instantiate(Inventory_Shop_Head_T3, Vector3.zero, Quaternion.identity) as GameObject;
			break;
		case "Inventory_Shop_Head_MDK":
			equippedHead = Instantiate(Inventory_Shop_Head_MDK, Vector3.zero, Quaternion.identity) as GameObject;
			break;
		case "Inventory_Shop_Head_VR":
			equippedHead = Instantiate(Inventory_Shop_Head_VR, Vector3.zero, Quaternion.identity) as GameObject;
			break;
		case "Inventory_Shop_Head_Cube":
			equippedHead = Instantiate(Inventory_Shop_Head_Cube, Vector3.zero, Quaternion.identity) as GameObject;
			break;
		default:
			change = false;
			break;
		}
		if (change)
		{
			// Assigning parent keeps the world rotation, so the model keeps identity rotation
			// rather than the anchor's. Setting localPosition last puts it at the anchor's origin,
			// so the world-position line before it has no lasting effect.
			equippedHead.transform.parent = head;
			equippedHead.transform.position = Vector3.zero;
			equippedHead.transform.localPosition = Vector3.zero;
		}
	}

	public void ChangeWeapon(){
		bool change = true;
		if (equippedWeapon != null) {
			Destroy (equippedWeapon);
		}
		// Each weapon string instantiates the next-numbered prefab: Null shows MK1, MK1 shows MK2,
		// and so on up to MK6 showing MK7.
		switch(GameControl._instance.statsEquippedWeapon){
		case "Inventory_Shop_Weapon_Null":
			equippedWeapon = Instantiate(Inventory_Shop_Weapon_PlasmaMK1, Vector3.zero, Quaternion.identity) as GameObject;
			break;
		case "Inventory_Shop_Weapon_PlasmaMK1":
			equippedWeapon = Instantiate(Inventory_Shop_Weapon_PlasmaMK2, Vector3.zero, Quaternion.identity) as GameObject;
			break;
		case "Inventory_Shop_Weapon_PlasmaMK2":
			equippedWeapon = Instantiate(Inventory_Shop_Weapon_PlasmaMK3, Vector3.zero, Quaternion.identity) as GameObject;
			break;
		case "Inventory_Shop_Weapon_PlasmaMK3":
			equippedWeapon = Instantiate(Inventory_Shop_Weapon_PlasmaMK4, Vector3.zero, Quaternion.identity) as GameObject;
			break;
		case "Inventory_Shop_Weapon_PlasmaMK4":
			equippedWeapon = Instantiate(Inventory_Shop_Weapon_PlasmaMK5, Vector3.zero, Quaternion.identity) as GameObject;
			break;
		case "Inventory_Shop_Weapon_PlasmaMK5":
			equippedWeapon = Instantiate(Inventory_Shop_Weapon_PlasmaMK6, Vector3.zero, Quaternion.identity) as GameObject;
			break;
		case "Inventory_Shop_Weapon_PlasmaMK6":
			equippedWeapon = Instantiate(Inventory_Shop_Weapon_PlasmaMK7, Vector3.zero, Quaternion.identity) as GameObject;
			break;
		default:
			change = false;
			break;
		}
		if (change)
		{
			// Same placement as the head: the model sits at the anchor's origin.
			equippedWeapon.transform.parent = weapon;
			equippedWeapon.transform.position = Vector3.zero;
			equippedWeapon.transform.localPosition = Vector3.zero;
		}
	}
	public void ChangeBack(){
		bool change = true;
		if (equippedBack != null) {
			Destroy (equippedBack);
		}
		// Every listed back string, Null included, has its own prefab, unlike the head and weapon
		// slots.
		switch (GameControl._instance.statsEquippedBack) {		
		case "Inventory_Shop_Back_Null":
			equippedBack = Instantiate (Inventory_Shop_Back_Null, Vector3.zero, Quaternion.identity) as GameObject;
			break;
		case "Inventory_Shop_Back_ShieldGen1":
			equippedBack = Instantiate (Inventory_Shop_Back_ShieldGen1, Vector3.zero, Quaternion.identity) as GameObject;
			break;
		case "Inventory_Shop_Back_Drone1":
			equippedBack = Instantiate (Inventory_Shop_Back_Drone1, Vector3.zero, Quaternion.identity) as GameObject;
			break;
		case "Inventory_Shop_Back_Nano1":
			equippedBack = Instantiate (Inventory_Shop_Back_Nano1, Vector3.zero, Quaternion.identity) as GameObject;
			break;
		case "Inventory_Shop_Back_Tasty1":
			equippedBack = Instantiate (Inventory_Shop_Back_Tasty1, Vector3.zero, Quaternion.identity) as GameObject;
			break;
		default:
			change = false;
			break;
		}
		if (change)
		{
			equippedBack.transform.parent = back;
			equippedBack.transform.position = Vector3.zero;
			equippedBack.transform.localPosition = Vector3.zero;
		}
	}
}
