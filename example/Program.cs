// The start program: does the engine's part of loading the levels (their objects, scripts and Inspector values)
// and feeds the player's input, typed one command a line: wait S, scroll A, key Escape, look X Y, show.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Register();
		Application.LoadLevel("Splash");
		string line;
		// Reading stops at the end of input or once Engine.quit is set, as Application.Quit does.
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			// Appending an empty entry gives every line at least two entries, so a[0] and a[1]
			// exist for a blank or one-word line. "show" becomes ["show", ""], and a blank line
			// matches no command.
			var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Append("").ToArray();
			if (a[0] == "wait")
				Engine.Run(float.Parse(a[1]));
			if (a[0] == "scroll")
				Input.axes["Mouse ScrollWheel"] = float.Parse(a[1]);
			if (a[0] == "key")
				Input.keys.Add(Enum.Parse<KeyCode>(a[1]));
			// Engine.Step clears the axes and keys at its end, so one frame is stepped at once to
			// let the scripts' Update see this input exactly once.
			if (a[0] == "scroll" || a[0] == "key")
				Engine.Step();
			if (a[0] == "look")
				Camera.main?.transform.rotation = Quaternion.Euler(float.Parse(a[1]), float.Parse(a[2]), 0);
			if (a[0] == "show")
				Show();
		}
	}

	static void Show()
	{
		Console.WriteLine($"level {Engine.level}, time {Time.time:F2}, fov {Camera.main?.fieldOfView}, sleepTimeout {Screen.sleepTimeout}");
		// Only objects active in the hierarchy are listed, so prefabs and anything switched off,
		// or under a switched-off parent, are left out.
		foreach (var g in Engine.objects.Where(o => o.activeInHierarchy))
			Console.WriteLine($"  {g.name} {g.transform.position} {g.GetComponent<Renderer>()?.material.color}");
	}

	public static void Register()
	{
		Engine.levels["Splash"] = Splash;
		Engine.levels["Game"] = Game;
	}

	static void Splash()
	{
		var splash = new GameObject("Splash");
		splash.AddComponent<Scene_Change>().Level_Name = "Game";
		splash.AddComponent<WakeLock>();
	}

	// The player stands at Lookat_Point; enemies' heads are at its height, y 0.
	static void Game()
	{
		new GameObject("Lookat_Point");
		var cam = new GameObject("Main Camera") { tag = "MainCamera" };
		cam.AddComponent<Camera>();
		cam.AddComponent<Test>();
		cam.AddComponent<Game_Quit>();
		// The camera is still at the origin and unrotated, so an offset of 0, 0, 1 lies one unit
		// along its forward and turns with it afterwards.
		cam.AddComponent<Remove_Text>().Text_View = Part("Head_Shot_Text", cam, 0, 0, 1);
		cam.AddComponent<Blood_Show_Obj>().Blood_Img = Part("Blood_Image", cam, 0, 0, 1);
		// A camera collider of radius 1 means an enemy bullet of radius 0.2 touches it within 1.2
		// units of the origin.
		Hit(cam, 1);
		var crosshair = Part("Crosshair", cam, 0, 0, 1);
		crosshair.AddComponent<Renderer>();
		var aim = Part("Aim", cam, 0, 0, 0);
		// Turning 180 degrees about Y points Aim's forward from +z to -z.
		aim.transform.rotation = Quaternion.Euler(0, 180, 0);
		var ray = aim.AddComponent<Raycast_Demo>();
		ray.Enemy = crosshair;
		ray.cam = cam;
		ray.rayLength = 100;

		var gun = Part("Gun", cam, 0, 0, 0);
		var fire = Part("Fire_Position", gun, 0, 0, 1);
		// Turning 90 degrees about X points the fire point's up vector from +y to +z, the camera's
		// forward while it is unrotated.
		fire.transform.rotation = Quaternion.Euler(90, 0, 0);
		var shooter = gun.AddComponent<Shot_Bullet_Spawner>();
		shooter.firePosition = fire.transform;
		shooter.audio = gun.AddComponent<AudioSource>();
		shooter.shotSound = Clip("shot");
		shooter.RealoadSound = Clip("reload");
		shooter.Fire_Effect = Prefab("Muzzle_Flash");
		shooter.Gun_Reload_Anim = gun.AddComponent<Animator>();
		shooter.Gun_Shake_Anim = gun.AddComponent<Animator>();
		var bullet = Prefab("Bullet");
		Hit(bullet, 0.2f);
		// These components sit on the prefab. Instantiate points every copied reference into the
		// prefab at the copy's matching part, so a bullet copy's control.audio is that copy's own
		// AudioSource.
		var control = bullet.AddComponent<Bullet_Control>();
		control.BloodEffect = Prefab("Blood_Effect");
		control.BloodEffect.AddComponent<Effect_Lookat>();
		control.audio = bullet.AddComponent<AudioSource>();
		control.shotSound = Clip("head_shot");
		shooter.bulletPrefab = bullet.AddComponent<Rigidbody>();

		var enemyBullet = Prefab("Enemy_Bullet");
		Hit(enemyBullet, 0.2f);
		enemyBullet.AddComponent<Enymybulletspawn>();
		var enemyBulletBody = enemyBullet.AddComponent<Rigidbody>();

		// With head height 1.3 the body sits at y -1.3 and the head at y 0.
		var x = Enemy(new GameObject("Enymy_X"), -20, 0, "Head_Shot", 1.3f, enemyBulletBody);
		Hit(x, 0.8f).tag = "Enymy";
		var paceX = x.AddComponent<Player_MoveX>();
		// The pacing bounds lie 5 units on either side of the start x of -20.
		paceX.Min_X = -25;
		paceX.Max_X = -15;
		paceX.Enymy_Speed = 1;
		var z = Enemy(new GameObject("Enymy_Z"), 0, -20, "Head_Shot", 1.3f, enemyBulletBody);
		Hit(z, 0.8f).tag = "Enymy";
		var paceZ = z.AddComponent<Player_MoveZ>();
		paceZ.Min_Z = -25;
		paceZ.Max_Z = -15;
		paceZ.Enymy_Speed = 1;

		// Spawned on the ground, y -2.63.
		var tank = Enemy(Prefab("Enemy_Tank"), 0, 0, "Head_Shot1", 2.63f, enemyBulletBody);
		// The tank is a prefab, so it neither updates nor collides itself. generator.sphere hands
		// it to the generator.
		tank.AddComponent<MoveToCenter>();
		// Body sits 1.33 above the tank's -2.63, at y -1.3, the same height as the placed enemies'
		// bodies.
		Hit(Part("Body", tank, 0, 1.33f, 0), 0.8f).tag = "Enymy1";
		var generator = new GameObject("Enemy_Genrator").AddComponent<Enemy_Genrator>();
		generator.sphere = tank;
	}

	// An enemy with its head at headHeight above it, and the gun it shoots back with.
	static GameObject Enemy(GameObject g, float x, float z, string headTag, float headHeight, Rigidbody bullet)
	{
		// Placing the object at -headHeight puts the head, headHeight above it, at y 0.
		g.transform.position = new Vector3(x, -headHeight, z);
		Hit(Part("Head", g, 0, headHeight, 0), 0.5f).tag = headTag;
		var shoot = g.AddComponent<Enemy_Bullet_Shoot>();
		shoot.EnemyfirePosition = Part("Enemy_Fire_Position", g, 0, headHeight, 0).transform;
		shoot.audio = g.AddComponent<AudioSource>();
		shoot.bulletPrefab = bullet;
		shoot.shotSound = Clip("enemy_shot");
		shoot.Enemy_Fire_Anim = g.AddComponent<Animator>();
		return g;
	}

	static GameObject Part(string name, GameObject parent, float x, float y, float z)
	{
		var g = new GameObject(name);
		// The parent is set first because the position setter converts to the parent's local
		// space. Reversed, the world value would be stored as local.
		g.transform.parent = parent.transform;
		// The offset is in world axes and is not turned by the parent's rotation.
		g.transform.position = parent.transform.position + new Vector3(x, y, z);
		return g;
	}

	static AudioClip Clip(string name) => new AudioClip { name = name };

	/// <summary>
	/// A prefab stays in Engine.objects but is never active in the hierarchy. Find, updates and
	/// contacts skip it until Instantiate copies it with prefab cleared.
	/// </summary>
	static GameObject Prefab(string name) => new GameObject(name) { prefab = true };

	static GameObject Hit(GameObject g, float radius)
	{
		g.AddComponent<Collider>().radius = radius;
		return g;
	}
}
