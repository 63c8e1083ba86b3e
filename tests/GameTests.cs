// The game's jobs, played as a user plays them: through the example's scenes and commands, on the stand-in's frame loop.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

//the engine's state is static: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The engine's state is static and shared, so each test begins with Example.Start, which reloads
/// the menu and clears Engine.quit.
/// </summary>
public class GameTests
{
	/// <summary>
	/// Successful commands print nothing, so the joined output holds only errors and what show
	/// prints.
	/// </summary>
	static string Play(params string[] commands) => string.Concat(commands.Select(Example.Command));

	static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

	/// <summary>
	/// Ordinary and special waves both carry Wave, so they are told apart by object name.
	/// </summary>
	static Wave[] Waves(string name) => Object.FindObjectsOfType<Wave>().Where(w => w.gameObject.name == name).ToArray();

	//the menu, play, and the 3 s intro: the first round has just started
	static RoundManager StartRound()
	{
		Example.Start();
		// The click's own frame loads the game scene at its end. Then 155 frames of 0.02 s carry
		// play just past the 3 s intro.
		Play("click play", "wait 3.1");
		return Find<RoundManager>();
	}

	//a round started with no boats of the spawner's, then ended: the between-round menu shows
	static RoundManager BetweenRounds()
	{
		var round = StartRound();
		round.currentRoundTime = 0;
		// Five frames of 0.02 s let the zeroed timer end the round.
		Play("wait 0.1");
		return round;
	}

	//a copy of the spawner's boat of that type at x, z, anchored: it neither moves nor circles
	static Boat Anchor(int type, float x, float z)
	{
		// Instantiate names the copy with "(Clone)", which later assertions match on.
		var boat = Object.Instantiate(Find<Spawner>().boats[type]).GetComponent<Boat>();
		boat.transform.position = new Vector3(x, 0, z);
		boat.speed = boat.rotateSpeed = 0;
		return boat;
	}

	[Fact]
	public void MenuPlayLoadsTheGameKeepingOneGameManagerAndExitQuits()
	{
		Example.Start();
		// The click's frame only queues the load. The 0.1 s wait gives the game scene its Awake
		// and Start frames.
		Play("click play", "wait 0.1");
		Assert.NotNull(Find<RoundManager>());
		Assert.Single(Object.FindObjectsOfType<GameManager>());
		// A button counts as gone when it is unknown or not active in the hierarchy.
		Assert.Equal("no button 'play' on screen\n", Play("click play"));

		Example.Start();
		Play("click exit");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void ARoundRunsOnItsTimerAfterTheIntroThenTheBetweenRoundMenuLeadsToTheNext()
	{
		Example.Start();
		// 0.02 s for the click's frame plus 2.9 s is 2.92 s, just short of the 3 s intro. The next
		// 0.2 s takes it to 3.12 s.
		Play("click play", "wait 2.9");
		var round = Find<RoundManager>();
		Assert.False(round.roundRunning);
		Assert.Contains("round: Round: 1", Play("show"));
		Play("wait 0.2");
		Assert.True(round.roundRunning);

		// At about 32.9 s the 30 s round is still on. At 33.1 s it has ended, the round number has
		// gone up and its boats are gone.
		Play("wait 29.8");
		Assert.Equal(1, round.roundNumber);
		Assert.NotEmpty(Object.FindObjectsOfType<Boat>());
		Play("wait 0.2");
		Assert.Equal(2, round.roundNumber);
		Assert.Empty(Object.FindObjectsOfType<Boat>());
		Assert.Contains("next: next", Play("show"));

		Play("click next", "wait 2.9");
		Assert.False(round.roundRunning);
		Play("wait 0.2");
		Assert.True(round.roundRunning);
	}

	[Fact]
	public void BoatsComeInFromTheEdgeOfTheSquareAndCircleThePlayer()
	{
		StartRound();
		var seen = new List<Boat>();
		// 150 single frames make 3 s, and each new boat is checked in the frame it first shows.
		for (int frame = 0; frame < 150; frame++)
		{
			Play("wait 0.02");
			foreach (var boat in Object.FindObjectsOfType<Boat>().Except(seen).ToList())
			{
				var spawned = boat.transform.position;
				// Spawns lie on the edge of the square whose sides are at x or z equal to ±20.
				Assert.True(System.Math.Abs(spawned.x) == 20 || System.Math.Abs(spawned.z) == 20);
				Assert.Equal("patrol(Clone)", boat.gameObject.name);
				seen.Add(boat);
			}
		}
		Assert.NotEmpty(seen);

		var first = seen[0].transform;
		var player = Find<CharacterController>().transform;
		Play("wait 12");
		float circling = Vector3.Distance(first.position, player.position);
		Assert.InRange(circling, 5.9f, 10.1f);
		var before = first.position;
		Play("wait 1");
		// The distance stays the same to one decimal while the boat moves more than 2 units, so it
		// is circling rather than closing in.
		Assert.Equal(circling, Vector3.Distance(first.position, player.position), 1);
		Assert.True(Vector3.Distance(before, first.position) > 2);

		//it faces along its path around the player
		var at = first.position;
		Play("wait 0.02");
		float step = Vector3.Distance(at, first.position);
		// The position the last frame's step would reach if it were taken again. A boat that faces
		// along its path lands within a tenth of a step of it after Translate.
		var ahead = first.position + (first.position - at);
		first.Translate(Vector3.forward * step);
		Assert.True(Vector3.Distance(ahead, first.position) < step / 10);
	}

	[Fact]
	public void BoatTypesFollowTheRound()
	{
		var round = StartRound();
		var seen = Object.FindObjectsOfType<Boat>().ToList();
		foreach (var (number, types) in new[] { (7, new[] { "speed boat(Clone)", "heavy(Clone)" }), (12, new[] { "heavy(Clone)", "flagship(Clone)" }) })
		{
			// Round 7 should spawn only speed boats and heavies, and round 12 only heavies and
			// flagships. The 4.1 s wait gives the spawner time to add at least one.
			round.roundNumber = number;
			Play("wait 4.1");
			var spawned = Object.FindObjectsOfType<Boat>().Except(seen).ToList();
			Assert.NotEmpty(spawned);
			Assert.All(spawned, b => Assert.Contains(b.gameObject.name, types));
			seen.AddRange(spawned);
		}
	}

	[Fact]
	public void EachKeyThrowsAWaveFromItsOwnSpawnPointThatWidensMovesOutAndIsGone()
	{
		StartRound();
		// A spawn timer of 1000 keeps the spawner from adding boats during the test.
		Find<Spawner>().spawnTimer = 1000;
		var player = Find<CharacterController>();
		// Letter and keypad keys at the same index share spawn point i, so Q and Keypad7 both
		// throw from point 0.
		var letters = new[] { "Q", "W", "E", "D", "C", "X", "Z", "A" };
		var keypad = new[] { "Keypad7", "Keypad8", "Keypad9", "Keypad6", "Keypad3", "Keypad2", "Keypad1", "Keypad4" };
		Play("wait 1");
		for (int i = 0; i < 8; i++)
			foreach (var key in new[] { letters[i], keypad[i] })
			{
				Play("key " + key);
				Assert.Equal(player.waveSpawnPoints[i].position, Waves("wave(Clone)").Last().transform.position);
				Play("wait 1");
			}

		Play("wait 1", "key W");
		// Earlier waves have expired by now, so the W wave is the only one left.
		var wave = Waves("wave(Clone)").Single().transform;
		Play("wait 1");
		// One second after the throw, the wave is 3 wide and about 10 units along z. About 1.1 s
		// later it is destroyed.
		Assert.Equal(3, wave.localScale.x, 3);
		Assert.InRange(wave.position.z, 9.5f, 10.5f);
		Play("wait 1.1");
		Assert.Empty(Waves("wave(Clone)"));
	}

	[Fact]
	public void TheWaveCooldownHoldsASecondThrowBackAndAttackSpeedShortensIt()
	{
		var round = StartRound();
		// Q and then W 0.52 s later give one wave, so the base cooldown is longer than that.
		Play("wait 1", "key Q", "wait 0.5", "key W");
		Assert.Single(Waves("wave(Clone)"));
		round.aSLevel = 3;
		// At speed level 3, E thrown about 0.52 s after W gets through, giving 3 waves in all.
		Play("wait 0.5", "key W", "wait 0.5", "key E");
		Assert.Equal(3, Waves("wave(Clone)").Length);
	}

	[Fact]
	public void AWaveTakesOnePlusTheDamageLevelOffABoatAndASunkBoatGivesItsSouls()
	{
		var round = StartRound();
		Find<Spawner>().spawnTimer = 1000;
		round.aDLevel = 1;
		var heavy = Anchor(2, 0, 12);
		Anchor(0, 0, -12);
		// At damage level 1, each wave takes 2 health, so the heavy is left with 1 and is not
		// sunk.
		Play("wait 1", "key W", "wait 1.5");
		Assert.Equal(1, heavy.health);
		Assert.Equal(0, round.shipsDestroyed);

		// X throws south at the anchored boat at z = -12. Sinking it gives 10 souls and leaves
		// only the heavy.
		Play("key X", "wait 1.5");
		Assert.Equal(10, round.score);
		Assert.Equal(1, round.shipsDestroyed);
		Assert.Single(Object.FindObjectsOfType<Boat>());
	}

	[Fact]
	public void TurretsShootHomingProjectilesThatTakeHealthUntilGameOverThenRestartAndMenuWork()
	{
		var round = StartRound();
		Find<Spawner>().spawnTimer = 1000;
		var player = Find<CharacterController>();
		Anchor(0, 0, 12);
		// The turret, 12 units away, has fired within 5.1 s. In the next 0.5 s its shot closes in
		// by more than 2 units, and after 2 s more one point of health is gone.
		Play("wait 5.1");
		var shot = Find<Projectile>().transform;
		float start = Vector3.Distance(shot.position, player.transform.position);
		Play("wait 0.5");
		Assert.True(Vector3.Distance(shot.position, player.transform.position) < start - 2);
		Play("wait 2");
		Assert.Equal(99, player.playerHealth);
		Assert.Null(Find<Projectile>());

		player.playerHealth = 1;
		// With 1 health left, the next hit ends the game and stops the round.
		Play("wait 5");
		Assert.False(round.roundRunning);
		Assert.Contains("game over: Game Over", Play("show"));

		// Restart builds a new RoundManager and a player back at full health.
		Play("click restart", "wait 0.1");
		Assert.NotSame(round, Find<RoundManager>());
		Assert.Equal(100, Find<CharacterController>().playerHealth);
		Assert.DoesNotContain("Game Over", Play("show"));

		Find<CharacterController>().playerHealth = 0;
		// Zero health ends the game. The 3.1 s wait comes before the menu button is clicked.
		Play("wait 3.1", "click menu", "wait 0.1");
		Assert.Contains("play: play", Play("show"));
		Assert.Single(Object.FindObjectsOfType<GameManager>());
	}

	[Fact]
	public void Key1ThrowsTheSpecialWaveAllRoundAndKey2StartsARageOfShortWaveCooldowns()
	{
		var round = StartRound();
		Find<Spawner>().spawnTimer = 1000;
		var player = Find<CharacterController>();
		Play("wait 1", "key Alpha1");
		// One special wave is thrown at each spawn point, in the order of the spawn points.
		Assert.Equal(player.waveSpawnPoints.Select(p => p.position), Waves("special wave(Clone)").Select(w => w.transform.position));
		Play("wait 1", "key Alpha1");
		// A second press a second later leaves the count at 8.
		Assert.Equal(8, Waves("special wave(Clone)").Length);

		// During rage, Q and then W 0.32 s later both throw.
		Play("key Alpha2", "key Q", "wait 0.3", "key W");
		Assert.Equal(2, Waves("wave(Clone)").Length);
		Play("wait 5.5");
		Assert.False(player.rageActive);
		// The rage is over within 5.5 s, and its roughly 20 s cooldown is already counting down.
		Assert.InRange(player.rageCDRemaining, 19, 20);
		Play("key Alpha2");
		Assert.False(player.rageActive);

		//waves thrown all through a rage: it still ends on time, and its cooldown counts down while waves go on
		round.currentRoundTime = 30;
		Play("wait 20", "key Alpha2");
		// Thirty rounds of a key frame plus 0.18 s make 6 s. The 5 s rage ends, and about 1 s of
		// cooldown has passed, so 18.5 to 19.5 s remain.
		for (int i = 0; i < 30; i++)
			Play("key W", "wait 0.18");
		Assert.False(player.rageActive);
		Assert.InRange(player.rageCDRemaining, 18.5f, 19.5f);
	}

	[Fact]
	public void ShopUpgradesCost100Then250Then500StopAtLevel3AndNeedTheSouls()
	{
		var round = BetweenRounds();
		var player = Find<CharacterController>();
		round.score = 900;
		// The three speed levels cost 100 + 250 + 500 = 850, which leaves 50 of the 900. A fourth
		// click at level 3 does nothing.
		Play("click speed", "click speed", "click speed", "click speed");
		Assert.Equal(3, round.aSLevel);
		Assert.Equal(50, round.score);
		// Damage level 1 costs 100, which is more than the 50 left, so the level stays 0.
		Play("click damage");
		Assert.Equal(0, round.aDLevel);

		round.score = 200;
		Play("click health", "click cdr");
		Assert.Equal(120, player.currentMaxHealth);
		Assert.Equal(120, player.playerHealth);
		Assert.True(player.rageCoolDown < player.rageBaseCD && player.waveCoolDown < player.waveBaseCD);
		Assert.Equal(0, round.score);
		Assert.Contains("health: Cost: 250", Play("show"));
	}

	[Fact]
	public void HealCosts20TimesTheRoundAndFillsHealthToTheMax()
	{
		var round = BetweenRounds();
		var player = Find<CharacterController>();
		round.score = 100;
		// Between rounds the round number is 2, so a heal costs 40. At full health, clicking heal
		// takes no souls.
		Assert.Contains("heal: Cost: 40", Play("click heal", "show"));
		Assert.Equal(100, round.score);

		player.playerHealth = 50;
		round.score = 39;
		Play("click heal");
		Assert.Equal(50, player.playerHealth);
		round.score = 40;
		Play("click heal");
		Assert.Equal(100, player.playerHealth);
		Assert.Equal(0, round.score);
	}

	[Fact]
	public void TheHudShowsSoulsTimerShipsHealthAndCooldownsThenTheSoulsBetweenRounds()
	{
		var round = StartRound();
		Find<Spawner>().spawnTimer = 1000;
		round.score = 25;
		round.shipsDestroyed = 2;
		Find<CharacterController>().playerHealth = 50;
		var screen = Play("wait 1", "key Alpha1", "wait 5", "show");
		Assert.Contains("souls: Souls Claimed: 25", screen);
		// About 6.1 s of the 30 s round have passed, so 23.9 s remain. The timer reads 00:23 or
		// 00:24.
		Assert.Matches("timer: Time Remaining: 00:2[34]", screen);
		Assert.Contains("ships destroyed: Ships Destroyed: 2", screen);
		Assert.Contains("health bar: 0.50", screen);
		// The health bar reads 50/100 = 0.50. The unused rage bar reads full.
		Assert.Contains("wave cooldown: 0.50", screen);
		Assert.Contains("rage cooldown: 1.00", screen);

		round.currentRoundTime = 0;
		Assert.Contains("souls between rounds: Souls: 25", Play("wait 0.1", "show"));
	}

	//the mends: each of these fails with its mend taken out

	[Fact]
	public void TheSpawnTimerIsResetWhenARoundStarts()
	{
		StartRound();
		Assert.Empty(Object.FindObjectsOfType<Boat>());
		Play("wait 2");
		// Exactly one boat two seconds in shows that the spawn timer starts fresh with each round.
		Assert.Single(Object.FindObjectsOfType<Boat>());
	}

	[Fact]
	public void NextRoundHidesTheBetweenRoundMenu()
	{
		BetweenRounds();
		// Both clicks and the wait must print nothing for the only output to be the second click's
		// error.
		Assert.Equal("no button 'next' on screen\n", Play("click next", "wait 3.1", "click next"));
	}

	[Fact]
	public void EachCooldownReductionLevelTakesATenthOfTheBaseCooldownsOff()
	{
		var round = BetweenRounds();
		var player = Find<CharacterController>();
		round.score = 850;
		// Each level takes 10% of the base cooldowns of 20 s and 10 s off. That gives 18/9, 16/8
		// and 14/7. The three levels cost exactly the 850 souls.
		foreach (var (rage, wave) in new[] { (18f, 9f), (16f, 8f), (14f, 7f) })
		{
			Play("click cdr");
			Assert.Equal(rage, player.rageCoolDown, 3);
			Assert.Equal(wave, player.waveCoolDown, 3);
		}
	}

	[Fact]
	public void EveryRageLastsTheRageDurationSetOnThePlayer()
	{
		var round = StartRound();
		Find<Spawner>().spawnTimer = 1000;
		var player = Find<CharacterController>();
		Play("wait 1", "key Alpha2", "wait 5.1");
		Assert.False(player.rageActive);
		// Once the 20 s cooldown has passed, a new rage starts and is still on 1 s later.
		Play("wait 20.1", "key Alpha2", "wait 1");
		Assert.True(player.rageActive);
		//2 pressed again during a rage doesn't lengthen it
		round.currentRoundTime = 30;
		// The rage began 4 s earlier. The press during it changes nothing, so 1.1 s later, at 5.1
		// s, it has ended.
		Play("wait 3", "key Alpha2", "wait 1.1");
		Assert.False(player.rageActive);
	}
}
