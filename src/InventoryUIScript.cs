/*
 * Runs the inventory shop screen. Start fills every localized label and price, unlocks the buttons
 * of owned items, lights the equipped item of each slot, then hides the four slot panels and
 * subscribes to "MoneySpent". A buy click opens a modal confirmation; accepting calls BuyFunction,
 * which charges GameControl, posts "MoneySpent" so MoneySpent refreshes the money label, saves,
 * and unlocks the item. An equip click stores the item in its GameControl slot, saves and reloads
 * the Inventory scene, so Start rebuilds the view. Every lookup relies on item keys such as
 * "Inventory_Shop_Head_T2" plus the suffixes "_Button", "_Button_Buy" and "_Equiped_Panel".
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;


/// <summary>
/// Reads and writes shop state only through GameControl._instance, and finds all UI objects by name
/// in the loaded scene.
/// </summary>
public class InventoryUIScript : MonoBehaviour 
{
	/*
	 * Private variables
	 */
	private GameObject headShopPanel;
	/// <summary>
	/// The slot panels are cached once, because Start deactivates them and GameObject.Find cannot
	/// return an inactive object afterwards.
	/// </summary>
	private GameObject backShopPanel;
	private GameObject weaponShopPanel;
	private GameObject feetShopPanel;
	/// <summary>
	/// Singleton dialog that ShopBuyButton fills with a question and one or two buttons.
	/// </summary>
	private ModalPanel modalPanel;
	/// <summary>
	/// Overlay that Start hides and ShopEquipButton shows again, so input is covered while the
	/// scene reloads after an equip.
	/// </summary>
	private GameObject blockInput;

	/*
	* Public variables
	*/
	public Material defaultMaterial;
	public Material greyScaleMaterial;

	/*
	 * Awake
	 * Initalize
	 */
	void Awake()
	{
		// These lookups sit in Awake, which runs before Start, so the panels and the overlay are
		// still active and can be found by name before Start hides them.
		headShopPanel   = GameObject.Find("Inventory_Head_Shop_Panel");
		backShopPanel   = GameObject.Find("Inventory_Back_Shop_Panel");
		weaponShopPanel = GameObject.Find("Inventory_Weapon_Shop_Panel");
		feetShopPanel   = GameObject.Find("Inventory_Feet_Shop_Panel");
		blockInput      = GameObject.Find("blockInput");
		// Cached so ShopBuyButton can open the dialog without looking it up on every click.
		modalPanel      = ModalPanel.Instance();
	}

	/*
	 * Start
	 * Set up music, texts, owned and equipped items
	 */
	void Start ()
	{
		// If gameplay music is still playing, every sound is stopped first, and then the menu
		// music starts.
		if(AudioManager.instance.isPlayingMusic(eMusic.gamePlay))
			AudioManager.instance.StopAll();

		AudioManager.instance.PlayMusic(eMusic.mainMenu);
		// Hidden here because it was found while active in Awake; the shop must accept clicks
		// until an equip shows it again.
		blockInput.SetActive(false);

		// Displaying texts
		GameObject.Find("Inventory_Money_Panel").GetComponentInChildren<Text>().text = GameControl._instance.statsMoney.ToString() + MultiLanguage._instance.getLiteral("inventory.currency");
		// Two children of the same panel are set: "Text" gets the best distance number and
		// "TextDistance" gets its localized caption.
		GameObject.Find("Inventory_BestDistance_Panel").transform.Find("Text").GetComponent<Text>().text = GameControl._instance.bestDistanceAchieved.ToString();
		GameObject.Find("Inventory_BestDistance_Panel").transform.Find("TextDistance").GetComponent<Text>().text = MultiLanguage._instance.getLiteral("inventory.puntuation");
		
		// Texts
		GameObject.Find("Inventory_GO_Button").GetComponentInChildren<Text>().text                  = MultiLanguage._instance.getLiteral("inventory.go");
		GameObject.Find("Inventory_Mission_Button").GetComponentInChildren<Text>().text             = MultiLanguage._instance.getLiteral("inventory.mission");
		GameObject.Find("Inventory_Exit_Button").GetComponentInChildren<Text>().text                = MultiLanguage._instance.getLiteral("common.back");
		GameObject.Find("Inventory_Head_Button").GetComponentInChildren<Text>().text                = MultiLanguage._instance.getLiteral("inventory.head");
		GameObject.Find("Inventory_Back_Button").GetComponentInChildren<Text>().text                = MultiLanguage._instance.getLiteral("inventory.back");
		GameObject.Find("Inventory_Weapon_Button").GetComponentInChildren<Text>().text              = MultiLanguage._instance.getLiteral("inventory.weapon");
		GameObject.Find("Inventory_Feet_Button").GetComponentInChildren<Text>().text                = MultiLanguage._instance.getLiteral("inventory.feet");
		
		// Each item below follows one pattern. For the key "Inventory_Shop_Head_T2", the literals
		// "inventory.Inventory_Shop_Head_T2" and its description go on
		// "Inventory_Shop_Head_T2_Button", and "buy", a newline, the price from Constants and the
		// currency go on "Inventory_Shop_Head_T2_Button_Buy".
		GameObject.Find("Inventory_Shop_Head_Title_Panel").GetComponentInChildren<Text>().text                            = MultiLanguage._instance.getLiteral("inventory.head");
		GameObject.Find("Inventory_Shop_Head_Null_Button").GetComponentInChildren<Text>().text                            = MultiLanguage._instance.getLiteral("inventory.Inventory_Shop_Head_Null") + "\n" + MultiLanguage._instance.getLiteral("inventory.itemHeadNulldescription");
		GameObject.Find("Inventory_Shop_Head_Null_Button_Buy").GetComponentInChildren<Text>().text                        = MultiLanguage._instance.getLiteral("inventory.buy") + "\n" + Constants._instance.GetPrice("Inventory_Shop_Head_Null") + MultiLanguage._instance.getLiteral("inventory.currency");
		// A statsItems value of 1 means owned: SetItemActive makes the button clickable, swaps its
		// images to defaultMaterial and destroys the buy button. Any other value leaves the item
		// as shown in the scene.
		if (GameControl._instance.statsItems["Inventory_Shop_Head_Null"] == 1) {
			SetItemActive("Inventory_Shop_Head_Null");
		}
		GameObject.Find("Inventory_Shop_Head_T2_Button").GetComponentInChildren<Text>().text                              = MultiLanguage._instance.getLiteral("inventory.Inventory_Shop_Head_T2") + "\n" + MultiLanguage._instance.getLiteral("inventory.itemHeadT2description");
		GameObject.Find("Inventory_Shop_Head_T2_Button_Buy").GetComponentInChildren<Text>().text                          = MultiLanguage._instance.getLiteral("inventory.buy") + "\n" + Constants._instance.GetPrice("Inventory_Shop_Head_T2") + MultiLanguage._instance.getLiteral("inventory.currency");
		if (GameControl._instance.statsItems["Inventory_Shop_Head_T2"] == 1) {
			SetItemActive("Inventory_Shop_Head_T2");
		}
		GameObject.Find("Inventory_Shop_Head_T3_Button").GetComponentInChildren<Text>().text                              = MultiLanguage._instance.getLiteral("inventory.Inventory_Shop_Head_T3") + "\n" +MultiLanguage._instance.getLiteral("inventory.itemHeadT3description");
		GameObject.Find("Inventory_Shop_Head_T3_Button_Buy").GetComponentInChildren<Text>().text                          = MultiLanguage._instance.getLiteral("inventory.buy") + "\n" + Constants._instance.GetPrice("Inventory_Shop_Head_T3") + MultiLanguage._instance.getLiteral("inventory.currency");
		if (GameControl._instance.statsItems["Inventory_Shop_Head_T3"] == 1) {
			SetItemActive("Inventory_Shop_Head_T3");
		}
		GameObject.Find("Inventory_Shop_Head_MDK_Button").GetComponentInChildren<Text>().text                             = MultiLanguage._instance.getLiteral("inventory.Inventory_Shop_Head_MDK") + "\n" + MultiLanguage._instance.getLiteral("inventory.itemHeadMDKdescription");
		GameObject.Find("Inventory_Shop_Head_MDK_Button_Buy").GetComponentInChildren<Text>().text                         = MultiLanguage._instance.getLiteral("inventory.buy") + "\n" + Constants._instance.GetPrice("Inventory_Shop_Head_MDK") + MultiLanguage._instance.getLiteral("inventory.currency");
		if (GameControl._instance.statsItems["Inventory_Shop_Head_MDK"] == 1) {
			SetItemActive("Inventory_Shop_Head_MDK");
		}
		GameObject.Find("Inventory_Shop_Head_VR_Button").GetComponentInChildren<Text>().text                              = MultiLanguage._instance.getLiteral("inventory.Inventory_Shop_Head_VR") + "\n" + MultiLanguage._instance.getLiteral("inventory.itemHeadVRdescription");
		GameObject.Find("Inventory_Shop_Head_VR_Button_Buy").GetComponentInChildren<Text>().text                          = MultiLanguage._instance.getLiteral("inventory.buy") + "\n" + Constants._instance.GetPrice("Inventory_Shop_Head_VR") + MultiLanguage._instance.getLiteral("inventory.currency");
		if (GameControl._instance.statsItems["Inventory_Shop_Head_VR"] == 1) {
			SetItemActive("Inventory_Shop_Head_VR");
		}
		GameObject.Find("Inventory_Shop_Head_Cube_Button").GetComponentInChildren<Text>().text                            = MultiLanguage._instance.getLiteral("inventory.Inventory_Shop_Head_Cube") + "\n" + MultiLanguage._instance.getLiteral("inventory.itemHeadCubedescription");
		GameObject.Find("Inventory_Shop_Head_Cube_Button_Buy").GetComponentInChildren<Text>().text                        = MultiLanguage._instance.getLiteral("inventory.buy") + "\n" + Constants._instance.GetPrice("Inventory_Shop_Head_Cube") + MultiLanguage._instance.getLiteral("inventory.currency");
		if (GameControl._instance.statsItems["Inventory_Shop_Head_Cube"] == 1) {
			SetItemActive("Inventory_Shop_Head_Cube");
		}
		// The equipped head item's "_Equiped_Panel" image is made opaque. Unlike the other three
		// slots, an empty head slot falls back to lighting the Null head item.
		if (GameControl._instance.statsEquippedHead != null && GameControl._instance.statsEquippedHead != string.Empty)
		{
			// Vector4(1,1,1,1) converts to opaque white. ShopEquipButton hides a highlight by
			// setting alpha 0, so alpha alone marks which item is equipped.
			GameObject.Find(GameControl._instance.statsEquippedHead + "_Equiped_Panel").GetComponent<Image>().color = new Vector4(1,1,1,1);
		}
		else
		{
			GameObject.Find("Inventory_Shop_Head_Null_Equiped_Panel").GetComponent<Image>().color = new Vector4(1,1,1,1);
		}


		// Back slot, built with the same text, price and ownership pattern as the head slot.
		GameObject.Find("Inventory_Shop_Back_Title_Panel").GetComponentInChildren<Text>().text                             = MultiLanguage._instance.getLiteral("inventory.back");
		GameObject.Find("Inventory_Shop_Back_Null_Button").GetComponentInChildren<Text>().text                            = MultiLanguage._instance.getLiteral("inventory.Inventory_Shop_Back_Null") + "\n" + MultiLanguage._instance.getLiteral("inventory.itemBackNulldescription");
		GameObject.Find("Inventory_Shop_Back_Null_Button_Buy").GetComponentInChildren<Text>().text                        = MultiLanguage._instance.getLiteral("inventory.buy") + "\n" + Constants._instance.GetPrice("Inventory_Shop_Back_Null") + MultiLanguage._instance.getLiteral("inventory.currency");
		if (GameControl._instance.statsItems["Inventory_Shop_Back_Null"] == 1) {
			SetItemActive("Inventory_Shop_Back_Null");
		}
		GameObject.Find("Inventory_Shop_Back_ShieldGen1_Button").GetComponentInChildren<Text>().text                      = MultiLanguage._instance.getLiteral("inventory.Inventory_Shop_Back_ShieldGen1") + "\n" + MultiLanguage._instance.getLiteral("inventory.itemBackShielddescription");
		GameObject.Find("Inventory_Shop_Back_ShieldGen1_Button_Buy").GetComponentInChildren<Text>().text                  = MultiLanguage._instance.getLiteral("inventory.buy") + "\n" + Constants._instance.GetPrice("Inventory_Shop_Back_ShieldGen1") + MultiLanguage._instance.getLiteral("inventory.currency");
		if (GameControl._instance.statsItems["Inventory_Shop_Back_ShieldGen1"] == 1) {
			SetItemActive("Inventory_Shop_Back_ShieldGen1");
		}
		GameObject.Find("Inventory_Shop_Back_Drone1_Button").GetComponentInChildren<Text>().text                          = MultiLanguage._instance.getLiteral("inventory.Inventory_Shop_Back_Drone1") + "\n" + MultiLanguage._instance.getLiteral("inventory.itemBackDronedescription");
		GameObject.Find("Inventory_Shop_Back_Drone1_Button_Buy").GetComponentInChildren<Text>().text                      = MultiLanguage._instance.getLiteral("inventory.buy") + "\n" + Constants._instance.GetPrice("Inventory_Shop_Back_Drone1") + MultiLanguage._instance.getLiteral("inventory.currency");
		if (GameControl._instance.statsItems["Inventory_Shop_Back_Drone1"] == 1) {
			SetItemActive("Inventory_Shop_Back_Drone1");
		}
		GameObject.Find("Inventory_Shop_Back_Nano1_Button").GetComponentInChildren<Text>().text                           = MultiLanguage._instance.getLiteral("inventory.Inventory_Shop_Back_Nano1") + "\n" + MultiLanguage._instance.getLiteral("inventory.itemBackNanodescription");
		GameObject.Find("Inventory_Shop_Back_Nano1_Button_Buy").GetComponentInChildren<Text>().text                       = MultiLanguage._instance.getLiteral("inventory.buy") + "\n" + Constants._instance.GetPrice("Inventory_Shop_Back_Nano1") + MultiLanguage._instance.getLiteral("inventory.currency");
		if (GameControl._instance.statsItems["Inventory_Shop_Back_Nano1"] == 1) {
			SetItemActive("Inventory_Shop_Back_Nano1");
		}
		GameObject.Find("Inventory_Shop_Back_Tasty1_Button").GetComponentInChildren<Text>().text                          = MultiLanguage._instance.getLiteral("inventory.Inventory_Shop_Back_Tasty1") + "\n" + MultiLanguage._instance.getLiteral("inventory.itemBackTastydescription");
		GameObject.Find("Inventory_Shop_Back_Tasty1_Button_Buy").GetComponentInChildren<Text>().text                      = MultiLanguage._instance.getLiteral("inventory.buy") + "\n" + Constants._instance.GetPrice("Inventory_Shop_Back_Tasty1") + MultiLanguage._instance.getLiteral("inventory.currency");
		if (GameControl._instance.statsItems["Inventory_Shop_Back_Tasty1"] == 1) {
			SetItemActive("Inventory_Shop_Back_Tasty1");
		}
		// Only a non-empty stored name is highlighted; with an empty back slot no panel is lit.
		if (GameControl._instance.statsEquippedBack != null && GameControl._instance.statsEquippedBack != string.Empty)
		{
			GameObject.Find(GameControl._instance.statsEquippedBack + "_Equiped_Panel").GetComponent<Image>().color = new Vector4(1,1,1,1);
		}
		
		
		// Weapon slot. Here the buy label is written before the item label, which changes nothing
		// because the two set different objects.
		GameObject.Find("Inventory_Shop_Weapon_Title_Panel").GetComponentInChildren<Text>().text                          = MultiLanguage._instance.getLiteral("inventory.weapon");
		GameObject.Find("Inventory_Shop_Weapon_Null_Button_Buy").GetComponentInChildren<Text>().text                      = MultiLanguage._instance.getLiteral("inventory.buy") + "\n" + Constants._instance.GetPrice("Inventory_Shop_Weapon_Null") + MultiLanguage._instance.getLiteral("inventory.currency");
		GameObject.Find("Inventory_Shop_Weapon_Null_Button").GetComponentInChildren<Text>().text                          = MultiLanguage._instance.getLiteral("inventory.Inventory_Shop_Weapon_Null") + "\n" + MultiLanguage._instance.getLiteral("inventory.itemWeaponNulldescription");
		if (GameControl._instance.statsItems["Inventory_Shop_Weapon_Null"] == 1) {
			SetItemActive("Inventory_Shop_Weapon_Null");
		}
		GameObject.Find("Inventory_Shop_Weapon_PlasmaMK2_Button_Buy").GetComponentInChildren<Text>().text                 = MultiLanguage._instance.getLiteral("inventory.buy") + "\n" + Constants._instance.GetPrice("Inventory_Shop_Weapon_PlasmaMK2") + MultiLanguage._instance.getLiteral("inventory.currency");
		GameObject.Find("Inventory_Shop_Weapon_PlasmaMK2_Button").GetComponentInChildren<Text>().text                     = MultiLanguage._instance.getLiteral("inventory.Inventory_Shop_Weapon_PlasmaMK2") + "\n" + MultiLanguage._instance.getLiteral("inventory.itemWeaponPlasmaMK2description");
		if (GameControl._instance.statsItems["Inventory_Shop_Weapon_PlasmaMK2"] == 1) {
			SetItemActive("Inventory_Shop_Weapon_PlasmaMK2");
		}
		GameObject.Find("Inventory_Shop_Weapon_PlasmaMK3_Button_Buy").GetComponentInChildren<Text>().text                 = MultiLanguage._instance.getLiteral("inventory.buy") + "\n" + Constants._instance.GetPrice("Inventory_Shop_Weapon_PlasmaMK3") + MultiLanguage._instance.getLiteral("inventory.currency");
		GameObject.Find("Inventory_Shop_Weapon_PlasmaMK3_Button").GetComponentInChildren<Text>().text                     = MultiLanguage._instance.getLiteral("inventory.Inventory_Shop_Weapon_PlasmaMK3") + "\n" + MultiLanguage._instance.getLiteral("inventory.itemWeaponPlasmaMK3description");
		if (GameControl._instance.statsItems["Inventory_Shop_Weapon_PlasmaMK3"] == 1) {
			SetItemActive("Inventory_Shop_Weapon_PlasmaMK3");
		}
		GameObject.Find("Inventory_Shop_Weapon_PlasmaMK4_Button_Buy").GetComponentInChildren<Text>().text                 = MultiLanguage._instance.getLiteral("inventory.buy") + "\n" + Constants._instance.GetPrice("Inventory_Shop_Weapon_PlasmaMK4") + MultiLanguage._instance.getLiteral("inventory.currency");
		GameObject.Find("Inventory_Shop_Weapon_PlasmaMK4_Button").GetComponentInChildren<Text>().text                     = MultiLanguage._instance.getLiteral("inventory.Inventory_Shop_Weapon_PlasmaMK4") + "\n" + MultiLanguage._instance.getLiteral("inventory.itemWeaponPlasmaMK4description");
		if (GameControl._instance.statsItems["Inventory_Shop_Weapon_PlasmaMK4"] == 1) {
			SetItemActive("Inventory_Shop_Weapon_PlasmaMK4");
		}
		GameObject.Find("Inventory_Shop_Weapon_PlasmaMK5_Button_Buy").GetComponentInChildren<Text>().text                 = MultiLanguage._instance.getLiteral("inventory.buy") + "\n" + Constants._instance.GetPrice("Inventory_Shop_Weapon_PlasmaMK5") + MultiLanguage._instance.getLiteral("inventory.currency");
		GameObject.Find("Inventory_Shop_Weapon_PlasmaMK5_Button").GetComponentInChildren<Text>().text                     = MultiLanguage._instance.getLiteral("inventory.Inventory_Shop_Weapon_PlasmaMK5") + "\n" + MultiLanguage._instance.getLiteral("inventory.itemWeaponPlasmaMK5description");
		if (GameControl._instance.statsItems["Inventory_Shop_Weapon_PlasmaMK5"] == 1) {
			SetItemActive("Inventory_Shop_Weapon_PlasmaMK5");
		}
		GameObject.Find("Inventory_Shop_Weapon_PlasmaMK6_Button_Buy").GetComponentInChildren<Text>().text                 = MultiLanguage._instance.getLiteral("inventory.buy") + "\n" + Constants._instance.GetPrice("Inventory_Shop_Weapon_PlasmaMK6") + MultiLanguage._instance.getLiteral("inventory.currency");
		GameObject.Find("Inventory_Shop_Weapon_PlasmaMK6_Button").GetComponentInChildren<Text>().text                     = MultiLanguage._instance.getLiteral("inventory.Inventory_Shop_Weapon_PlasmaMK6") + "\n" + MultiLanguage._instance.getLiteral("inventory.itemWeaponPlasmaMK6description");
		if (GameControl._instance.statsItems["Inventory_Shop_Weapon_PlasmaMK6"] == 1) {
			SetItemActive("Inventory_Shop_Weapon_PlasmaMK6");
		}
		// Same highlight rule as the back slot, applied to the equipped weapon.
		if (GameControl._instance.statsEquippedWeapon != null && GameControl._instance.statsEquippedWeapon != string.Empty)
		{
			GameObject.Find(GameControl._instance.statsEquippedWeapon + "_Equiped_Panel").GetComponent<Image>().color = new Vector4(1,1,1,1);
		}
		
		
		// Feet slot, with the same pattern as the other slots.
		GameObject.Find("Inventory_Shop_Feet_Title_Panel").GetComponentInChildren<Text>().text                            = MultiLanguage._instance.getLiteral("inventory.feet");
		GameObject.Find("Inventory_Shop_Feet_Null_Button").GetComponentInChildren<Text>().text                            = MultiLanguage._instance.getLiteral("inventory.Inventory_Shop_Feet_Null") + "\n" + MultiLanguage._instance.getLiteral("inventory.itemFeetNulldescription");
		GameObject.Find("Inventory_Shop_Feet_Null_Button_Buy").GetComponentInChildren<Text>().text                        = MultiLanguage._instance.getLiteral("inventory.buy") + "\n" + Constants._instance.GetPrice("Inventory_Shop_Feet_Null") + MultiLanguage._instance.getLiteral("inventory.currency");
		if (GameControl._instance.statsItems["Inventory_Shop_Feet_Null"] == 1) {
			SetItemActive("Inventory_Shop_Feet_Null");
		}
		GameObject.Find("Inventory_Shop_Feet_Slowly_Button").GetComponentInChildren<Text>().text                          = MultiLanguage._instance.getLiteral("inventory.Inventory_Shop_Feet_Slowly") + "\n" + MultiLanguage._instance.getLiteral("inventory.itemFeetSlowlydescription");
		GameObject.Find("Inventory_Shop_Feet_Slowly_Button_Buy").GetComponentInChildren<Text>().text                      = MultiLanguage._instance.getLiteral("inventory.buy") + "\n" + Constants._instance.GetPrice("Inventory_Shop_Feet_Slowly") + MultiLanguage._instance.getLiteral("inventory.currency");
		if (GameControl._instance.statsItems["Inventory_Shop_Feet_Slowly"] == 1) {
			SetItemActive("Inventory_Shop_Feet_Slowly");
		}
		GameObject.Find("Inventory_Shop_Feet_Speedy_Button").GetComponentInChildren<Text>().text                          = MultiLanguage._instance.getLiteral("inventory.Inventory_Shop_Feet_Speedy") + "\n" + MultiLanguage._instance.getLiteral("inventory.itemFeetSpeedydescription");
		GameObject.Find("Inventory_Shop_Feet_Speedy_Button_Buy").GetComponentInChildren<Text>().text                      = MultiLanguage._instance.getLiteral("inventory.buy") + "\n" + Constants._instance.GetPrice("Inventory_Shop_Feet_Speedy") + MultiLanguage._instance.getLiteral("inventory.currency");
		if (GameControl._instance.statsItems["Inventory_Shop_Feet_Speedy"] == 1) {
			SetItemActive("Inventory_Shop_Feet_Speedy");
		}
		GameObject.Find("Inventory_Shop_Feet_Hermes_Button").GetComponentInChildren<Text>().text                          = MultiLanguage._instance.getLiteral("inventory.Inventory_Shop_Feet_Hermes") + "\n" + MultiLanguage._instance.getLiteral("inventory.itemFeetHermesdescription");
		GameObject.Find("Inventory_Shop_Feet_Hermes_Button_Buy").GetComponentInChildren<Text>().text                      = MultiLanguage._instance.getLiteral("inventory.buy") + "\n" + Constants._instance.GetPrice("Inventory_Shop_Feet_Hermes") + MultiLanguage._instance.getLiteral("inventory.currency");
		if (GameControl._instance.statsItems["Inventory_Shop_Feet_Hermes"] == 1) {
			SetItemActive("Inventory_Shop_Feet_Hermes");
		}
		GameObject.Find("Inventory_Shop_Feet_IronMan_Button").GetComponentInChildren<Text>().text                         = MultiLanguage._instance.getLiteral("inventory.Inventory_Shop_Feet_IronMan") + "\n" + MultiLanguage._instance.getLiteral("inventory.itemFeetIronMandescription");
		GameObject.Find("Inventory_Shop_Feet_IronMan_Button_Buy").GetComponentInChildren<Text>().text                     = MultiLanguage._instance.getLiteral("inventory.buy") + "\n" + Constants._instance.GetPrice("Inventory_Shop_Feet_IronMan") + MultiLanguage._instance.getLiteral("inventory.currency");
		if (GameControl._instance.statsItems["Inventory_Shop_Feet_IronMan"] == 1) {
			SetItemActive("Inventory_Shop_Feet_IronMan");
		}
		GameObject.Find("Inventory_Shop_Feet_What_Button").GetComponentInChildren<Text>().text                            = MultiLanguage._instance.getLiteral("inventory.Inventory_Shop_Feet_What") + "\n" + MultiLanguage._instance.getLiteral("inventory.itemFeetWhatdescription");
		GameObject.Find("Inventory_Shop_Feet_What_Button_Buy").GetComponentInChildren<Text>().text                        = MultiLanguage._instance.getLiteral("inventory.buy") + "\n" + Constants._instance.GetPrice("Inventory_Shop_Feet_What") + MultiLanguage._instance.getLiteral("inventory.currency");
		if (GameControl._instance.statsItems["Inventory_Shop_Feet_What"] == 1) {
			SetItemActive("Inventory_Shop_Feet_What");
		}
		// Same highlight rule, applied to the equipped feet item.
		if (GameControl._instance.statsEquippedFeet != null && GameControl._instance.statsEquippedFeet != string.Empty)
		{
			GameObject.Find(GameControl._instance.statsEquippedFeet + "_Equiped_Panel").GetComponent<Image>().color = new Vector4(1,1,1,1);
		}	

		// Desactivamos el panel
		headShopPanel.SetActive(false);
		// The panels are hidden only after every label, ownership and highlight lookup above,
		// because GameObject.Find cannot reach objects inside an inactive panel.
		backShopPanel.SetActive(false);
		weaponShopPanel.SetActive(false);
		// BuyFunction posts the same "MoneySpent" name that is registered just below, and the
		// MoneySpent method refreshes the money label.
		feetShopPanel.SetActive(false);

		// Añadimos los observadores
		NotificationCenter.DefaultCenter().AddObserver(this, "MoneySpent");
	}

    /*
     * GOButtonClick
     * Launch and load GamePlay scene
     */
	public void GOButtonClick()
	{
		// The click sound plays before the scene change starts.
		AudioManager.instance.PlaySfx(eSfx.uiClick);
		// The target scene is stored in GameControl, and the "SceneLoad" scene is loaded instead
		// of GamePlay itself.
		GameControl._instance.nextSceneName = "GamePlay";
		// The 0.5 second delay keeps this scene, and the click just played, alive before the
		// switch.
		StartCoroutine(WaitAndLoad(0.5f, "SceneLoad"));
	}

    /*
     * MissionButtonClick
     * Launch and load mission scene
     */
	public void MissionButtonClick()
	{
		AudioManager.instance.PlaySfx(eSfx.uiClick);
		// Loads "Missions" directly, without going through nextSceneName.
		StartCoroutine(WaitAndLoad(0.5f,"Missions"));
	}

    /*
     * ExitButtonClick
     * Load MainMenu scene
     */
	public void ExitButtonClick()
	{
		AudioManager.instance.PlaySfx(eSfx.uiCancel);
		// Back to the main menu, with the cancel sound and a shorter 0.3 second delay.
		StartCoroutine(WaitAndLoad(0.3f, "MainMenu"));
	}

    /*
     * HeadButtonClick
     * Displaying the head section
     */
	public void HeadButtonClick()
	{
		AudioManager.instance.PlaySfx(eSfx.uiClick);
		// Opening a panel does not hide the others; CloseShopButtonClick is the only place that
		// hides them.
		headShopPanel.SetActive(true);
	}
	
    /*
     * BackButtonClick
     * Displaying the back section
     */
	public void BackButtonClick()
	{
		AudioManager.instance.PlaySfx(eSfx.uiClick);
		backShopPanel.SetActive(true);
	}
	
    /*
     * WeaponButtonClick
     * Displaying the weapon section
     */
	public void WeaponButtonClick()
	{
		AudioManager.instance.PlaySfx(eSfx.uiClick);
		weaponShopPanel.SetActive(true);
	}
	
    /*
     * FeetButtonClick
     * Displaying the feet section
     */
	public void FeetButtonClick()
	{
		AudioManager.instance.PlaySfx(eSfx.uiClick);
		feetShopPanel.SetActive(true);
	}

    /*
     * CloseShopButtonClick
     * Leave de current shop
     */
	public void CloseShopButtonClick()
	{
		// Closing hides all four panels whichever one is open, so it works from any panel's close
		// button.
		AudioManager.instance.PlaySfx(eSfx.uiCancel);
		headShopPanel.SetActive(false);
		backShopPanel.SetActive(false);
		weaponShopPanel.SetActive(false);
		feetShopPanel.SetActive(false);
	}

    /*
     * ShopBuyButton
     * Buy the item
     */
	public void ShopBuyButton(string objectName)
	{
		// The price comes from Constants by the item key, the same key used for the labels in
		// Start.
		int price = Constants._instance.GetPrice(objectName);
		ModalPanelDetails question = new ModalPanelDetails();
		// Only a price strictly above the balance is refused. With 500 money, a price of 500 opens
		// the confirmation and a price of 501 shows the no-money message.
		if (price > GameControl._instance.statsMoney)
		{
			AudioManager.instance.PlaySfx(eSfx.uiPopUp);
			// The no-money dialog sets only button1, so it offers a single accept button that just
			// plays the cancel sound.
			question.question      = MultiLanguage._instance.getLiteral("inventory.noMoney");
			question.button1Details              = new EventButtonDetails();
			question.button1Details.buttonTitle  = MultiLanguage._instance.getLiteral("common.accept");
			question.button1Details.action       = () => { AudioManager.instance.PlaySfx(eSfx.uiCancel); };
		}
		else
		{
			AudioManager.instance.PlaySfx(eSfx.uiPopUp);
			// The question is put together as areYouSure1, the price, areYouSure2, the item's
			// localized name and areYouSure3. For "Inventory_Shop_Feet_Hermes" the name comes from
			// "inventory.Inventory_Shop_Feet_Hermes".
			question.question                    = MultiLanguage._instance.getLiteral("inventory.areYouSure1") + price + MultiLanguage._instance.getLiteral("inventory.areYouSure2") + MultiLanguage._instance.getLiteral("inventory." + objectName) + MultiLanguage._instance.getLiteral("inventory.areYouSure3");	
			question.button1Details              = new EventButtonDetails();
			question.button1Details.buttonTitle  = MultiLanguage._instance.getLiteral("common.accept");
			// Money is taken only when accept is pressed. The lambda captures price and objectName
			// as they were when the dialog opened.
			question.button1Details.action       = () => { BuyFunction(price, objectName); AudioManager.instance.PlaySfx(eSfx.uiBuy); }; 
			question.button2Details              = new EventButtonDetails();
			question.button2Details.buttonTitle  = MultiLanguage._instance.getLiteral("common.cancel");
			// Cancel only plays a sound; nothing is charged or saved.
			question.button2Details.action       = () => { AudioManager.instance.PlaySfx(eSfx.uiCancel); };
		}

		// Both branches show their question through the same call, and the dialog runs the chosen
		// button's action.
		modalPanel.NewChoice(question);
	}

    /*
     * ShopEquipButton
     * Mount the new item
     */
	public void ShopEquipButton(string objectName)
	{
		// A null or empty name skips the slot change, but the save and scene reload below still
		// run.
		if(objectName != null && objectName != string.Empty)
		{
			// The overlay is shown at once so no other shop button can be clicked during the 0.7
			// second wait before the reload.
			blockInput.SetActive(true);
			AudioManager.instance.PlaySfx(eSfx.uiEquip);
			// The character at index 15 is the first letter after the 15-character prefix
			// "Inventory_Shop_", so "Inventory_Shop_Head_T2" gives "H". A name shorter than 16
			// characters throws, and a letter other than H, B, W or F matches no case.
			switch(objectName.Substring(15,1))
			{
				case "H":
					// The old highlight is hidden before the new name is stored. Equipping the
					// item that is already equipped sets alpha 0 and then 1, so it stays lit.
					if(GameControl._instance.statsEquippedHead != null && GameControl._instance.statsEquippedHead != string.Empty)
					{
						GameObject.Find(GameControl._instance.statsEquippedHead + "_Equiped_Panel").GetComponent<Image>().color = new Vector4(1,1,1,0);
					}
					// Storing the full key lets Start rebuild the "_Equiped_Panel" name from it
					// after the reload.
					GameControl._instance.statsEquippedHead = objectName;
					GameObject.Find(GameControl._instance.statsEquippedHead + "_Equiped_Panel").GetComponent<Image>().color = new Vector4(1,1,1,1);
					break;
				// Back slot; same steps as the head case.
				case "B":
					if(GameControl._instance.statsEquippedBack != null && GameControl._instance.statsEquippedBack != string.Empty)
					{
						GameObject.Find(GameControl._instance.statsEquippedBack + "_Equiped_Panel").GetComponent<Image>().color = new Vector4(1,1,1,0);
					}
					GameControl._instance.statsEquippedBack = objectName;
					GameObject.Find(GameControl._instance.statsEquippedBack + "_Equiped_Panel").GetComponent<Image>().color = new Vector4(1,1,1,1);
					break;
				// Weapon slot; same steps as the head case.
				case "W":
					if(GameControl._instance.statsEquippedWeapon != null && GameControl._instance.statsEquippedWeapon != string.Empty)
					{
						GameObject.Find(GameControl._instance.statsEquippedWeapon + "_Equiped_Panel").GetComponent<Image>().color = new Vector4(1,1,1,0);
					}
					GameControl._instance.statsEquippedWeapon = objectName;
					GameObject.Find(GameControl._instance.statsEquippedWeapon + "_Equiped_Panel").GetComponent<Image>().color = new Vector4(1,1,1,1);
					break;
				// Feet slot; same steps as the head case.
				case "F":
					if(GameControl._instance.statsEquippedFeet != null && GameControl._instance.statsEquippedFeet != string.Empty)
					{
						GameObject.Find(GameControl._instance.statsEquippedFeet + "_Equiped_Panel").GetComponent<Image>().color = new Vector4(1,1,1,0);
					}
					GameControl._instance.statsEquippedFeet = objectName;
					GameObject.Find(GameControl._instance.statsEquippedFeet + "_Equiped_Panel").GetComponent<Image>().color = new Vector4(1,1,1,1);
					break;
			}
		}
		
		// Saving comes before the reload, so Start in the reloaded Inventory scene reads the new
		// equipped state from GameControl.
		GameControl._instance.Save();
		StartCoroutine(WaitAndLoad(0.7f, "Inventory"));
	}

    /*
     * BuyFunction
     * Pay for the new item and make it available
     */
	private void BuyFunction(int price, string name)
	{
		// The balance is lowered before the notification is posted, so MoneySpent reads the new
		// total.
		GameControl._instance.statsMoney -= price;
		NotificationCenter.DefaultCenter().PostNotification(this, "MoneySpent" , price);
		// Setting the value to 1 is the same ownership flag that Start checks, so the item is
		// unlocked again on every later visit.
		GameControl._instance.statsItems[name] = 1;
		// Saving right after the charge and the ownership flag keeps both in the stored data.
		GameControl._instance.Save();
		// Unlocks the item in place without reloading the scene.
		SetItemActive(name);
	}

	/*
	 * SetItemActive
	 * Set the button active and set the default material for Its Images childrens
	 */
	private void SetItemActive(string name)
	{
		// The key becomes the button's name, so the buy button found below is the key plus
		// "_Button_Buy".
		name = name + "_Button";

		GameObject.Find(name).GetComponent<Button>().interactable = true;
		// GetComponentsInChildren also returns the button's own Image, so the button's background
		// gets defaultMaterial as well as the images under it.
		Image[] imageList = GameObject.Find(name).GetComponentsInChildren<Image>();
			for(int i=0; i<imageList.Length; i++)
			{
				imageList[i].material = defaultMaterial;
			}
		// With the buy button destroyed, an owned item can no longer be bought again from this
		// screen.
		Destroy(GameObject.Find(name + "_Buy"));
	}

    /*
     * MoneySpent
     * Notification for displaying the correct money number
     */
    void MoneySpent(Notification notification)
    {
        // The label shows the total from GameControl, not the price carried by the notification,
        // so it matches the balance after the purchase.
        GameObject.Find("Inventory_Money_Panel").GetComponentInChildren<Text>().text = GameControl._instance.statsMoney.ToString() + MultiLanguage._instance.getLiteral("inventory.currency");
    }

    /*
     * WaitAndLoad
     * Waits for the time specified and loads the level load
     */
	private IEnumerator WaitAndLoad (float seconds, string scene) 
	{
		// WaitForSeconds counts scaled time, so a Time.timeScale of 0 would keep the load from
		// ever happening.
		yield return new WaitForSeconds(seconds);
		// Loading a scene by name replaces this scene, which destroys this component together with
		// its coroutine.
		Application.LoadLevel(scene);
	}
}
