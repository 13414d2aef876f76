/*
 * These xunit tests check how the ground handles landings. Each test resets the stub engine,
 * captures console output as the list of sounds played, builds the scene and runs one frame so
 * that every Start has run. Bottles, balls and a crate are then sent OnCollisionEnter2D through
 * Land. Frames then advance time in 0.1-second steps, and the tests check shards, removal, fading
 * and the GameManager and Pig flags.
 */
using System;
using Assets.Scripts;
using UnityEngine;
using Xunit;
using static Example;

public class GameTests
{
	private readonly System.IO.StringWriter sounds = new();
	private readonly GameObject ground;

	public GameTests()
	{
		// Scene, routines and stored settings are static, so without Reset they would carry over
		// from earlier tests in the same process.
		Engine.Reset();
		Console.SetOut(sounds);
		ground = Scene();
		Frames(1);
	}

	// Returns the sounds played.
	private string Land(params GameObject[] objects)
	{
		// Emptying the writer's buffer first means the return value holds only the sounds from
		// this call, not the ones from setup or earlier landings.
		sounds.GetStringBuilder().Clear();
		foreach (var obj in objects)
			ground.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = obj });
		return sounds.ToString();
	}

	[Theory, InlineData("Green"), InlineData("Blue"), InlineData("Pink")]
	public void ColouredBottleBreaksAndEndsRound(string name)
	{
		var shards = Engine.Scene.Find(o => o.name == name + "Flagments");
		var bottle = Bottle(name, 2);
		Pig.instance.isBallKnockedBottle = true;
		Assert.Equal("bottle_break\n", Land(bottle));
		Assert.False(bottle.GetComponent<SpriteRenderer>().enabled || bottle.GetComponent<PolygonCollider2D>().enabled);
		Assert.All(new[] { bottle.transform.GetChild(0), shards.transform }, shown => Assert.True(shown.gameObject.activeSelf && shown.position == bottle.transform.position));
		// 31 frames move time 3.1 seconds forward before the shards, the bottle's removal and the
		// flags are checked.
		Frames(31);
		Assert.False(shards.activeSelf);
		Assert.DoesNotContain(bottle, Engine.Scene);
		Assert.True(GameManager.instance.isGameOver && !Pig.instance.isBallKnockedBottle);
	}

	[Fact]
	public void OtherBottleBreaksWithoutShards()
	{
		var bottle = Bottle("Red", 2);
		Land(bottle);
		Assert.False(bottle.GetComponent<SpriteRenderer>().enabled);
		Assert.DoesNotContain(Engine.Scene, o => o.activeSelf && o.name.EndsWith("Flagments"));
		// The same 3.1 seconds as the coloured case, so a bottle of any other name is shown not to
		// end the round in that time.
		Frames(31);
		Assert.False(GameManager.instance.isGameOver);
	}

	[Fact]
	public void SoundSettingOfOneSilences()
	{
		var hits = new[] { Ball(0), Bottle("Green", 0), new GameObject("Crate") };
		// Lets Start run on the new ball's scripts before anything lands.
		Frames(1);
		PlayerPrefs.SetInt("KnockDownBottleGameSound", 1);
		Assert.Equal("", Land(hits));
		PlayerPrefs.SetInt("KnockDownBottleGameSound", 2);
		Assert.Equal("ball_bounce\nbottle_break\nball_bounce\n", Land(hits));
	}

	[Fact]
	public void BallBouncesUntilFading()
	{
		var ball = Ball(0);
		Frames(1);
		Assert.Equal("ball_bounce\n", Land(ball));
		Assert.False(ball.GetComponent<TrailRenderer>().enabled);
		Frames(31);
		Assert.Equal("ball_bounce\n", Land(ball, new GameObject("Crate")));
	}

	// A nearly stopped ball fades after its speed check at 3 seconds; a fast one stays 7 seconds.
	[Theory, InlineData(0.1f, 30, 50), InlineData(5, 69, 72)]
	public void BallIsRemovedFadedOrAtSevenSeconds(float speed, int keptFrames, int removedFrames)
	{
		// Speed 0.1 gives a squared speed of 0.01, under 0.05, while speed 5 gives 25. At 0.1
		// seconds a frame, 30 frames are 3 seconds and 69 are 6.9 seconds, so each case checks the
		// ball just before and just after the removal it expects.
		var ball = Ball(speed);
		Frames(keptFrames);
		Assert.Contains(ball, Engine.Scene);
		Frames(removedFrames - keptFrames);
		Assert.DoesNotContain(ball, Engine.Scene);
		Assert.True(GameManager.instance.isThrownBirdDestroyed && GameManager.instance.AnimateBirdToSlingshotAfterDelayComplete);
	}
}
