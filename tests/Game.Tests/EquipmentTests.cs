/*
 * Checks how the equipment saved in the profile changes a run: feet set the running speed and jump
 * height, each weapon fires its own set of bullets, the back slot can add a shield, a drone or a
 * nano pack, and the chosen models are hung on the character. StartRun writes the equipment into
 * the profile, saves it and restarts the program straight into GamePlay. It then clears the
 * enemies and traps so that only the shots a test makes itself can reach the player. Player and
 * Runner look the player up on every use, because each restart builds a new scene.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class EquipmentTests : GameTest
{
	static GameObject Player { get { return Find("Player"); } }
	static PlayerController Runner { get { return Player.GetComponent<PlayerController>(); } }

	/// <summary>
	/// Saves those items as equipped (slot read from the name) and the Null item in the other
	/// slots, then starts a run with no enemies in it.
	/// </summary>
	void StartRun(params string[] items)
	{
		Start();
		// The four Null items are written before the requested ones, so a requested item
		// overwrites its slot's Null and an empty call leaves every slot Null. Index 15 is the
		// first letter after the 15-character prefix "Inventory_Shop_", giving H, B, W or F; F and
		// any other letter fall to the feet slot.
		foreach (string item in new[] { "Inventory_Shop_Head_Null", "Inventory_Shop_Back_Null", "Inventory_Shop_Weapon_Null", "Inventory_Shop_Feet_Null" }.Concat(items))
			switch (item[15])
			{
				case 'H': Save.statsEquippedHead = item; break;
				case 'B': Save.statsEquippedBack = item; break;
				case 'W': Save.statsEquippedWeapon = item; break;
				default: Save.statsEquippedFeet = item; break;
			}
		// Restart resets the host and the profile is read back from the save folder, so the
		// equipment must be on disk before it.
		Save.Save();
		Restart("GamePlay");
		// Turning off the generator stops new enemies, and the next line removes the ones already
		// placed. The frame after that lets the scene settle before the test acts.
		Find("EnemyGenerator").SetActive(false);
		foreach (GameObject enemy in Host.SceneObjects().Where(go => go.tag == "Enemy" || go.tag == "Trap")) Object.Destroy(enemy);
		Host.Frame();
	}

	static void Fire() { Play("down GamePlay_Fire_Button", "up GamePlay_Fire_Button"); }

	/// <summary>
	/// The Shooter object is never placed in the level; it exists only to be the bullet's
	/// enemy-tagged creator. The bullet starts 2 units ahead of the player and 1 up, moving left at
	/// 15 units a second, so it arrives in about 0.13 s, within the 0.3 s the tests wait.
	/// </summary>
	static void EnemyShot(int damage)
	{
		GameObject enemy = new GameObject("Shooter");
		enemy.tag = "Enemy";
		GameObject shot = (GameObject)Object.Instantiate(Runner.bulletRed, Player.transform.position + new Vector3(2, 1, 0), Quaternion.identity);
		shot.GetComponent<BulletController>().SetBullet(new Vector2(-15, 0), damage, enemy);
	}

	[Fact]
	public void FeetSetRunningSpeedAndJump()
	{
		// Each feet item adds two entries, first the horizontal velocity after 1.5 s and then the
		// highest y over 60 frames after a jump. Indexes 0, 2 and 4 are therefore the speeds of
		// Null, Speedy and What, and 1, 3 and 5 their jump heights.
		var peaks = new List<float>();
		foreach (string feet in new[] { "Inventory_Shop_Feet_Null", "Inventory_Shop_Feet_Speedy", "Inventory_Shop_Feet_What" })
		{
			StartRun(feet);
			Host.Run(1.5f);
			peaks.Add(Player.GetComponent<Rigidbody2D>().velocity.x);
			Play("press Jump", "release Jump");
			float top = 0;
			for (int i = 0; i < 60; i++) { Host.Frame(); top = System.Math.Max(top, Player.transform.position.y); }
			peaks.Add(top);
		}
		// The expected speeds are 5.85 for Null, 8.45 for Speedy and 6.5 for What, and What's jump
		// must rise over 1.5 times as high as Null's.
		Assert.Equal(6.5f * 0.9f, peaks[0], 3);
		Assert.Equal(6.5f * 1.3f, peaks[2], 3);
		Assert.Equal(6.5f, peaks[4], 3);
		Assert.True(peaks[5] > peaks[1] * 1.5f);
	}

	[Fact]
	public void EachWeaponFiresItsShots()
	{
		StartRun();
		var expected = new Dictionary<string, string>
		{
			{ "Null", "BulletIntenseBlue:1" }, { "PlasmaMK1", "BulletBlue:1" }, { "PlasmaMK2", "BulletGreen:2" },
			{ "PlasmaMK3", "BulletYellow:3" }, { "PlasmaMK4", "BulletGreen:2,BulletGreen:2" },
			{ "PlasmaMK5", "BulletGreen:2,BulletGreen:2,BulletGreen:2" },
			{ "PlasmaMK6", "BulletBlue:1,BulletBlue:1,BulletGreen:2,BulletGreen:2,BulletGreen:2" },
		};
		foreach (var weapon in expected)
		{
			// The snapshot lets the count include only the bullets this weapon fires. The weapon
			// is changed on the live profile without a restart, and the next shot is expected to
			// use it.
			HashSet<GameObject> before = Host.SceneObjects().ToHashSet();
			Save.statsEquippedWeapon = "Inventory_Shop_Weapon_" + weapon.Key;
			Fire();
			Host.Run(0.5f);
			var shots = Host.SceneObjects().Where(go => go.tag == "Bullet" && !before.Contains(go)).Select(go => go.GetComponent<BulletController>()).ToList();
			Assert.All(shots, shot => Assert.Equal(Player, shot.creator));
			// The name:damage pairs are sorted, so the order in which a weapon spawns its bullets
			// does not matter; the expected strings are already in sorted order.
			Assert.Equal(weapon.Value, string.Join(",", shots.Select(s => s.name.Replace("(Clone)", "") + ":" + s.damage).OrderBy(s => s)));
			// PlasmaMK6's five shots fan out, with vertical speeds of -10, 0, 0, 0 and 10.
			if (weapon.Key == "PlasmaMK6")
				Assert.Equal(new[] { -10f, 0f, 0f, 0f, 10f }, shots.Select(s => s.GetComponent<Rigidbody2D>().velocity.y).OrderBy(y => y));
		}
	}

	[Fact]
	public void TheShieldAbsorbsBulletsOnlyWhenEquipped()
	{
		StartRun("Inventory_Shop_Back_ShieldGen1");
		Host.Run(1.2f);
		Material shield = Find("EnergyShield").GetComponent<MeshRenderer>().sharedMaterial;
		// Before any hit the shield's colour alpha is 0. After the 3-damage shot, life stays at
		// 20, the alpha rises above 0.5 and the shield sits 1.1 above the player.
		Assert.Equal(0f, shield.GetVector("_Color").w);
		EnemyShot(3);
		Host.Run(0.3f);
		Assert.Equal(20, Runner.life);
		Assert.True(shield.GetVector("_Color").w > 0.5f);
		Assert.Equal(Player.transform.position.y + 1.1f, Find("EnergyShield").transform.position.y, 3);

		// With no back item there is no EnergyShield at all, and the same shot takes life from 20
		// to 17.
		StartRun();
		Assert.Null(Find("EnergyShield"));
		EnemyShot(3);
		Host.Run(0.3f);
		Assert.Equal(17, Runner.life);
	}

	[Fact]
	public void TheDroneFollowsFiresWithThePlayerAndNeverHurtsIt()
	{
		StartRun("Inventory_Shop_Back_Drone1");
		GameObject drone = Find("Drone");
		Host.Run(2);
		// The drone must stay within 1.5 of a point 1.5 behind the player. Fire must make it shoot
		// exactly one bullet of damage 4 in the same step.
		Assert.Equal(Player.transform.position.x - 1.5f, drone.transform.position.x, 1.5f);
		Fire();
		BulletController shot = Host.SceneObjects().Select(go => go.GetComponent<BulletController>()).Single(b => b != null && b.creator == drone);
		Assert.Equal(4, shot.damage);
		// The drone's bullet is stopped and placed on the player's chest, and after 0.2 s it must
		// still have done no damage.
		shot.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		shot.transform.position = Player.transform.position + new Vector3(0, 1, 0);
		Host.Run(0.2f);
		Assert.Equal(20, Runner.life);

		StartRun();
		Assert.Null(Find("Drone"));
		Fire();
		Assert.DoesNotContain(Host.SceneObjects(), go => go.GetComponent<BulletController>()?.damage == 4);
	}

	[Fact]
	public void TheNanoPackGivesBackALifeEveryTwoSecondsUpToTwenty()
	{
		// Both passes take one 3-damage hit, from 20 to 17. In 10 s the nano pack restores all
		// three points and then holds at 20, while without it life stays at 17. LifePoint_19's
		// alpha shows the difference.
		foreach (bool nano in new[] { true, false })
		{
			if (nano) StartRun("Inventory_Shop_Back_Nano1"); else StartRun();
			EnemyShot(3);
			Host.Run(0.3f);
			Assert.Equal(17, Runner.life);
			Host.Run(10);
			Assert.Equal(nano ? 20 : 17, Runner.life);
			Assert.Equal(nano ? 1f : 0f, Find("LifePoint_19").GetComponent<UnityEngine.UI.Image>().color.a, 2);
		}
	}

	[Fact]
	public void TheDressingShowsTheEquippedModels()
	{
		StartRun("Inventory_Shop_Head_VR", "Inventory_Shop_Weapon_PlasmaMK3", "Inventory_Shop_Back_Drone1");
		// ModelOn gives the first child under an anchor of the Zoe model as its name@offset, and a
		// zero offset means the model sits exactly on its anchor. With PlasmaMK3 equipped, the
		// weapon anchor is expected to hold the PlasmaMK4 model.
		string ModelOn(string anchor) { Transform a = Player.transform.Find("Zoe").Find(anchor); return a.GetChild(0).name + "@" + (a.GetChild(0).position - a.position); }
		Assert.Equal("Model_Inventory_Shop_Head_VR(Clone)@" + Vector3.zero, ModelOn("HeadAnchor"));
		Assert.Equal("Model_Inventory_Shop_Weapon_PlasmaMK4(Clone)@" + Vector3.zero, ModelOn("WeaponAnchor"));
		Assert.Equal("Model_Inventory_Shop_Back_Drone1(Clone)@" + Vector3.zero, ModelOn("BackAnchor"));

		// With all slots Null, the head anchor is expected to hold the T1 model and the back
		// anchor the Null model.
		StartRun();
		Assert.Equal("Model_Inventory_Shop_Head_T1(Clone)@" + Vector3.zero, ModelOn("HeadAnchor"));
		Assert.Equal("Model_Inventory_Shop_Back_Null(Clone)@" + Vector3.zero, ModelOn("BackAnchor"));
	}
}
