/*
 * Every test starts from a freshly loaded Game level that has run one frame, with the console
 * captured so printed animator, sound and script lines can be asserted. The tests drive time with
 * Step and Run, which cover 60 frames a second. They set input or the camera's rotation directly,
 * and cause hits by placing copies of the bullet prefabs onto enemy parts or the player. The
 * constructor resets Engine.quit and reloads the level, which clears objects, coroutines and
 * contacts but no other statics. Frame counts below come from round(seconds × 60).
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine's state is static: one class, so the tests run one after another.
public class JobTests
{
	readonly StringWriter output = new StringWriter();
	string Out => output.ToString();

	public JobTests()
	{
		// Out then holds everything printed since this test was constructed.
		System.Console.SetOut(output);
		Engine.quit = false;
		Program.Register();
		Application.LoadLevel("Game");
		// One step lets Awake and Start of every script in the level run before the test body.
		Engine.Step();
	}

	static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
	static GameObject Tank(int n) => GameObject.Find("Enymy_Tank_" + n);
	/// <summary>
	/// The part is the tagged object that is g itself or a direct child of g. Part(x, "Head_Shot")
	/// gives Enymy_X's head at y 0.
	/// </summary>
	static Vector3 Part(GameObject g, string tag) => Engine.objects.First(o => o.tag == tag && (o == g || o.transform.parent == g.transform)).transform.position;
	/// <summary>
	/// Look(0, -90) turns the camera's forward from +z to -x, toward Enymy_X at x -20.
	/// </summary>
	static void Look(float x, float y) => Camera.main.transform.rotation = Quaternion.Euler(x, y, 0);

	/// <summary>
	/// The copy is placed right on the point, so its collider overlaps whatever is there at the
	/// next Step.
	/// </summary>
	static GameObject Fire(Vector3 at) =>
		Object.Instantiate(Find<Shot_Bullet_Spawner>("Gun").bulletPrefab, at, Quaternion.identity).gameObject;

	[Fact]
	public void Splash_loads_the_game_after_4_s()
	{
		Application.LoadLevel("Splash");
		// 3.9 s is 234 frames, and 0.2 s adds 12 for 246, passing 4 s at frame 240.
		Engine.Run(3.9f);
		Assert.Equal("Splash", Engine.level);
		Engine.Run(0.2f);
		Assert.Equal("Game", Engine.level);
	}

	[Fact]
	public void Screen_stays_awake()
	{
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
		Application.LoadLevel("Splash");
		Engine.Step();
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
	}

	[Fact]
	public void Escape_quits()
	{
		Input.keys.Add(KeyCode.Escape);
		Engine.Step();
		Assert.True(Engine.quit);
	}

	[Fact]
	public void Scroll_zooms_within_15_to_90()
	{
		Input.axes["Mouse ScrollWheel"] = 0.5f;
		Engine.Step();
		// Starting from the 60 degrees that a camera has, scroll 0.5 is expected to give 65 and
		// scroll 5 to stop at the 90 limit.
		Assert.Equal(65, Camera.main.fieldOfView, 3);
		Input.axes["Mouse ScrollWheel"] = 5;
		Engine.Step();
		Assert.Equal(90, Camera.main.fieldOfView);
	}

	[Fact]
	public void Aim_requests_a_shot_after_1_s_on_an_enemy_and_drops_it_off_target()
	{
		// With Gun switched off, its scripts and its children's get no Update, so no shot
		// interferes.
		GameObject.Find("Gun").SetActive(false);
		Look(0, -90);
		// 54 frames, then 12 more for 66, so 1 s (60 frames) passes between the two checks.
		Engine.Run(0.9f);
		Assert.Equal(Color.red, Find<Renderer>("Crosshair").material.color);
		Assert.False(Raycast_Demo.isFire);
		Engine.Run(0.2f);
		Assert.True(Raycast_Demo.isFire);
		// Pitching by -60 turns the camera's forward 60 degrees above level, off the enemy heads
		// at y 0.
		Look(-60, 0);
		Engine.Step();
		Assert.Equal(Color.green, Find<Renderer>("Crosshair").material.color);
		Assert.False(Raycast_Demo.isFire);
	}

	[Fact]
	public void Shot_fires_a_bullet_along_the_aim_then_reloads_for_2_6_s()
	{
		Look(0, -90);
		while (!Out.Contains("Bullet Fire"))
			Engine.Step();
		Assert.EndsWith("Bullet Fire\nanim: Gun_Shake True\nsound: shot\n", Out);
		Assert.Equal(-25, Find<Rigidbody>("Bullet(Clone)").velocity.x, 3);
		Assert.NotNull(GameObject.Find("Muzzle_Flash(Clone)"));
		// With Aim off, Raycast_Demo no longer updates, so only the gun's own code changes isFire
		// from here.
		GameObject.Find("Aim").SetActive(false);
		Raycast_Demo.isFire = true;
		// 2.55 s is 153 frames. The 0.1 s that follows takes the total to 159, past 2.6 s at 156.
		Engine.Run(2.55f);
		Assert.Matches("Gun_Shake False\nanim: fire True\nsound: reload\n(.|\n)*fire False", Out);
		Assert.Single(Out.Split("Bullet Fire").Skip(1));
		Engine.Run(0.1f);
		Assert.Equal(2, Out.Split("Bullet Fire").Length - 1);
		Assert.False(Raycast_Demo.isFire);
	}

	[Fact]
	public void Hits_hide_a_placed_enemy_for_15_s_once_per_bullet()
	{
		GameObject x = GameObject.Find("Enymy_X"), z = GameObject.Find("Enymy_Z");
		var bullet = Fire(Part(x, "Head_Shot"));
		Engine.Step();
		Assert.False(x.activeInHierarchy);
		Assert.True(Remove_Text.IsTextVisible);
		Assert.Contains("Head_Shot\nsound: head_shot", Out);
		Assert.NotNull(GameObject.Find("Blood_Effect(Clone)"));
		// The same bullet is moved onto Enymy_Z and is expected not to hit a second time.
		bullet.transform.position = z.transform.position;
		Engine.Step();
		Assert.True(z.activeInHierarchy);
		Fire(z.transform.position);
		Engine.Step();
		Assert.False(z.activeInHierarchy);
		Engine.Run(0.7f);
		Assert.False(Remove_Text.IsTextVisible);
		// The hits are expected to keep both enemies hidden 14.9 s later and to have them back by
		// 15.7 s.
		Engine.Run(14.2f);
		Assert.False(x.activeInHierarchy || z.activeInHierarchy);
		Engine.Run(0.8f);
		Assert.True(x.activeInHierarchy && z.activeInHierarchy);
	}

	[Fact]
	public void Hits_destroy_a_spawned_enemy_and_free_its_slot()
	{
		// Two seconds let the generator place Enymy_Tank_1 and Enymy_Tank_2.
		Engine.Run(2);
		Fire(Part(Tank(1), "Head_Shot1"));
		Engine.Step();
		Assert.Null(Tank(1));
		Assert.Equal(1, Enemy_Genrator.TankCnt);
		Assert.True(Remove_Text.IsTextVisible);
		Assert.Contains("sound: head_shot", Out);
		Fire(Part(Tank(2), "Enymy1"));
		Engine.Step();
		Assert.Null(Tank(2));
		Assert.Equal(0, Enemy_Genrator.TankCnt);
		Assert.Equal(2, Engine.objects.Count(o => o.name == "Blood_Effect(Clone)"));
	}

	[Fact]
	public void Other_tags_and_other_bullets_do_nothing()
	{
		// Vector3.back lies 1 unit from the camera at the origin, under the 1 + 0.2 radii, so the
		// bullet overlaps only the camera, tagged MainCamera.
		var bullet = Fire(Vector3.back);
		Engine.Step();
		Assert.True(bullet.GetComponent<Collider>().enabled);
		Assert.False(Find<Blood_Show_Obj>("Main Camera").Blood_Img.activeInHierarchy);
		// The run of # marks is what the player-hit test looks for.
		Assert.DoesNotContain("####", Out);
	}

	[Fact]
	public void Head_shot_text_shows_while_the_flag_is_set()
	{
		var text = Find<Remove_Text>("Main Camera").Text_View;
		Remove_Text.IsTextVisible = true;
		Engine.Step();
		Assert.True(text.activeInHierarchy);
		Remove_Text.IsTextVisible = false;
		Engine.Step();
		Assert.False(text.activeInHierarchy);
	}

	[Fact]
	public void Blood_effect_faces_the_player_for_1_7_s()
	{
		var prefab = Find<Shot_Bullet_Spawner>("Gun").bulletPrefab.GetComponent<Bullet_Control>().BloodEffect;
		// Placed at x 10, the effect facing Lookat_Point at the origin has its forward along -x,
		// which gives the -1 below.
		var effect = Object.Instantiate(prefab, new Vector3(10, 0, 0), Quaternion.identity);
		Engine.Step();
		// After 97 frames the effect is still there. Six more, 103, pass 1.7 s at 102.
		Engine.Run(1.6f);
		Assert.Equal(-1, (effect.transform.rotation * new Vector3(0, 0, 1)).x, 3);
		Engine.Run(0.1f);
		Assert.DoesNotContain(effect, Engine.objects);
	}

	[Fact]
	public void Enemies_spawn_each_second_at_a_new_point_three_at_most()
	{
		var points = new List<double>();
		for (int n = 1; n <= 12; n++)
		{
			// From the fourth round on, the oldest surviving tank is shot, so no more than three
			// are alive.
			if (n > 3)
				Fire(Part(Tank(n - 3), "Enymy1"));
			Engine.Run(1);
			Assert.True(Tank(n).transform.position.z > 3);
			// Rounding x / 10 sorts each spawn point into a band, and neighbouring spawns must
			// fall in different bands.
			points.Add(System.Math.Round(Tank(n).transform.position.x / 10));
		}
		for (int n = 1; n < points.Count; n++)
			Assert.NotEqual(points[n - 1], points[n]);
		Engine.Run(2);
		Assert.Null(Tank(13));
		Assert.Equal(3, Enemy_Genrator.TankCnt);
	}

	[Fact]
	public void Spawned_enemies_walk_on_the_ground_and_stop_within_7_units()
	{
		// A copy at distance 8 from the origin is expected to close 0.8 units a second and halt at
		// 7 before 3 s are up.
		var tank = Object.Instantiate(Find<Enemy_Genrator>("Enemy_Genrator").sphere, new Vector3(8, -2.63f, 0), Quaternion.identity);
		var target = GameObject.Find("Lookat_Point").transform.position;
		float start = Vector3.Distance(tank.transform.position, target);
		Engine.Run(1);
		Assert.Equal(start - 0.8, Vector3.Distance(tank.transform.position, target), 0.1);
		Assert.Equal(-2.63, tank.transform.position.y, 0.01);
		Engine.Run(2);
		Assert.InRange(Vector3.Distance(tank.transform.position, target), 6.9, 7.01);
	}

	[Fact]
	public void Placed_enemies_pace_between_their_bounds()
	{
		Transform x = GameObject.Find("Enymy_X").transform, z = GameObject.Find("Enymy_Z").transform;
		foreach (var (seconds, at) in new[] { (4f, -16f), (2f, -16f), (10f, -24f) })
		{
			// The times add up to 4, 6 and 16 s. From -20 at 1 unit a second that is -16 on the
			// way up, -16 again after turning at -15, and -24 after turning at -25.
			Engine.Run(seconds);
			Assert.Equal(at, x.position.x, 0.1);
			Assert.Equal(at, z.position.z, 0.1);
		}
	}

	[Fact]
	public void Enemies_shoot_back_every_300_to_499_frames()
	{
		int frames = 0;
		for (; !Out.Contains("Bullet Fire"); frames++)
			Engine.Step();
		// The count is steps after the constructor's frame, so 299 to 498 stands for 300 to 499
		// frames.
		Assert.InRange(frames, 299, 498);
		Assert.Contains("anim: Enemy_Fire True\nsound: enemy_shot", Out);
		var bullet = GameObject.Find("Enemy_Bullet(Clone)");
		float start = bullet.transform.position.magnitude;
		Engine.Step();
		// One step of 1/60 s brings the bullet 3 units nearer the origin, 180 units a second.
		Assert.Equal(start - 3, bullet.transform.position.magnitude, 3);
		Engine.Run(1);
		Assert.Contains("anim: Enemy_Fire False", Out);
		Engine.Run(0.8f);
		Assert.DoesNotContain(bullet, Engine.objects);
	}

	[Fact]
	public void An_enemy_bullet_reaching_the_player_shows_blood_for_0_3_s()
	{
		var blood = Find<Blood_Show_Obj>("Main Camera").Blood_Img;
		Object.Instantiate(Find<Enemy_Bullet_Shoot>("Enymy_X").bulletPrefab, new Vector3(0, 0, 5), Quaternion.identity);
		// Two frames carry the copy from z 5 to within 1.2 of the camera collider at the origin.
		Engine.Run(2 / 60f);
		Assert.Contains("####################", Out);
		Assert.True(blood.activeInHierarchy);
		Engine.Run(0.3f);
		Assert.False(blood.activeInHierarchy);
	}
}
