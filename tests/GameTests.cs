// The game's jobs, played as a user plays them: through the example's scenes and commands, on the stand-in's frame loop.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

//the engine's state is static: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	static string Play(params string[] commands) => string.Concat(commands.Select(Example.Command));

	static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

	static Wave[] Waves(string name) => Object.FindObjectsOfType<Wave>().Where(w => w.gameObject.name == name).ToArray();

	//the menu, play, and the 3 s intro: the first round has just started
	static RoundManager StartRound()
	{
		Example.Start();
		Play("click play", "wait 3.1");
		return Find<RoundManager>();
	}

	//a round started with no boats of the spawner's, then ended: the between-round menu shows
	static RoundManager BetweenRounds()
	{
		var round = StartRound();
		round.currentRoundTime = 0;
		Play("wait 0.1");
		return round;
	}

	//a copy of the spawner's boat of that type at x, z, anchored: it neither moves nor circles
	static Boat Anchor(int type, float x, float z)
	{
		var boat = Object.Instantiate(Find<Spawner>().boats[type]).GetComponent<Boat>();
		boat.transform.position = new Vector3(x, 0, z);
		boat.speed = boat.rotateSpeed = 0;
		return boat;
	}

	//the mends: each of these fails with its mend taken out

	[Fact]
	public void TheSpawnTimerIsResetWhenARoundStarts()
	{
		StartRound();
		Assert.Empty(Object.FindObjectsOfType<Boat>());
		Play("wait 2");
		Assert.Single(Object.FindObjectsOfType<Boat>());
	}

	[Fact]
	public void NextRoundHidesTheBetweenRoundMenu()
	{
		BetweenRounds();
		Assert.Equal("no button 'next' on screen\n", Play("click next", "wait 3.1", "click next"));
	}

	[Fact]
	public void EachCooldownReductionLevelTakesATenthOfTheBaseCooldownsOff()
	{
		var round = BetweenRounds();
		var player = Find<CharacterController>();
		round.score = 850;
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
		StartRound();
		Find<Spawner>().spawnTimer = 1000;
		var player = Find<CharacterController>();
		Play("wait 1", "key Alpha2", "wait 5.1");
		Assert.False(player.rageActive);
		Play("wait 20.1", "key Alpha2", "wait 1");
		Assert.True(player.rageActive);
	}
}
