// The menu and game scenes, built in code on the stand-in for the Unity engine, with the values a designer would set in the inspector.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Example
{
	//the buttons on screen by name, with the handler that their onClick calls
	static readonly Dictionary<string, (GameObject button, System.Action onClick)> buttons = new Dictionary<string, (GameObject, System.Action)>();

	/// <summary>
	/// Run by Engine.Load once it has removed every object not kept by DontDestroyOnLoad, so this
	/// adds only the menu's own objects.
	/// </summary>
	static void Menu()
	{
		// A removed object still counts as activeInHierarchy, so without this clear a button of
		// the last scene could still be clicked by name and run its handler.
		buttons.Clear();
		Make("GameManager").AddComponent<GameManager>();
		// The handler reads b.OnClick only when clicked, so setting levelToLoad after the call
		// still takes effect.
		Button<ButtonChangeScene>("play", null, b => b.OnClick).levelToLoad = "Game";
		Button<ButtonExit>("exit", null, b => b.OnClick);
	}

	static void Game()
	{
		buttons.Clear();
		var projectile = Body("projectile", 0.2f, "Bullet");
		projectile.AddComponent<Projectile>().speed = 6;
		// Taken out of the scene so it neither updates, collides nor shows, and stays only as the
		// template held in turret.projectile below.
		Engine.Prefab(projectile);

		//the player at the centre, its wave spawn points facing outwards in the order of its keys: Q W E D C X Z A
		var player = Body("player", 1, "Player").AddComponent<CharacterController>();
		player.waveAttack = WavePrefab("wave", 8, 2, 3);
		player.specialWave = WavePrefab("special wave", 6, 3, 5);
		// Make sets world positions after parenting, so these equal local offsets only because the
		// player sits at the origin; (-1, 1) gives a point at (-2, 0, 2) that looks towards (-4,
		// 0, 4), outwards.
		player.waveSpawnPoints = new[] { (-1, 1), (0, 1), (1, 1), (1, 0), (1, -1), (0, -1), (-1, -1), (-1, 0) }.Select(d =>
		{
			var point = Make("wave spawn point", player.transform, 2 * d.Item1, 2 * d.Item2).transform;
			point.LookAt(new Vector3(4 * d.Item1, 0, 4 * d.Item2));
			return point;
		}).ToArray();
		player.waveCD = 1;
		player.playerHealth = 100;
		player.BaseMaxHealth = 100;
		player.waveBaseCD = 10;
		player.rageBaseCD = 20;
		player.rageWaveCD = 0.2f;
		player.rageDuration = 5;

		var round = Make("RoundManager").AddComponent<RoundManager>();
		round.roundTime = 30;
		round.roundNumber = 1;
		round.roundIntro = Make("roundIntro");
		round.hpBar = Make("hpBar");
		round.betweenRoundMenu = Make("betweenRoundMenu");
		var shop = round.betweenRoundMenu.transform;
		var souls = Label("souls between rounds", shop);
		Shop("speed", shop).attackSpeedUpgrade = true;
		Shop("health", shop).healthUpgrade = true;
		Shop("damage", shop).attackDamageUpgrade = true;
		Shop("cdr", shop).CDRUpgrade = true;
		Button<HealButton>("heal", shop, b => b.OnPress);
		Button("next", shop, round.NextRound);
		round.gameOver = Make("gameOver");
		Label("game over", round.gameOver.transform).text = "Game Over";
		Button<ButtonChangeScene>("restart", round.gameOver.transform, b => b.OnClick).levelToLoad = "Game";
		Button<ButtonChangeScene>("menu", round.gameOver.transform, b => b.OnClick).levelToLoad = "Menu";
		Button<ButtonExit>("exit", round.gameOver.transform, b => b.OnClick);
		// activeInHierarchy checks the parents, so hiding this hides its children too: Show lists
		// none of them and click reports their buttons as not on screen.
		round.gameOver.SetActive(false);

		//boats come in from the edge of the square, in the order patrol, speed, heavy and a fourth
		var spawner = Make("Spawner").AddComponent<Spawner>();
		spawner.outerSpawnMin = new Vector2(-20, -20);
		spawner.outerSpawnMax = new Vector2(20, 20);
		spawner.spawnRate = 15;
		spawner.boats = new[] { BoatPrefab("patrol", 2, 1, 10, projectile), BoatPrefab("speed boat", 4, 1, 15, projectile),
			BoatPrefab("heavy", 1.5f, 3, 30, projectile), BoatPrefab("flagship", 1, 5, 50, projectile) };

		var ui = Make("UIManager").AddComponent<UIManager>();
		ui.roundUI = Make("roundUI");
		ui.score = Label("souls", ui.roundUI.transform);
		ui.timer = Label("timer", ui.roundUI.transform);
		ui.destructionTotal = Label("ships destroyed", ui.roundUI.transform);
		ui.waveCD = Make("wave cooldown", ui.roundUI.transform).AddComponent<Image>();
		ui.rageCD = Make("rage cooldown", ui.roundUI.transform).AddComponent<Image>();
		ui.roundIntro = Label("round", round.roundIntro.transform);
		ui.healthBar = Make("health bar", round.hpBar.transform).AddComponent<Image>();
		ui.betweenRoundsSouls = souls;
	}

	/// <summary>
	/// The parent is set before the position, so x and z are world coordinates; every object made
	/// here enters Engine.objects and so the scene.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, float x = 0, float z = 0)
	{
		var made = new GameObject(name);
		made.transform.parent = parent;
		made.transform.position = new Vector3(x, 0, z);
		return made;
	}

	static GameObject Body(string name, float radius, string tag)
	{
		var body = Make(name);
		body.tag = tag;
		body.AddComponent<Collider>().radius = radius;
		return body;
	}

	static Text Label(string name, Transform parent)
	{
		var label = Make(name, parent).AddComponent<Text>();
		label.text = name;
		return label;
	}

	//a button wired as in the inspector: its label, and the handler that its onClick calls
	static GameObject Button(string name, Transform parent, System.Action onClick)
	{
		var button = Make(name, parent);
		Label(name, button.transform);
		// A second button of the same name replaces the first in the lookup; each scene as built
		// here uses each name once.
		buttons[name] = (button, onClick);
		return button;
	}

	static T Button<T>(string name, Transform parent, System.Func<T, System.Action> onClick) where T : Component, new()
	{
		T script = null;
		// The closure captures script, which is assigned once AddComponent returns; clicks only
		// come after the scene is built, so by then it is set, and the handler is taken from it at
		// each click.
		script = Button(name, parent, () => onClick(script)()).AddComponent<T>();
		return script;
	}

	static ShopButton Shop(string name, Transform parent)
	{
		var shop = Button<ShopButton>(name, parent, b => b.OnClick);
		// The button object itself has no Text, so this finds the label that Button made as its
		// child.
		shop.costText = shop.GetComponentInChildren<Text>();
		return shop;
	}

	static GameObject WavePrefab(string name, float speed, float lifetime, float maxWidth)
	{
		var made = Body(name, 0.5f, "wave");
		// The collider's radius scales with the largest component, so it stays 0.5 * max(1, 0.5,
		// 0.5) = 0.5.
		made.transform.localScale = new Vector3(1, 0.5f, 0.5f);
		var wave = made.AddComponent<Wave>();
		wave.speed = speed;
		wave.lifetime = lifetime;
		wave.maxWidth = maxWidth;
		wave.timeToWidth = 1;
		Engine.Prefab(made);
		return made;
	}

	static GameObject BoatPrefab(string name, float speed, int health, int score, GameObject projectile)
	{
		var made = Body(name, 1, "Untagged");
		made.AddComponent<Rigidbody>();
		var boat = made.AddComponent<Boat>();
		boat.speed = speed;
		boat.health = health;
		boat.score = score;
		boat.rotateSpeed = 30;
		boat.circleRangeMin = 6;
		boat.circleRangeMax = 10;
		var turret = Make("turret", made.transform).AddComponent<Turret>();
		turret.fireDelay = 5;
		turret.projectile = projectile;
		// The turret and boat are still at the origin unturned, so z = 0.5 puts the spawn point
		// half a unit ahead along the boat's z axis.
		turret.projSpawn = Make("projSpawn", turret.transform, 0, 0.5f).transform;
		// Called after the turret and projSpawn children exist, as Prefab takes out only the tree
		// as it stands.
		Engine.Prefab(made);
		return made;
	}
}
