/*
 * Checks the Missions screen. A completed mission in slot 2 pays its prize, plays its coin and
 * flash effects and is replaced by a new kind, while an incomplete one leaves everything as it
 * was. It also checks that generating missions never gives two slots the same kind. OpenMissions
 * sets slot 2 to kind 2 with progress 6 or 4 and money 50, saves, and restarts into Missions, so
 * the screen reads the profile as it loads.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MissionsTests : GameTest
{
	/// <summary>
	/// A profile whose second mission, kill 6 flying robots, is complete or not, then the Missions screen.
	/// Its prize, 80, is no other kind's, so the prize collected can only be the completed mission's.
	/// </summary>
	void OpenMissions(bool completed)
	{
		Start();
		Save.statsMoney = 50;
		Save.mission2Kind = 2;
		Save.mission2Progression = completed ? 6 : 4;
		Save.Save();
		Restart("Missions");
	}

	/// <summary>
	/// The number of coin clones currently in the scene.
	/// </summary>
	static int Coins { get { return Host.SceneObjects().Count(go => go.name == "Coin(Clone)"); } }

	[Fact]
	public void ACompletedMissionIsCollectedAndReplaced()
	{
		OpenMissions(true);
		Assert.Equal("Kill 6 flying robots\n( 6 / 6 )", TextOf("Missions_Panel_2"));
		Assert.Equal("80", Find("Missions_Panel_2").transform.Find("TextPrize").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal("IconKill", Find("Missions_Panel_2").GetComponentsInChildren<UnityEngine.UI.Image>()[1].sprite.name);
		Assert.Equal("50", TextOf("Missions_Money_Panel"));

		// The timeline checked: by 0.6 s the money is 50 + 80 = 130 and the progress is reset; by
		// 1.1 s eight coins fly; by 5.1 s the label reads 130 and the slot shows a new mission; by
		// 7.1 s the coins are gone.
		Play("wait 0.6");
		Assert.Equal(130, Save.statsMoney);
		Assert.Equal(0, Save.mission2Progression);
		Assert.Contains("Flash", Find("ExtraText2").GetComponent<Animator>().triggers);
		Play("wait 0.5");
		Assert.Equal(8, Coins);
		Assert.True(Find("Missions_Panel_2").transform.Find("Particles").GetComponent<ParticleSystem>().isPlaying);

		Play("wait 4");
		Assert.Equal("130", TextOf("Missions_Money_Panel"));
		// The replacement kind must differ from the kinds in the other two slots.
		Assert.NotEqual(Save.mission1Kind, Save.mission2Kind);
		Assert.NotEqual(Save.mission3Kind, Save.mission2Kind);
		Mission fresh = Constants._instance.getMission(Save.mission2Kind);
		Assert.EndsWith("\n( 0 / " + fresh.getValue() + " )", TextOf("Missions_Panel_2"));
		Assert.Contains("Return", Find("Missions_Panel_2").GetComponent<Animator>().triggers);
		Play("wait 2");
		Assert.Equal(0, Coins);

		int kind = Save.mission2Kind;
		// The new kind, the money and the reset progress must all come back after a restart.
		Restart("Missions");
		Assert.Equal((130, kind, 0), (Save.statsMoney, Save.mission2Kind, Save.mission2Progression));
		Play("click Missions_Exit_Button", "wait 1");
		Assert.Equal("Inventory", Host.SceneName);
	}

	[Fact]
	public void AScreenWithNoCompletedMissionChangesNothing()
	{
		OpenMissions(false);
		Play("wait 5");
		Assert.Equal((50, 2, 4), (Save.statsMoney, Save.mission2Kind, Save.mission2Progression));
		Assert.Equal("50", TextOf("Missions_Money_Panel"));
		Assert.Equal(0, Coins);
	}

	[Fact]
	public void NewMissionsNeverRepeatAKindHeldByAnotherSlot()
	{
		Start();
		// Sixty calls cycle through slots 1, 2, 3, 1 and so on, and after each one the three kinds
		// must still be distinct.
		for (int i = 0; i < 60; i++)
		{
			MissionManager._instance.GenerateMision(1 + i % 3);
			Assert.Equal(3, new[] { Save.mission1Kind, Save.mission2Kind, Save.mission3Kind }.Distinct().Count());
		}
	}
}
