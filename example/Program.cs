// The example does the engine's part: it builds the scene, runs frames and hands over collisions.
using System;
using Assets.Scripts;
using UnityEngine;

public static class Example
{
	public static GameObject Scene()
	{
		// GameManager and Pig set their static instance only in Start, which the stub runs on the
		// next engine update, so Frames(1) must run before anything reads GameManager.instance or
		// Pig.instance.
		new GameObject("GameManager").AddComponent<GameManager>();
		new GameObject("Pig").AddComponent<Pig>();
		var ground = new GameObject("Ground");
		ground.AddComponent<AudioSource>();
		var destroy = ground.AddComponent<Destroy>();
		destroy.ball_bounce = new AudioClip { name = "ball_bounce" };
		destroy.bottle_break = new AudioClip { name = "bottle_break" };
		// The three fragment objects start inactive; the tests expect the one that matches a
		// coloured bottle to be shown at that bottle's position when it breaks.
		destroy.GreenFlagments = Inactive("GreenFlagments");
		destroy.BlueFlagments = Inactive("BlueFlagments");
		destroy.PinkFlagments = Inactive("PinkFlagments");
		return ground;
	}

	public static GameObject Bottle(string name, float x)
	{
		var bottle = new GameObject(name) { tag = "Pig" };
		bottle.transform.position = new Vector3(x, 0, 0);
		bottle.AddComponent<SpriteRenderer>();
		bottle.AddComponent<PolygonCollider2D>();
		// Child 0 starts inactive; the tests read it through GetChild(0) and expect it shown at
		// the bottle's position after a break.
		bottle.transform.children.Add(Inactive("Broken").transform);
		return bottle;
	}

	public static GameObject Ball(float speed)
	{
		var ball = new GameObject("Ball") { tag = "Bird" };
		ball.AddComponent<SpriteRenderer>();
		ball.AddComponent<TrailRenderer>();
		// Speed 5 gives a squared speed of 25, far above MinBallFadeVelocity's 0.05, so this ball
		// does not count as nearly stopped.
		ball.AddComponent<Rigidbody2D>().velocity = new Vector2(speed, 0);
		ball.AddComponent<DestroyAfterSeconds>();
		return ball;
	}

	private static GameObject Inactive(string name)
	{
		var inactive = new GameObject(name);
		inactive.SetActive(false);
		return inactive;
	}

	public static void Frames(int count)
	{
		// Each update adds 0.1 to Time.time, so Frames(5) is half a second and Frames(30) is three
		// seconds.
		for (var i = 0; i < count; i++)
			Engine.Update(0.1f);
	}

	private static void Main()
	{
		var ground = Scene();
		var ball = Ball(5);
		Frames(1);
		// Half a second apart: the ball stops before its speed check at 3 seconds.
		foreach (var hit in new[] { ball, Bottle("Green", -2), Bottle("Blue", 0), Bottle("Pink", 2), new GameObject("Crate") })
		{
			Console.WriteLine(hit.name + " hits the ground");
			// This calls OnCollisionEnter2D on every MonoBehaviour on the ground that defines it,
			// passing the collision with the object that landed.
			ground.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = hit });
			Frames(5);
		}
		// A zero velocity gives a squared speed of 0, below 0.05, so the ball now counts as nearly
		// stopped, and the loop runs one frame at a time until the ball leaves Engine.Scene.
		ball.GetComponent<Rigidbody2D>().velocity = default;
		while (Engine.Scene.Contains(ball))
			Frames(1);
		// Both flags are read from the GameManager that set itself as instance in its Start.
		Console.WriteLine($"round over: {GameManager.instance.isGameOver}, ball removed: {GameManager.instance.isThrownBirdDestroyed}");
	}
}
