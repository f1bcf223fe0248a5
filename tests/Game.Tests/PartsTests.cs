/*
 * Covers parts that are not tied to one screen. It checks that the profile file saves and loads,
 * and that a damaged or foreign file is replaced by a fresh profile. It also exercises
 * SmoothRandom, CameraShake, the modal panel's behaviour, text scaling, animated coins, bolts and
 * footsteps, and AudioManager's single-copy sound.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// A serializable class with a field named like the profile's money, written into playerInfo.dat so
/// that the loader meets a type it does not expect.
/// </summary>
[Serializable]
class Intruder
{
	public int statsMoney = 999999;
}

public class PartsTests : GameTest
{
	[Fact]
	public void ProgressIsSavedAndLoadedOnTheNextStart()
	{
		Start();
		// No file exists before the first save. A fresh profile has no money, mission kinds 0, 1
		// and 5, and Feet Null owned and equipped, with Hermes not owned.
		Assert.False(File.Exists(Path.Combine(saveFolder, "playerInfo.dat")));
		Assert.Equal((0, 0, 1, 5, "Inventory_Shop_Feet_Null", 1, 0), (Save.statsMoney, Save.mission1Kind, Save.mission2Kind, Save.mission3Kind,
			Save.statsEquippedFeet, Save.statsItems["Inventory_Shop_Feet_Null"], Save.statsItems["Inventory_Shop_Feet_Hermes"]));

		(Save.statsMoney, Save.bestDistanceAchieved, Save.bestPuntuationAchieved) = (1234, 77, 55);
		(Save.mission1Kind, Save.mission1Progression, Save.mission3Kind, Save.mission3Progression) = (2, 5, 4, 9);
		(Save.gameMusicMute, Save.gameFxMute, Save.gameLanguage, Save.gameControls) = (0, 0, "es", 1);
		Save.statsItems["Inventory_Shop_Back_ShieldGen1"] = 1;
		Save.statsItems["Inventory_Shop_Weapon_PlasmaMK1"] = 1;
		Save.statsEquippedBack = "Inventory_Shop_Back_ShieldGen1";
		Save.Save();

		Restart();
		Assert.Equal((1234, 77, 55, 2, 5, 4, 9), (Save.statsMoney, Save.bestDistanceAchieved, Save.bestPuntuationAchieved,
			Save.mission1Kind, Save.mission1Progression, Save.mission3Kind, Save.mission3Progression));
		Assert.Equal((0, 0, "es", 1), (Save.gameMusicMute, Save.gameFxMute, Save.gameLanguage, Save.gameControls));
		Assert.Equal((1, 1, "Inventory_Shop_Back_ShieldGen1"), (Save.statsItems["Inventory_Shop_Back_ShieldGen1"],
			Save.statsItems["Inventory_Shop_Weapon_PlasmaMK1"], Save.statsEquippedBack));
		// The reloaded profile still has 26 items. The money is also mirrored in PlayerPrefs, and
		// the Spanish language shows on the menu.
		Assert.Equal(26, Save.statsItems.Count);
		Assert.Equal("1234", PlayerPrefs.GetString("statsMoney"));
		Assert.Equal("Jugar", TextOf("MainMenu_Start_Button"));
	}

	[Fact]
	public void ADamagedOrForeignSaveFileGivesAFreshProfileThatTheNextSaveWritesOver()
	{
		string path = Path.Combine(saveFolder, "playerInfo.dat");
		Start();
		Save.Save();
		byte[] saved = File.ReadAllBytes(path);
		// The file is cut to half its bytes. Loading it gives a fresh profile, with no money and
		// all 26 items, and the next save writes over it, so 55 comes back.
		File.WriteAllBytes(path, saved.Take(saved.Length / 2).ToArray());
		Restart();
		Assert.Equal((0, 26), (Save.statsMoney, Save.statsItems.Count));
		Save.statsMoney = 55;
		Save.Save();
		Restart();
		Assert.Equal(55, Save.statsMoney);

		using (FileStream file = File.Create(path))
			new BinaryFormatter().Serialize(file, new Intruder());
		StringWriter output = new StringWriter();
		TextWriter stdout = Console.Out;
		// Console output is captured to read the loader's message. It is restored in finally so
		// that a failing Restart cannot leave it redirected.
		Console.SetOut(output);
		try { Restart(); }
		finally { Console.SetOut(stdout); }
		Assert.Contains("Unexpected type in save file: Intruder", output.ToString());
		Assert.Equal((0, 26), (Save.statsMoney, Save.statsItems.Count));
	}

	[Fact]
	public void SmoothRandomChangesSmoothlyWithTime()
	{
		Start();
		Vector3 first = SmoothRandom.GetVector3(100);
		float value = SmoothRandom.Get(1000), largestStep = 0;
		Vector3 last = first;
		// Over 1800 frames, no single frame may move the value more than 0.2, yet in total it must
		// drift more than 0.2. Get(1000) must also change over the same time.
		for (int i = 0; i < 1800; i++)
		{
			Host.Frame();
			Vector3 now = SmoothRandom.GetVector3(100);
			largestStep = Math.Max(largestStep, (now - last).magnitude);
			last = now;
		}
		Assert.True(largestStep < 0.2f, "step " + largestStep);
		Assert.True((last - first).magnitude > 0.2f);
		Assert.NotEqual(value, SmoothRandom.Get(1000));
	}

	[Fact]
	public void CameraShakeJittersAroundItsRestPositionThenReturns()
	{
		Start();
		GameObject rig = new GameObject("Rig");
		// The rest position is set before the component is added. The shake may move the rig at
		// most 1 from that position, and one second later the rig must be exactly back on it.
		rig.transform.localPosition = new Vector3(1, 2, 3);
		rig.SetActive(false);
		CameraShake shake = rig.AddComponent<CameraShake>();
		rig.SetActive(true);
		Host.Frame();
		shake.Shake(0.5f, 1f, 1f);
		Host.Frame();
		Vector3 offset = rig.transform.localPosition - new Vector3(1, 2, 3);
		Assert.True(offset.magnitude > 0 && offset.magnitude <= 1f);
		Host.Run(1);
		Assert.Equal(new Vector3(1, 2, 3), rig.transform.localPosition);
	}

	[Fact]
	public void InterfacePartsBringToFrontHideAndScaleText()
	{
		Start();
		// Integer arithmetic: 40 * 1280 = 51200, and 51200 / 800 = 64.
		Assert.Equal(40 * 1280 / 800, Find("MainMenu_Title_Text").GetComponent<Text>().fontSize);

		// Options is loaded without Start's first frame, so the modal window can be seen before
		// that frame hides it.
		Host.Reset();
		Application.persistentDataPath = saveFolder;
		Host.LoadScene("Options");
		Assert.NotNull(Find("ModalPanel_Window"));
		Host.Frame();
		Assert.Null(Find("ModalPanel_Window"));
		Play("click Options_About_Button");
		Transform window = Find("ModalPanel_Window").transform;
		// The index of the About window among its siblings must be the last one, meaning it was
		// brought to the front.
		Assert.Equal(window.parent.childCount - 1, Enumerable.Range(0, window.parent.childCount).Single(i => window.parent.GetChild(i) == window));
	}

	[Fact]
	public void AnimatedPartsTurnStepAndFlyToTheBucket()
	{
		Start("Missions");
		MissionsUIScript missions = Find("EventSystem").GetComponent<MissionsUIScript>();
		missions.CreateCoins(Find("SmokeXplosion1").transform.position, 1);
		GameObject coin = Find("Coin(Clone)");
		Host.Frame();
		float turn = coin.transform.eulerAngles.z;
		Host.Frame();
		// The coin turns by the same step each frame, between 1 and 5 degrees. Within a second it
		// grows above scale 1, and within five it is destroyed.
		Assert.Equal(2 * turn, coin.transform.eulerAngles.z, 3);
		Assert.InRange(turn, 1f, 5f);
		Host.Run(1);
		Assert.True(coin.transform.localScale.x > 1);
		Host.Run(4);
		Assert.True(coin == null);

		Restart("GamePlay");
		Assert.Equal(new Vector3(7, 6, -60), AudioManager.instance.transform.position);
		GameObject bolt = (GameObject)UnityEngine.Object.Instantiate(Find("EnemyGenerator").GetComponent<EnemyGeneratorController>().lightningBoltTrap, new Vector3(0, 50, 0), Quaternion.identity);
		Host.Frame();
		Host.Frame();
		// After two frames the bolt is expected to stand at 10 degrees.
		Assert.Equal(10f, bolt.transform.eulerAngles.z, 3);

		Animator zoe = Find("Zoe").GetComponent<Animator>();
		// Each footstep event flips the LeftFoot flag: a right step sets it and a left step clears
		// it.
		Find("Zoe").SendMessage("RightFoot", new AnimationEvent());
		Assert.True(zoe.GetBool("LeftFoot"));
		Find("Zoe").SendMessage("LeftFoot", new AnimationEvent());
		Assert.False(zoe.GetBool("LeftFoot"));
	}

	[Fact]
	public void OnlyOneCopyOfASoundPlaysThroughPlayOnlyOneSfx()
	{
		Start();
		int Copies() { return Host.SceneObjects().Count(go => go.name == "SFX: sfx_Money"); }
		// A second PlayOnlyOneSfx call adds nothing while a copy still plays, but PlaySfx does add
		// one. Both copies are gone after 0.3 s, after which PlayOnlyOneSfx plays again.
		AudioManager.instance.PlayOnlyOneSfx(eSfx.uiMoney);
		AudioManager.instance.PlayOnlyOneSfx(eSfx.uiMoney);
		Assert.Equal(1, Copies());
		AudioManager.instance.PlaySfx(eSfx.uiMoney);
		Assert.Equal(2, Copies());
		Host.Run(0.3f);
		Assert.Equal(0, Copies());
		AudioManager.instance.PlayOnlyOneSfx(eSfx.uiMoney);
		Assert.Equal(1, Copies());
	}
}
