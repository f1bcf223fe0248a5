/*
 * Drives the Inventory screen the way a player reaches it, from the main menu's Play button, and
 * checks its labels, its four shop sections, buying through the modal question, equipping, and the
 * GO and Missions buttons. OpenInventory seeds the profile with the given money, a best distance
 * of 321 and an owned, equipped PlasmaMK3 before saving, so the screen shows one bought item
 * beyond the defaults. Several tests then restart straight into Inventory to check what the save
 * kept.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class InventoryTests : GameTest
{
	/// <summary>
	/// A head item that starts unowned and costs 400 c. in these tests.
	/// </summary>
	const string T2 = "Inventory_Shop_Head_T2";

	/// <summary>A saved profile with that much money, then the Inventory as Play reaches it.</summary>
	void OpenInventory(int money)
	{
		Start();
		Save.statsMoney = money;
		Save.bestDistanceAchieved = 321;
		Save.statsItems["Inventory_Shop_Weapon_PlasmaMK3"] = 1;
		Save.statsEquippedWeapon = "Inventory_Shop_Weapon_PlasmaMK3";
		Save.Save();
		// The wait of one second lets the scene change to Inventory finish before the tests look
		// up its objects.
		Play("click MainMenu_Start_Button", "wait 1");
	}

	/// <summary>
	/// Alpha of the item's equipped mark: 1 when it is equipped, 0 when it is not.
	/// </summary>
	static float MarkOf(string item) { return Find(item + "_Equiped_Panel").GetComponent<Image>().color.a; }

	[Fact]
	public void InventoryShowsMoneyItemsPricesOwnershipAndMarks()
	{
		OpenInventory(5000);
		// Every section is opened first, because an unopened section's item buttons do not exist
		// for Find.
		Play("click Inventory_Head_Button", "click Inventory_Back_Button", "click Inventory_Weapon_Button", "click Inventory_Feet_Button");
		Assert.Equal("5000 c.", TextOf("Inventory_Money_Panel"));
		Assert.Equal("321", Find("Inventory_BestDistance_Panel").transform.Find("Text").GetComponent<Text>().text);
		Assert.Equal("Visor T2\nA light visor.", TextOf(T2 + "_Button"));
		Assert.Equal("Buy\n400 c.", TextOf(T2 + "_Button_Buy"));
		// No active text may be empty, except the ones inside the modal window.
		Assert.DoesNotContain(Host.SceneObjects().Where(go => go.activeInHierarchy).Select(go => go.GetComponent<Text>()),
			text => text != null && string.IsNullOrEmpty(text.text) && text.transform.parent.name != "ModalPanel_Window");

		Button owned = Find("Inventory_Shop_Weapon_PlasmaMK3_Button").GetComponent<Button>();
		Assert.True(owned.interactable);
		Assert.All(owned.GetComponentsInChildren<Image>(), image => Assert.Equal("Default", image.material.name));
		// Owned items and the default Null items have no Buy button, and an unowned item's own
		// button is not clickable.
		Assert.Null(Find("Inventory_Shop_Weapon_PlasmaMK3_Button_Buy"));
		Assert.Null(Find("Inventory_Shop_Feet_Null_Button_Buy"));
		Assert.False(Find(T2 + "_Button").GetComponent<Button>().interactable);
		Assert.Equal(1f, MarkOf("Inventory_Shop_Weapon_PlasmaMK3"));
		Assert.Equal(0f, MarkOf("Inventory_Shop_Weapon_Null"));
		// Feet Null carries the mark because it is the default feet item and nothing replaced it.
		Assert.Equal(1f, MarkOf("Inventory_Shop_Feet_Null"));
	}

	[Fact]
	public void ShopSectionsOpenAndCloseHidesThemAll()
	{
		OpenInventory(0);
		string[] slots = { "Head", "Back", "Weapon", "Feet" };
		// No section exists until its button is pressed. Opened sections stay open, and the feet
		// section's Close button removes all four at once.
		Assert.All(slots, slot => Assert.Null(Find("Inventory_" + slot + "_Shop_Panel")));
		foreach (string slot in slots)
		{
			Play("click Inventory_" + slot + "_Button");
			Assert.NotNull(Find("Inventory_" + slot + "_Shop_Panel"));
		}
		Play("click Inventory_Shop_Feet_Close_Button");
		Assert.All(slots, slot => Assert.Null(Find("Inventory_" + slot + "_Shop_Panel")));
	}

	[Fact]
	public void BuyingAsksTakesThePriceAndUnlocksTheItem()
	{
		OpenInventory(500);
		// With 500 c., T3 is refused with a single-button message, while T2 at 400 gets a yes/no
		// question.
		Play("click Inventory_Head_Button", "click Inventory_Shop_Head_T3_Button_Buy");
		Assert.Equal("You do not have enough money for this item.", TextOf("ModalPanel_Question"));
		Assert.Null(Find("ModalPanel_Button2"));
		Play("click ModalPanel_Button1");

		Play("click " + T2 + "_Button_Buy");
		Assert.Equal("Spend 400 c. on Visor T2?", TextOf("ModalPanel_Question"));
		// Button2 declines: the money, the item count and the Buy button are unchanged. Button1
		// then accepts, 500 - 400 = 100.
		Play("click ModalPanel_Button2");
		Assert.Equal(500, Save.statsMoney);
		Assert.Equal(0, Save.statsItems[T2]);
		Assert.NotNull(Find(T2 + "_Button_Buy"));

		Play("click " + T2 + "_Button_Buy", "click ModalPanel_Button1");
		Assert.Equal(100, Save.statsMoney);
		Assert.Equal("100 c.", TextOf("Inventory_Money_Panel"));
		Assert.Null(Find(T2 + "_Button_Buy"));
		Assert.True(Find(T2 + "_Button").GetComponent<Button>().interactable);

		Restart("Inventory");
		Assert.Equal((100, 1), (Save.statsMoney, Save.statsItems[T2]));
	}

	[Fact]
	public void EquippingMovesTheMarkSavesAndReloads()
	{
		OpenInventory(500);
		// Equipping blocks input for a moment. A click during the block only prints "input is
		// blocked", so the mark stays on T2.
		Play("click Inventory_Head_Button", "click " + T2 + "_Button_Buy", "click ModalPanel_Button1", "click " + T2 + "_Button");
		Assert.NotNull(Find("blockInput"));
		Assert.Equal(1f, MarkOf(T2));
		Assert.Equal(0f, MarkOf("Inventory_Shop_Head_Null"));
		Assert.Contains("input is blocked", Play("click Inventory_Shop_Head_Null_Button"));
		Play("wait 1", "click Inventory_Head_Button");
		Assert.Null(Find("blockInput"));
		Assert.Equal(1f, MarkOf(T2));
		Assert.Equal(0f, MarkOf("Inventory_Shop_Head_Null"));

		Restart("Inventory");
		Assert.Equal(T2, Save.statsEquippedHead);
	}

	[Fact]
	public void GoPassesThroughTheLoadingSceneToTheRunAndMissionsOpens()
	{
		OpenInventory(0);
		Play("click Inventory_GO_Button");
		Assert.Equal("GamePlay", Save.nextSceneName);
		// Sixty frames are run and the scene names are kept in the order they first appear, so the
		// run must pass through SceneLoad between Inventory and GamePlay.
		string[] scenes = Enumerable.Range(0, 60).Select(_ => { Host.Frame(); return Host.SceneName; }).Distinct().ToArray();
		Assert.Equal(new[] { "Inventory", "SceneLoad", "GamePlay" }, scenes);

		Restart("Inventory");
		Play("click Inventory_Mission_Button", "wait 1");
		Assert.Equal("Missions", Host.SceneName);
	}
}
