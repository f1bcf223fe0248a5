/*
 * Builds every scene in code rather than from scene assets. Register maps each scene name to a
 * builder, and Host.LoadScene runs that builder when the scene loads. Every builder starts with
 * Common, which makes the five manager objects and the camera. It then creates its canvas script
 * before any button, so the Btn and OnScreen helpers can bind the buttons' listeners to that
 * instance's methods. The helpers wrap parenting, local position, Text labels, click listeners and
 * 2D colliders. GamePlay also builds prefabs for bullets, level pieces, traps and enemies and
 * stores them in controller fields.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The on-screen jump and fire buttons' pointer down and up, as the scene's event trigger wires them.
/// </summary>
public class PointerEvents : MonoBehaviour
{
	/// <summary>
	/// Created together with the component, so OnScreen can add listeners straight after
	/// AddComponent without meeting a null event.
	/// </summary>
	public UnityEvent down = new UnityEvent();
	public UnityEvent up = new UnityEvent();
}

/// <summary>
/// Builds each scene's objects in code, with just what the scripts look up, bind or need to run
/// (Unity's scenes and prefabs are engine assets and are not written).
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Each entry becomes part of the shop object names built in Shop. For example, "T2" in the
	/// Head slot gives "Inventory_Shop_Head_T2_Button". The leading "Null" entry gets the same
	/// buttons and mark as any other item.
	/// </summary>
	public static readonly string[] HeadItems = { "Null", "T2", "T3", "MDK", "VR", "Cube" };
	public static readonly string[] BackItems = { "Null", "ShieldGen1", "Drone1", "Nano1", "Tasty1" };
	public static readonly string[] WeaponItems = { "Null", "PlasmaMK2", "PlasmaMK3", "PlasmaMK4", "PlasmaMK5", "PlasmaMK6" };
	public static readonly string[] FeetItems = { "Null", "Slowly", "Speedy", "Hermes", "IronMan", "What" };

	/// <summary>
	/// Must run before Host.LoadScene asks for any of these names, because LoadScene indexes its
	/// builder table directly. A name registered twice keeps the later builder.
	/// </summary>
	public static void Register()
	{
		Host.RegisterScene("MainMenu", MainMenu);
		Host.RegisterScene("Options", Options);
		Host.RegisterScene("Inventory", Inventory);
		Host.RegisterScene("Missions", Missions);
		Host.RegisterScene("SceneLoad", SceneLoad);
		Host.RegisterScene("GamePlay", GamePlay);
	}

	/// <summary>
	/// The position is set after parenting, so x, y and z are relative to the parent. With a null
	/// parent the object stays at the root, where local and world positions coincide.
	/// </summary>
	static GameObject Child(string name, Transform parent, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// The Text sits on its own child at the parent's origin, not on the parent itself.
	/// </summary>
	static Text Label(string name, Transform parent)
	{
		return Child(name, parent).AddComponent<Text>();
	}

	/// <summary>
	/// Every button gets a child named "Text", which IconButton and ModalPanel.SetButton reach
	/// through GetComponentInChildren. A null onClick adds no listener; the modal buttons rely on
	/// this, since SetButton replaces their listeners each time a dialog opens.
	/// </summary>
	static Button Btn(string name, Transform parent, UnityAction onClick)
	{
		GameObject go = new GameObject(name, typeof(RectTransform));
		go.transform.parent = parent;
		go.AddComponent<Image>();
		Button button = go.AddComponent<Button>();
		Label("Text", go.transform);
		if (onClick != null) button.onClick.AddListener(onClick);
		return button;
	}

	static void IconButton(string name, Transform parent, UnityAction onClick)
	{
		Btn(name, parent, onClick).GetComponentInChildren<Text>().text = "X";
	}

	/// <summary>
	/// MakePrefab flags the new object as a prefab asset that Host clones on Instantiate, instead
	/// of treating it as a live scene object.
	/// </summary>
	static GameObject Prefab(string name)
	{
		return Host.MakePrefab(new GameObject(name));
	}

	/// <summary>
	/// Size and offset are in the object's local units. For example, the player's Box(player, 0.8f,
	/// 2, 0, 1, false) is a solid box from 0 to 2 above its pivot. A trigger reports overlaps but
	/// does not block movement.
	/// </summary>
	static BoxCollider2D Box(GameObject go, float width, float height, float x, float y, bool trigger)
	{
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.offset = new Vector2(x, y);
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>The five kept objects every scene starts with, then the main camera.</summary>
	static GameObject Common(float z)
	{
		// While a builder runs, Host's building flag holds back Awake and OnEnable. LoadScene then
		// wakes the components in the order they were added, so these managers wake before
		// anything the builder creates later.
		new GameObject("GameControl", typeof(GameControl));
		new GameObject("Constants", typeof(Constants));
		new GameObject("AudioManager", typeof(AudioManager));
		new GameObject("MultiLanguage", typeof(MultiLanguage));
		new GameObject("MissionManager", typeof(MissionManager));
		GameObject camera = new GameObject("Main Camera", typeof(Camera));
		// The MainCamera tag is what Camera.main looks for.
		camera.tag = "MainCamera";
		// A Unity camera looks along +z, so a camera at z = -10 sees the objects on the z = 0
		// plane.
		camera.transform.position = new Vector3(0, 0, z);
		return camera;
	}

	/// <summary>The dialog: a window, hidden at the first frame, in front of its shade when shown.</summary>
	static void Modal(Transform canvas)
	{
		GameObject panel = Child("ModalPanel", canvas);
		ModalPanel modal = panel.AddComponent<ModalPanel>();
		GameObject window = Child("ModalPanel_Window", panel.transform);
		window.AddComponent<DeactivateMe>();
		window.AddComponent<BringToFront>();
		Child("ModalPanel_Shade", panel.transform).AddComponent<Image>();
		// NewChoice and ClosePanel switch only this window on and off. The panel that holds the
		// ModalPanel script stays active, so ModalPanel.Instance can still find it with
		// FindObjectOfType, which skips inactive objects.
		modal.modalPanelObject = window;
		modal.question = Label("ModalPanel_Question", window.transform);
		modal.iconImage = Child("ModalPanel_Icon", window.transform).AddComponent<Image>();
		// These buttons get no click listener here, because SetButton removes all listeners and
		// adds new ones for each dialog.
		modal.button1 = Btn("ModalPanel_Button1", window.transform, null);
		modal.button2 = Btn("ModalPanel_Button2", window.transform, null);
		modal.button3 = Btn("ModalPanel_Button3", window.transform, null);
	}

	static void MainMenu()
	{
		Common(-10);
		GameObject canvas = new GameObject("MainMenu_Canvas");
		// The script is added before the buttons so that method groups such as ui.PlayButtonClick
		// are bound to this instance.
		MainMenuUIScript ui = canvas.AddComponent<MainMenuUIScript>();
		Text title = Label("MainMenu_Title_Text", canvas.transform);
		title.fontSize = 40;
		title.gameObject.AddComponent<TextScaleCorrection>();
		Btn("MainMenu_Start_Button", canvas.transform, ui.PlayButtonClick);
		Btn("MainMenu_Options_Button", canvas.transform, ui.OptionsButtonClick);
		Btn("MainMenu_Exit_Button", canvas.transform, ui.ExitButtonClick);
	}

	static void Options()
	{
		Common(-10);
		GameObject canvas = new GameObject("Options_Canvas");
		OptionsUIScript ui = canvas.AddComponent<OptionsUIScript>();
		Label("Options_Options_Title_Text", canvas.transform);
		Label("Options_Game_Mini_Title_Text", canvas.transform);
		Btn("Options_Music_Mute_Button", canvas.transform, ui.MusicMuteButtonClick);
		Btn("Options_Fx_Mute_Button", canvas.transform, ui.FxMuteButtonClick);
		Btn("Options_Language_Button", canvas.transform, ui.LanguageButtonClick);
		Btn("Options_Control_Button", canvas.transform, ui.ControlButtonClick);
		Btn("Options_About_Button", canvas.transform, ui.AboutButtonClick);
		Btn("Options_Back_Button", canvas.transform, ui.BackButtonClick);
		Modal(canvas.transform);
	}

	static void Inventory()
	{
		Common(-10);
		GameObject canvas = new GameObject("Inventory_Canvas");
		InventoryUIScript ui = canvas.AddComponent<InventoryUIScript>();
		// Shop reads greyScaleMaterial when it builds each item, so both materials must be set
		// before the Shop calls below.
		ui.defaultMaterial = new Material("Default");
		ui.greyScaleMaterial = new Material("GreyScale");
		Label("Text", Child("Inventory_Money_Panel", canvas.transform).transform);
		GameObject best = Child("Inventory_BestDistance_Panel", canvas.transform);
		Label("Text", best.transform);
		Label("TextDistance", best.transform);
		Btn("Inventory_GO_Button", canvas.transform, ui.GOButtonClick);
		Btn("Inventory_Mission_Button", canvas.transform, ui.MissionButtonClick);
		Btn("Inventory_Exit_Button", canvas.transform, ui.ExitButtonClick);
		Btn("Inventory_Head_Button", canvas.transform, ui.HeadButtonClick);
		Btn("Inventory_Back_Button", canvas.transform, ui.BackButtonClick);
		Btn("Inventory_Weapon_Button", canvas.transform, ui.WeaponButtonClick);
		Btn("Inventory_Feet_Button", canvas.transform, ui.FeetButtonClick);
		// One shop panel is built per slot, in the order Head, Back, Weapon, Feet, each from its
		// own item list.
		Shop(canvas.transform, ui, "Head", HeadItems);
		Shop(canvas.transform, ui, "Back", BackItems);
		Shop(canvas.transform, ui, "Weapon", WeaponItems);
		Shop(canvas.transform, ui, "Feet", FeetItems);
		Child("blockInput", canvas.transform).AddComponent<Image>();
		Modal(canvas.transform);
	}

	/// <summary>A slot's shop panel: title, close button, and per item its greyed button, buy button and mark.</summary>
	static void Shop(Transform canvas, InventoryUIScript ui, string slot, string[] items)
	{
		// For example, slot "Head" and item "T2" give the panel "Inventory_Head_Shop_Panel" and
		// the objects "Inventory_Shop_Head_T2_Button", "Inventory_Shop_Head_T2_Button_Buy" and
		// "Inventory_Shop_Head_T2_Equiped_Panel".
		Transform panel = Child("Inventory_" + slot + "_Shop_Panel", canvas).transform;
		Label("Text", Child("Inventory_Shop_" + slot + "_Title_Panel", panel).transform);
		IconButton("Inventory_Shop_" + slot + "_Close_Button", panel, ui.CloseShopButtonClick);
		foreach (string item in items)
		{
			// name is a new local on each pass, so each lambda captures its own item's name rather
			// than the last one.
			string name = "Inventory_Shop_" + slot + "_" + item;
			Button button = Btn(name + "_Button", panel, () => ui.ShopEquipButton(name));
			// Every item button starts disabled and grey, with its icon grey too.
			button.interactable = false;
			button.image.material = ui.greyScaleMaterial;
			Child("Icon", button.transform).AddComponent<Image>().material = ui.greyScaleMaterial;
			Btn(name + "_Button_Buy", panel, () => ui.ShopBuyButton(name));
			// The equip mark is white with alpha 0, so it is fully transparent at first.
			Child(name + "_Equiped_Panel", panel).AddComponent<Image>().color = new Color(1, 1, 1, 0);
		}
	}

	static void Missions()
	{
		Common(-10);
		GameObject canvas = new GameObject("Missions_Canvas");
		GameObject events = Child("EventSystem", canvas.transform);
		// The mission script sits on the canvas's child "EventSystem". The same object is handed
		// to each panel's animation controller as missionsCanvasEventSystem.
		MissionsUIScript ui = events.AddComponent<MissionsUIScript>();
		GameObject coin = Prefab("Coin");
		coin.AddComponent<Image>();
		coin.AddComponent<PopUpAnimation>();
		coin.AddComponent<SpinAnimation>();
		// The coin is kept as a prefab for the mission script rather than placed in the scene.
		ui.coin = coin;
		ui.missionIconKill = new Sprite("IconKill");
		ui.missionIconRun = new Sprite("IconRun");
		ui.missionIconGet = new Sprite("IconGet");
		// Rows n = 1, 2 and 3 sit at y = 50, -100 and -250, from 200 - 150 * n. Each row's panel,
		// white panel and smoke object share that height.
		for (int n = 1; n <= 3; n++)
		{
			GameObject panel = Child("Missions_Panel_" + n, canvas.transform, 0, 200 - 150 * n);
			panel.AddComponent<Image>();
			Label("Text", panel.transform);
			Child("Icon", panel.transform).AddComponent<Image>();
			Label("TextPrize", panel.transform);
			// The panel and its white panel get the same "Flash" event at 0.5 with the message
			// "Flashed".
			panel.AddComponent<Animator>().AddEvent("Flash", 0.5f, "Flashed");
			MissionsPanelAnimationController flash = panel.AddComponent<MissionsPanelAnimationController>();
			flash.particleSystem = Child("Particles", panel.transform).AddComponent<ParticleSystem>();
			flash.missionsCanvasEventSystem = events;

			GameObject white = Child("Missions_White_Panel_" + n, canvas.transform, 0, 200 - 150 * n);
			white.AddComponent<Animator>().AddEvent("Flash", 0.5f, "Flashed");
			MissionsWhitePanelAnimatorController whiteFlash = white.AddComponent<MissionsWhitePanelAnimatorController>();
			whiteFlash.particleSystem = Child("Particles", white.transform).AddComponent<ParticleSystem>();
			// Links each white panel to the mission panel of the same row.
			whiteFlash.missionsPanel = panel;

			Text seal = Label("ExtraText" + n, canvas.transform);
			seal.gameObject.AddComponent<Animator>();
			Child("SmokeXplosion" + n, canvas.transform, 0, 200 - 150 * n);
		}
		Label("Text", Child("Missions_Money_Panel", canvas.transform).transform);
		// An empty marker object at (500, 300) on the canvas.
		Child("MoneyBucketPosition", canvas.transform, 500, 300);
		IconButton("Missions_Exit_Button", canvas.transform, ui.ExitButtonClick);
	}

	static void SceneLoad()
	{
		Common(-10);
		// Common runs first, so a GameControl object exists in this scene when
		// SceneLoadController.Start reads GameControl._instance.nextSceneName.
		new GameObject("SceneLoad", typeof(SceneLoadController));
	}

	static GameObject Particles(string name)
	{
		GameObject go = Prefab(name);
		go.AddComponent<ParticleSystem>();
		return go;
	}

	static GameObject Bullet(string name)
	{
		GameObject bullet = Prefab(name);
		// With a gravity scale of 0 the bullet is not pulled down. Its 0.2 by 0.2 trigger reports
		// hits without pushing anything.
		bullet.tag = "Bullet";
		bullet.AddComponent<Rigidbody2D>().gravityScale = 0;
		Box(bullet, 0.2f, 0.2f, 0, 0, true);
		bullet.AddComponent<BulletController>();
		return bullet;
	}

	/// <summary>A level piece: a trigger over its span, tagged, and a solid floor on layer Ground with its top at y = 0.</summary>
	static GameObject Piece(string name, string tag, float width, float centre)
	{
		GameObject piece = Prefab(name);
		piece.tag = tag;
		// The trigger spans y 0 to 20 and x from centre - width / 2 to centre + width / 2.
		Box(piece, width, 20, centre, 10, true);
		GameObject floor = Child("Floor", piece.transform);
		floor.layer = LayerMask.NameToLayer("Ground");
		// A solid box one unit thick, from y -1 to 0, so characters stand on y = 0.
		Box(floor, width, 1, centre, -0.5f, false);
		return piece;
	}

	static GameObject[] Area(string name)
	{
		// Both pieces of an area are 16 wide, centred on the pivot, so each spans x -8 to 8.
		return new[] { Piece(name + "_1", "RandomScenario", 16, 0), Piece(name + "_2", "RandomScenario", 16, 0) };
	}

	/// <summary>48 wide from x - 8 to x + 40, so that mirrored and moved 32 on it covers the same span.</summary>
	static GameObject Transition(string name)
	{
		return Piece(name, "TransitionScenario", 48, 16);
	}

	static GameObject Trap(string name, float size)
	{
		// The trap is a square trigger whose side is size. The three traps below use 1, 0.6 and
		// 1.4, and all deal 2 damage.
		GameObject trap = Prefab(name);
		trap.tag = "Trap";
		Box(trap, size, size, 0, 0, true);
		LightningBoltController bolt = trap.AddComponent<LightningBoltController>();
		bolt.damage = 2;
		bolt.rotationSpeed = 5;
		return trap;
	}

	static GameObject Robot(string name, float height, float width)
	{
		GameObject robot = Prefab(name);
		robot.tag = "Enemy";
		Child("Model", robot.transform).AddComponent<Animator>();
		// The body's centre sits at half its height, so its bottom is at the pivot. For a height
		// of 3 it spans 0 to 3.
		Child("Body", robot.transform, 0, height / 2).AddComponent<MeshRenderer>().size = new Vector3(width, height, 1);
		return robot;
	}

	static GameObject GroundEnemy(string name, bool big, GameObject bullet, GameObject xplosion, GameObject sparks)
	{
		// A big enemy is 3 tall and 1.5 wide, with bullet damage 3, speed 1 and life 20. A small
		// one is 2 tall and 1 wide, with damage 2, speed 2 and life 10.
		float height = big ? 3 : 2, width = big ? 1.5f : 1;
		GameObject robot = Robot(name, height, width);
		robot.AddComponent<Rigidbody2D>().gravityScale = 0;
		// The trigger matches the body, from the pivot up to the enemy's height.
		Box(robot, width, height, 0, height / 2, true);
		EnemyGroundController enemy = robot.AddComponent<EnemyGroundController>();
		enemy.bulletRed = bullet;
		enemy.bulletDamage = big ? 3 : 2;
		enemy.timeToShoot = 2;
		enemy.speed = big ? 1 : 2;
		enemy.isBig = big;
		enemy.life = big ? 20 : 10;
		enemy.xplosion = xplosion;
		enemy.sparks = sparks;
		return robot;
	}

	static void GamePlay()
	{
		GameObject camera = Common(-60);
		// Common sets z, then the camera is moved to (7, 6) on x and y.
		camera.transform.position = new Vector3(7, 6, -60);
		camera.AddComponent<CameraController>();
		// These markers are offset by z = 60 from a camera at z = -60. With no rotation or scale
		// on the camera, Position1 lands at world (10, 3, 0), on the level's plane.
		Child("Position1", camera.transform, 3, -3, 60);
		Child("Position2", camera.transform, 8, -1, 60);
		Child("Position3", camera.transform, 12, 1, 60);
		Child("Position4", camera.transform, 6, 2, 60);

		// These four prefabs are shared: the explosion and sparks by every enemy, the blue bullet
		// by the player and the drone, and the red bullet by the player and both small enemy
		// kinds.
		GameObject xplosion = Particles("Xplosion");
		GameObject sparks = Particles("Sparks");
		GameObject bulletBlue = Bullet("BulletBlue");
		GameObject bulletRed = Bullet("BulletRed");

		GameObject player = new GameObject("Player");
		player.tag = "Player";
		// The player's box runs from 0 to 2 above its pivot, so it starts 0.2 above the floor top
		// at y = 0. A gravity scale of 2 then drops it onto the floor.
		player.transform.position = new Vector3(0, 0.2f, 0);
		player.AddComponent<Rigidbody2D>().gravityScale = 2;
		Box(player, 0.8f, 2, 0, 1, false);
		// This marker sits 0.1 below the player's feet.
		Child("groundCheck", player.transform, 0, -0.1f);
		Child("Damage", player.transform, 0, 1);
		GameObject model = Child("Zoe", player.transform);
		model.AddComponent<Animator>();
		model.AddComponent<ZoeAnimationController>();
		Child("JetpackParticleGameObject", player.transform).AddComponent<ParticleSystem>();
		PlayerController controller = player.AddComponent<PlayerController>();
		controller.bulletBlue = bulletBlue;
		controller.bulletGreen = Bullet("BulletGreen");
		controller.bulletYellow = Bullet("BulletYellow");
		controller.bulletIntenseBlue = Bullet("BulletIntenseBlue");
		controller.bulletRed = bulletRed;
		controller.bulletIntenseRed = Bullet("BulletIntenseRed");
		controller.xplosion = xplosion;
		// Runs after the model exists, because the anchors are parented to it.
		Dress(player.AddComponent<PlayerDressing>(), model.transform);

		GameObject drone = new GameObject("Drone");
		drone.tag = "Dron";
		drone.transform.position = new Vector3(-1.5f, 3, 0);
		DroneController droneController = drone.AddComponent<DroneController>();
		droneController.player = player;
		droneController.bullet = bulletBlue;
		// The player and the drone refer to each other through these two fields.
		controller.drone = drone;

		GameObject shield = new GameObject("EnergyShield");
		shield.AddComponent<MeshRenderer>().sharedMaterial = new Material("EnergyShield");
		Box(shield, 1.7f, 2.6f, 0, 0, true);
		// The shield's trigger is 1.7 by 2.6, centred on its own position.
		shield.AddComponent<EnergyShield>().player = player;

		GameObject grave = new GameObject("Grave", typeof(GraveController));
		Box(grave, 1, 2, 0, 1, true);

		CreatorController creator = new GameObject("Creator").AddComponent<CreatorController>();
		creator.labScenarios = Area("Lab");
		creator.streetScenarios = Area("Street");
		creator.warehouseScenarios = Area("Warehouse");
		creator.gardenScenarios = Area("Garden");
		creator.fromLabToStreet = Transition("FromLabToStreet");
		creator.fromStreetToWarehouse = Transition("FromStreetToWarehouse");
		creator.fromWarehouseToGarden = Transition("FromWarehouseToGarden");
		// The transitions chain the areas in a cycle: Lab, Street, Warehouse, Garden and back to
		// Lab.
		creator.fromGardenToLab = Transition("FromGardenToLab");

		GameObject destroyer = new GameObject("Destroyer");
		destroyer.transform.position = new Vector3(-24, 0, 0);
		// The level pieces have no Rigidbody2D, and Unity reports trigger contacts only when one
		// of the colliders has a body. This kinematic body lets the destroyer detect them without
		// being moved by physics.
		destroyer.AddComponent<Rigidbody2D>().isKinematic = true;
		// A 0.1-wide trigger at x = -24 that spans y -10 to 30.
		Box(destroyer, 0.1f, 40, 0, 10, true);
		destroyer.AddComponent<DestroyerController>();

		GameObject generator = new GameObject("EnemyGenerator");
		generator.transform.position = new Vector3(30, 0, 0);
		EnemyGeneratorController packs = generator.AddComponent<EnemyGeneratorController>();
		packs.lightningBoltTrap = Trap("LightningBoltTrap", 1);
		packs.lightningBoltTrapSmall = Trap("LightningBoltTrapSmall", 0.6f);
		packs.lightningBoltREDTrap = Trap("LightningBoltREDTrap", 1.4f);
		packs.groundEnemy = GroundEnemy("GroundEnemy", false, bulletRed, xplosion, sparks);
		// Only the big ground enemy gets its own bullet prefab, "BulletRedBig".
		packs.groundEnemyBig = GroundEnemy("GroundEnemyBig", true, Bullet("BulletRedBig"), xplosion, sparks);
		GameObject air = Robot("AirEnemy", 1, 1);
		Rigidbody2D airBody = air.AddComponent<Rigidbody2D>();
		// Kinematic, so the air enemy is not pulled down by gravity.
		airBody.isKinematic = true;
		Box(air, 1, 1, 0, 0, true);
		EnemyAirController airEnemy = air.AddComponent<EnemyAirController>();
		airEnemy.bullet = bulletRed;
		airEnemy.timeToShoot = 3;
		airEnemy.life = 6;
		airEnemy.kTimeToChangePosition = 4;
		airEnemy.xplosion = xplosion;
		airEnemy.sparks = sparks;
		packs.airEnemy = air;
		GameObject tesseract = Prefab("Tesseract");
		Box(tesseract, 1, 1, 0, 0, true);
		tesseract.AddComponent<TesseractBonusController>().sparks = sparks;
		packs.tesseract = tesseract;

		Canvas();
	}

	/// <summary>One model prefab per item field, on the head, back and weapon anchors.</summary>
	static void Dress(PlayerDressing dressing, Transform model)
	{
		dressing.head = Child("HeadAnchor", model, 0, 1.8f).transform;
		dressing.back = Child("BackAnchor", model, -0.3f, 1.3f).transform;
		dressing.weapon = Child("WeaponAnchor", model, 0.4f, 1.2f).transform;
		// GetFields with no flags lists only public fields. Each public GameObject field on
		// PlayerDressing gets its own new prefab, named for example "Model_" plus the field's
		// name.
		foreach (var field in typeof(PlayerDressing).GetFields())
			if (field.FieldType == typeof(GameObject)) field.SetValue(dressing, Prefab("Model_" + field.Name));
	}

	static void Canvas()
	{
		GameObject canvas = new GameObject("GamePlay_Canvas");
		GamePlayUIScript ui = canvas.AddComponent<GamePlayUIScript>();
		GameObject points = Child("CollectingPoints_Panel", canvas.transform);
		points.AddComponent<DeactivateMe>();
		// Each window panel gets one "Text" child. The four value labels that follow sit directly
		// on the points panel.
		foreach (string panel in new[] { "Title", "Content_EnemiesKilled", "Content_Distance", "Content_Bonus", "Content_Sum", "Content_MoneyEarned" })
			Label("Text", Child("CollectingPoints_Window_" + panel + "_Panel", points.transform).transform);
		foreach (string label in new[] { "EnemiesKilled_Text", "Distance_Text", "BonusExtra_Text", "Total_Text" })
			Label(label, points.transform);
		Btn("CollectingPoints_Window_Content_Back_Button", points.transform, ui.ExitGameFinishedButtonClick);
		foreach (string alert in new[] { "Text_Alert", "Text_Speed", "Text_Bonus" })
			Label(alert, canvas.transform).gameObject.AddComponent<Animator>();
		// The jump and fire pads sit at x = -500 and x = 500, both at y = -250.
		OnScreen("GamePlay_Jump_Button", canvas.transform, -500, ui.JumpButtonDown, ui.JumpButtonUp);
		OnScreen("GamePlay_Fire_Button", canvas.transform, 500, ui.FireButtonDown, ui.FireButtonUp);
		IconButton("GamePlay_Exit_Button", canvas.transform, ui.ExitButtonClick);
		GameObject life = Child("LifePanel", canvas.transform);
		life.AddComponent<Image>();
		life.AddComponent<LifePanelController>();
		// Nineteen life points, named LifePoint_1 to LifePoint_19.
		for (int n = 1; n <= 19; n++) Child("LifePoint_" + n, life.transform).AddComponent<Image>();
		Modal(canvas.transform);
	}

	static void OnScreen(string name, Transform canvas, float x, UnityAction down, UnityAction up)
	{
		// Uses PointerEvents instead of Button, so pressing and releasing are separate events with
		// their own listeners.
		GameObject button = new GameObject(name, typeof(RectTransform));
		button.transform.parent = canvas;
		button.transform.localPosition = new Vector3(x, -250, 0);
		button.AddComponent<Image>();
		PointerEvents pointer = button.AddComponent<PointerEvents>();
		pointer.down.AddListener(down);
		pointer.up.AddListener(up);
	}
}
