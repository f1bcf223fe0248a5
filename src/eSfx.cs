using UnityEngine;

/// <summary>
/// Each value is the slot AudioManager.Awake fills for that sound.
/// </summary>
public enum eSfx {
	shootSoft,
	shootHard,
	uiClick,
	uiPopUp,
	hitElectric,
	hitGround,
	robotScream,
	robotScreamBig,
	jetPack,
	uiCancel,
	uiMoney,
	uiAlertMission,
	uiAlertSpeed,
	uiCompleted,
	uiNewMission,
	cube,
	uiEquip,
	uiBuy
};
