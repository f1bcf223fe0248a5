/*
 * Plays GamePlay runs and checks level building, enemy packs, damage, pickups, the end-of-run
 * tally, pausing, and the control buttons. The helpers find the player, its controller and the
 * enemy generator anew on each use. Tagged lists the active objects that carry a tag, Spawn
 * instantiates a prefab at a position, and Chest, one unit above the player's position, is where
 * tests put the bullets and traps that must hit it. Tests that need saved values set them, save
 * and restart into GamePlay.
 */
using System.Collections.Generic;
using System.Linq;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RunTests : GameTest
{
	static GameObject Player { get { return Find("Player"); } }
	static PlayerController Runner { get { return Player.GetComponent<PlayerController>(); } }
	static EnemyGeneratorController Generator { get { return Find("EnemyGenerator").GetComponent<EnemyGeneratorController>(); } }
	/// <summary>
	/// Inactive objects are left out, so pieces or bullets that are switched off do not count.
	/// </summary>
	static List<GameObject> Tagged(string tag) { return Host.SceneObjects().Where(go => go.tag == tag && go.activeInHierarchy).ToList(); }

	static GameObject Spawn(GameObject prefab, Vector3 at) { return (GameObject)Object.Instantiate(prefab, at, Quaternion.identity); }
	static Vector3 Chest { get { return Player.transform.position + new Vector3(0, 1, 0); } }

	[Fact]
	public void ARunBuildsTheLevelMeetsEnemiesAndEndsWithTheTally()
	{
		Start("GamePlay");
		Assert.Null(Find("CollectingPoints_Panel"));
		// Up to 600 steps of 0.2 s, 120 s of play. Each step taps fire and holds jump during 6 of
		// every 40 steps, and the loop stops once the tally panel appears.
		for (int step = 0; step < 600 && Find("CollectingPoints_Panel") == null; step++)
			Play("down GamePlay_Fire_Button", "up GamePlay_Fire_Button", step % 40 < 6 ? "press Jump" : "release Jump", "wait 0.2");
		Assert.NotNull(Find("CollectingPoints_Panel"));
		Assert.True(Player.transform.position.x > 100);
		Assert.True(Runner.life <= 0);
		Assert.True(Save.gameplayGroundEnemiesKilled + Save.gameplayFliyingEnemiesKilled > 0);
		// The count of ground enemies killed is expected to equal mission 2's progress in this
		// default profile.
		Assert.Equal(Save.gameplayGroundEnemiesKilled, Save.mission2Progression);
		Assert.True(Save.mission1Progression > 0);
		// The first Image found under LifePanel is skipped, and every later life point must be
		// fully transparent.
		Assert.All(Find("LifePanel").GetComponentsInChildren<Image>().Skip(1), point => Assert.Equal(0f, point.color.a));
		Assert.True(Tagged("RandomScenario").Count + Tagged("TransitionScenario").Count <= 6);
		// The distance shown is the player's x truncated to a whole number.
		Assert.Equal(((int)Player.transform.position.x).ToString(), TextOf("CollectingPoints_Window_Content_Distance_Panel"));
	}

	[Fact]
	public void TrapsCostTwoBulletsTheirDamageAndNoSecondHitInsideThreeQuartersOfASecond()
	{
		Start("GamePlay");
		Host.Run(0.5f);
		// A bolt at the chest costs 2, from 20 to 18, and that point turns red while point 17
		// stays full. A second bolt inside the next half second does no harm.
		Spawn(Generator.lightningBoltTrap, Chest);
		Host.Frame();
		Assert.Equal(18, Runner.life);
		Spawn(Generator.lightningBoltTrap, Chest);
		Color hurt = Find("LifePoint_18").GetComponent<Image>().color;
		Assert.True(hurt.r > 0.9f && hurt.g < 0.5f && Find("LifePoint_17").GetComponent<Image>().color.g == 1f);
		Host.Run(0.5f);
		Assert.Equal(18, Runner.life);

		// By now more than 0.75 s has passed since the first bolt, so an enemy bullet of 3 costs
		// its full damage, from 18 to 15. The big enemy far ahead is only the bullet's creator.
		Host.Run(0.3f);
		GameObject enemy = Spawn(Generator.groundEnemyBig, Player.transform.position + new Vector3(40, 0, 0));
		GameObject shot = Spawn(Runner.bulletRed, Chest + new Vector3(1, 0, 0));
		shot.GetComponent<BulletController>().SetBullet(new Vector2(-15, 0), 3, enemy);
		Host.Run(0.2f);
		Assert.Equal(15, Runner.life);

		Host.Run(1f);
		// Touching a ground enemy costs 1, from 15 to 14, and does not count it as killed.
		Spawn(Generator.groundEnemy, Player.transform.position + new Vector3(1, 0, 0));
		Host.Frame();
		Assert.Equal(14, Runner.life);
		Assert.Equal(0, Save.gameplayGroundEnemiesKilled);
	}

	[Fact]
	public void APackPlacesItsEnemiesAtTheirOffsetsAheadOfTheGenerator()
	{
		Start("GamePlay");
		JSONNode sets = JSON.Parse(Resources.Load<TextAsset>("Json/EnemySets/sets").text);
		for (int pack = 0; pack < 8; pack++)
		{
			HashSet<GameObject> before = Host.SceneObjects().ToHashSet();
			float from = Generator.transform.position.x;
			Generator.GenerateEnemyPack();
			Vector3 at = Generator.transform.position;
			string placed = string.Join(";", Host.SceneObjects().Where(go => !before.Contains(go) && go.transform.parent == null)
				.Select(go => go.name.Replace("(Clone)", "") + (go.transform.position - at)));
			// A pack must match some set in the JSON: the generator must have moved by that set's
			// length, and the new root objects must list, in order, the set's enemy names with
			// their offsets from the generator. Both sides print the offsets with Vector3's own
			// text form.
			bool matches = Enumerable.Range(0, sets.Count).Any(i => float.Parse(sets[i]["length"]) == at.x - from
				&& placed == string.Join(";", Enumerable.Range(0, sets[i]["enemies"].Count).Select(j => sets[i]["enemies"][j])
					.Select(e => (string)e["name"] + new Vector3(float.Parse(e["position"]["x"]), float.Parse(e["position"]["y"]), float.Parse(e["position"]["z"])))));
			Assert.True(matches, placed);
		}
	}

	[Fact]
	public void APieceEnteredRemovesTheOneBeforeAndAsksForTheNext()
	{
		Start("GamePlay");
		// Two frames are run after each move before checking. Moving from 40 to 49 enters the next
		// piece, which removes the earlier piece, keeps the piece count, and moves Creator 16
		// further on.
		Player.transform.position = new Vector3(40, 0, 0);
		Host.Frame();
		Host.Frame();
		DestroyerController destroyer = Find("Destroyer").GetComponent<DestroyerController>();
		GameObject first = destroyer.lastPart;
		Assert.NotNull(first);
		int pieces = Tagged("RandomScenario").Count;
		float end = Find("Creator").transform.position.x;

		Player.transform.position = new Vector3(49, 0, 0);
		Host.Frame();
		Host.Frame();
		Assert.True(first == null);
		Assert.NotNull(destroyer.lastPart);
		Assert.Equal(pieces, Tagged("RandomScenario").Count);
		Assert.Equal(end + 16, Find("Creator").transform.position.x);
	}

	[Fact]
	public void TransitionsComeAfterFiveRandomPiecesAndKeepTheGroundUnderThePath()
	{
		Start("GamePlay");
		// Forty notifications of a destroyed 16-unit piece build the level without running it. At
		// least six transitions must be present, some mirrored with a negative x scale and some
		// not.
		for (int i = 0; i < 40; i++) NotificationCenter.DefaultCenter().PostNotification(null, "ScenarioDestroyed", 16);
		List<GameObject> transitions = Tagged("TransitionScenario");
		Assert.True(transitions.Count >= 6);
		Assert.Contains(transitions, t => t.transform.localScale.x < 0);
		Assert.Contains(transitions, t => t.transform.localScale.x > 0);
		int ground = 1 << LayerMask.NameToLayer("Ground");
		// Every 0.5 units from -7 up to 9 short of Creator, a short vertical linecast across y 0
		// must hit the Ground layer.
		for (float x = -7; x < Find("Creator").transform.position.x - 9; x += 0.5f)
			Assert.True(Physics2D.Linecast(new Vector2(x, 0.05f), new Vector2(x, -0.05f), ground), "no ground at " + x);
	}

	[Fact]
	public void EnemiesShootAreHitAndDieWithTheirEffects()
	{
		Start("GamePlay");
		// The high life keeps enemy fire from ending the run. After 3.2 s the walker has shot
		// damage 2, the flyer damage 3, and the walker has moved toward the player.
		Runner.life = 1000;
		GameObject walker = Spawn(Generator.groundEnemy, Player.transform.position + new Vector3(30, 0, 0));
		GameObject flyer = Spawn(Generator.airEnemy, Player.transform.position + new Vector3(20, 6, 0));
		Host.Run(3.2f);
		List<BulletController> shots = Tagged("Bullet").Select(b => b.GetComponent<BulletController>()).ToList();
		Assert.Contains(shots, b => b.creator == walker && b.damage == 2);
		Assert.Contains(shots, b => b.creator == flyer && b.damage == 3);
		Assert.True(walker.transform.position.x < Player.transform.position.x + 30);

		// A 50-damage bullet made by the walker leaves the flyer's life reading 6, since an
		// enemy's own fire does not hurt enemies.
		GameObject enemyShot = Spawn(Runner.bulletRed, flyer.transform.position);
		enemyShot.GetComponent<BulletController>().SetBullet(Vector2.zero, 50, walker);
		Host.Frame();
		Assert.Equal(6, flyer.GetComponent<EnemyAirController>().life);

		// Up to ten player shots of 2 are made at each enemy, one per frame, until it is
		// destroyed.
		foreach (GameObject target in new[] { walker, flyer })
			for (int i = 0; i < 10 && target != null; i++)
			{
				GameObject shot = Spawn(Runner.bulletGreen, target.transform.position + new Vector3(0, 0.5f, 0));
				shot.GetComponent<BulletController>().SetBullet(Vector2.zero, 2, Player);
				Host.Frame();
			}
		Assert.True(walker == null && flyer == null);
		Assert.True(Save.gameplayGroundEnemiesKilled >= 1 && Save.gameplayFliyingEnemiesKilled >= 1);
		Assert.Equal(Save.gameplayGroundEnemiesKilled, Save.mission2Progression);
		Assert.True(Host.SceneObjects().Count(go => go.name == "Xplosion(Clone)") >= 2);
		Assert.Contains(Host.SceneObjects(), go => go.name == "SFX: sfx_EnemyDestroy2");
	}

	[Fact]
	public void SpeedRisesEachMinuteAndTheBonusCubeAndTheGraveAlert()
	{
		Start();
		// A best distance of 30 places the grave at x 30, and after 6 s of running the record
		// alert shows.
		Save.bestDistanceAchieved = 30;
		// With bonus progress at 2, one cube completes the "Collect 3 bonus cubes" mission.
		Save.mission3Progression = 2;
		Save.Save();
		Restart("GamePlay");
		Assert.Equal(30, Find("Grave").transform.position.x);
		Runner.life = 1000;
		Host.Run(6);
		Assert.Equal("New record!", TextOf("Text_Alert"));

		Generator.SpawnTesseract();
		Host.Frame();
		GameObject cube = Find("Tesseract(Clone)");
		// The player is moved under the cube for up to five frames, until it is picked up.
		for (int i = 0; i < 5 && cube != null; i++)
		{
			Player.transform.position = cube.transform.position - new Vector3(0, 1, 0);
			Host.Frame();
		}
		Assert.True(cube == null);
		Assert.Equal(2, Save.gameplayBonusEarned);
		Assert.Equal("Bonus x2", TextOf("Text_Bonus"));
		Assert.Equal("Mission accomplished: Collect 3 bonus cubes", TextOf("Text_Alert"));
		// A further BonusEarned notification after the alert is cleared must leave it empty.
		NotificationCenter.DefaultCenter().PostNotification(null, "BonusEarned");
		Find("Text_Alert").GetComponent<Text>().text = "";
		Host.Frame();
		Assert.Equal("", TextOf("Text_Alert"));

		// About a minute in, runPowerAux must have reached 20 and the speed animation must have
		// been triggered.
		Host.Run(55);
		Assert.Equal(20f, Runner.runPowerAux);
		Assert.Contains("Play", Find("Text_Speed").GetComponent<Animator>().triggers);
	}

	[Fact]
	public void TheEndTalliesCountsIntoTheMoneyAndBackSavesAndLeadsOn()
	{
		Start();
		Save.statsMoney = 10;
		Save.Save();
		Restart("GamePlay");
		Play("wait 2");
		// The x at takeoff bounds the flying distance: at least 1, and no more than what was
		// covered after the jump.
		float takeOff = Player.transform.position.x;
		Play("press Jump", "wait 0.2", "release Jump", "wait 2");
		Runner.KillPlayer();
		// The whole run, from the spawn at x 0 to where the player stopped, with no kill and no bonus.
		float run = Player.transform.position.x;
		// Ground before the jump and after the landing counts as running, the jump between as flying.
		Assert.InRange(Save.gameplayFlyingDistanceTraveled, 1, run - takeOff);
		// Running and flying distance together must equal the whole run within 0.01.
		Assert.Equal(run, Save.gameplayRunningDistanceTraveled + Save.gameplayFlyingDistanceTraveled, 0.01f);
		int total = int.Parse(TextOf("CollectingPoints_Window_Content_Sum_Panel"));
		Assert.True(total > 0);
		// Without kills or bonus, the total is about a tenth of the distance. For a run of 45.3,
		// both bounds give 4.
		Assert.InRange(total, (int)((run - 1) / 10), (int)((run + 1) / 10));
		Host.Frame();
		Assert.Equal("0", TextOf("CollectingPoints_Window_Content_EnemiesKilled_Panel"));
		Assert.Equal("1", TextOf("CollectingPoints_Window_Content_Bonus_Panel"));
		// The tally freezes the game with timeScale 0 while it counts. The wait of total / 60 s
		// plus 0.2 empties the sum into the money, 10 + total.
		Assert.Equal(0f, Time.timeScale);
		Host.Run(total / 60f + 0.2f);
		Assert.Equal("0", TextOf("CollectingPoints_Window_Content_Sum_Panel"));
		Assert.Equal(10 + total + " c.", TextOf("CollectingPoints_Window_Content_MoneyEarned_Panel"));
		Assert.Equal(total, Save.bestPuntuationAchieved);

		Play("click CollectingPoints_Window_Content_Back_Button", "wait 1");
		Assert.Equal("Inventory", Host.SceneName);

		// A second run from the same program start tallies only its own distance, doubled by the cube.
		Save.mission3Progression = 2;
		// The prize is read before the run, because reaching the Missions screen replaces a
		// completed mission's kind.
		int prize = Constants._instance.getMission(Save.mission3Kind).getPrize();
		Play("click Inventory_GO_Button", "wait 1");
		Spawn(Generator.tesseract, Chest);
		Host.Run(2f);
		Runner.KillPlayer();
		float second = Player.transform.position.x;
		int secondTotal = int.Parse(TextOf("CollectingPoints_Window_Content_Sum_Panel"));
		Assert.Equal("2", TextOf("CollectingPoints_Window_Content_Bonus_Panel"));
		// The cube doubles the bonus to 2, so this total is about a fifth of the distance. The
		// best score still reads the first run's total.
		Assert.InRange(secondTotal, (int)((second - 1) / 5), (int)((second + 1) / 5));
		Assert.Equal(total, Save.bestPuntuationAchieved);
		Play("click CollectingPoints_Window_Content_Back_Button", "wait 1");
		Assert.Equal("Missions", Host.SceneName);

		Restart();
		// After a restart the money holds both runs and the mission prize, and the best distance
		// is the first run's truncated x.
		Assert.Equal((10 + total + secondTotal + prize, (int)run), (Save.statsMoney, Save.bestDistanceAchieved));
	}

	[Fact]
	public void EscapeOrTheExitButtonPausesCancelResumesAndExitEndsTheRun()
	{
		Start("GamePlay");
		// Escape pauses with timeScale 0 and asks a question, and the player does not move during
		// the following second. Button2 resumes the run.
		Play("wait 1", "press Escape", "release Escape");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("Do you want to end this run?", TextOf("ModalPanel_Question"));
		float x = Player.transform.position.x;
		Play("wait 1");
		Assert.Equal(x, Player.transform.position.x);
		Play("click ModalPanel_Button2", "wait 1");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Player.transform.position.x > x);
		Assert.Null(Find("CollectingPoints_Panel"));

		// The exit button followed by Button1 ends the run, showing the tally and closing the
		// modal window.
		Play("click GamePlay_Exit_Button", "click ModalPanel_Button1");
		Assert.NotNull(Find("CollectingPoints_Panel"));
		Assert.Null(Find("ModalPanel_Window"));
	}

	[Fact]
	public void JumpAndTheJetpackLiftThePlayerAndTheControlsOptionSwapsTheButtons()
	{
		Start();
		// Set only in the live profile, without saving, and it takes effect because no restart
		// follows. It puts the jump button at x 500 and the fire button at -500.
		Save.gameControls = 1;
		Play("click MainMenu_Start_Button", "wait 1", "click Inventory_GO_Button", "wait 2");
		Assert.Equal(500, Find("GamePlay_Jump_Button").transform.position.x);
		Assert.Equal(-500, Find("GamePlay_Fire_Button").transform.position.x);
		Assert.True(Runner.grounded);
		// Holding the jump button lifts the player above 1, with jetpack particles and sound.
		// Releasing it stops the sound, and the player lands within 2 s.
		Play("down GamePlay_Jump_Button", "wait 0.5");
		Assert.True(Player.transform.position.y > 1);
		Assert.True(Find("JetpackParticleGameObject").GetComponent<ParticleSystem>().enableEmission);
		Assert.NotNull(Find("SFX: sfx_JetPack1"));
		Play("up GamePlay_Jump_Button");
		Assert.Null(Find("SFX: sfx_JetPack1"));
		Play("wait 2");
		Assert.True(Runner.grounded);
		Play("press Jump", "wait 0.3", "release Jump");
		Assert.True(Player.transform.position.y > 0.5f);
	}
}
