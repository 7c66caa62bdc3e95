/*
 * Plays scripted input lines through the example's scene and checks the player's position and
 * heading, where the first camera sits and looks, which camera is enabled, the bubble's height,
 * what GUI drew and whether Quit was called. xUnit makes a new instance for each test, so each
 * test starts with a fresh Example.
 */
using System;
using UnityEngine;
using Xunit;

// One class, as the stand-in's input is static; each test plays frames through the example's scene.
public class ExampleTests
{
	Example example = new Example(false);

	/// <summary>
	/// Each coordinate is compared to 3 decimal places.
	/// </summary>
	static void Near(float x, float y, float z, Vector3 actual)
	{
		Assert.Equal(x, actual.x, 3);
		Assert.Equal(y, actual.y, 3);
		Assert.Equal(z, actual.z, 3);
	}

	[Fact]
	public void BubbleShowsFromFrame100To199()
	{
		// After Start, the bubble waits at -10 and shows at 3 only on frames 100 to 199.
		Assert.Equal(-10, example.bubble.transform.position.y);
		for (int frame = 1; frame <= 200; frame++)
		{
			example.Frame("");
			Assert.Equal(frame >= 100 && frame < 200 ? 3 : -10, example.bubble.transform.position.y);
		}
	}

	[Fact]
	public void Fire2MovesForwardAndSteeringTurnsInPlace()
	{
		example.Frame("Fire2");
		example.Frame("Fire2");
		// Two frames reach 0.16, which is 0.08 a frame, or 4 units a second at 0.02 seconds a
		// frame.
		Near(0, 1, 0.16f, example.player.transform.position);
		example.Frame("Horizontal=1");
		Near(0, 1, 0.16f, example.player.transform.position);
		Assert.InRange(example.player.transform.eulerAngles.y, 3, 5);
	}

	[Fact]
	public void CameraFollowsSevenBehindTheHeading()
	{
		for (int frame = 0; frame < 100; frame++)
			example.Frame(frame < 20 ? "Horizontal=1" : frame < 40 ? "Fire2" : "");
		var heading = example.player.transform.eulerAngles.y * MathF.PI / 180;
		// 7 back along the heading and 3 up: a heading of 0 gives (x, y + 3, z - 7), the camera's
		// starting place.
		var behind = example.player.transform.position + new Vector3(-7 * MathF.Sin(heading), 3, -7 * MathF.Cos(heading));
		Near(behind.x, behind.y, behind.z, example.cameras[0].transform.position);
		// (7 sin, -3, 7 cos) has length √58, so the camera looks from its place straight at the
		// player's position.
		Near(MathF.Sin(heading) * 7, -3, MathF.Cos(heading) * 7, example.cameras[0].transform.TransformDirection(Vector3.forward) * MathF.Sqrt(58));
	}

	[Fact]
	public void SplashThenLogo()
	{
		for (int frame = 1; frame <= 250; frame++)
		{
			example.Frame("");
			Assert.Equal(frame < 100 ? new[] { "IHM_02@0,0,800,600" } : frame < 250 ? new string[0] : new[] { "IHM_01@528,520,256,64" }, GUI.drawn);
		}
	}

	[Fact]
	public void CKeyShowsTheNextSceneCameraAndSteeringBringsBackCamera00()
	{
		// Each pair is an input line and the only camera expected enabled after it. A "c" press
		// shows up a frame later, while Fire2 brings back camera 0 at once.
		foreach (var (line, view) in new[] { ("c", 0), ("", 1), ("c", 1), ("c", 2), ("", 2), ("Fire2", 0) })
		{
			example.Frame(line);
			Assert.Equal(view, Array.FindIndex(example.cameras, c => c.enabled));
			Assert.Single(example.cameras, c => c.enabled);
		}
	}

	[Fact]
	public void AndroidButtonsAreDrawnAndTurnOrMove()
	{
		example = new Example(true);
		try
		{
			example.Frame("mouse=400,300");
			Assert.Equal(new[] { "IHM_02@0,0,800,600", "IHM_06@32,520,64,64", "IHM_07@128,520,64,64", "IHM_08@80,456,64,64" }, GUI.drawn);
			Near(0, 1, 0, example.player.transform.position);
			Assert.Equal(0, example.player.transform.eulerAngles.y);
			example.Frame("mouse=60,40");
			Near(0, 1, 0, example.player.transform.position);
			Assert.InRange(example.player.transform.eulerAngles.y, 340, 359);
			example.Frame("mouse=110,100");
			Assert.InRange(example.player.transform.position.z, 0.07f, 0.09f);
			// The finger is lifted: the pointer stays where it was, but the player stops.
			example.Frame("");
			Assert.InRange(example.player.transform.position.z, 0.07f, 0.09f);
		}
		finally
		{
			// Runs even when an assertion fails.
			Application.platform = RuntimePlatform.LinuxPlayer;
		}
	}

	[Fact]
	public void EscapeQuits()
	{
		example.Frame("");
		Assert.False(Application.quit);
		example.Frame("escape");
		Assert.True(Application.quit);
	}
}
