namespace Assets.Scripts;

public static class Constants
{
	// Compared with the ball's squared speed: a nearly stopped ball.
	public const float MinBallFadeVelocity = 0.05f;
}
