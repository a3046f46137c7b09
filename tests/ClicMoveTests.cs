/*
 * Drives the click-to-move marker through the game loop on a 1920 by 1080 screen: a held left
 * button and a pointer position are fed in, frames are run, and the marker, its target and the
 * player are then checked. The expected points treat the screen as a 12.8 by 7.2 world-unit area
 * centred on the origin.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class ClicMoveTests
{
	[Fact]
	public void HeldClickMovesTheMarkerToThePointerAndThePlayerWalksThere()
	{
		Game.Start(1920, 1080);
		ClicMove clicMove = Singleton<ClicMove>.Instance;
		Player player = Singleton<GameManager>.Instance.Player;

		Input.mousePosition = new Vector3(1500f, 800f, 0f);
		Host.SetLeftButton(true);
		Game.Frames(2);

		Assert.True(clicMove.GetComponent<SpriteRenderer>().enabled);
		// For x, (1500 / 1920 - 0.5) * 12.8 gives 3.6; y uses the same scaling over 7.2 units of
		// height.
		Game.AssertNear(new Vector3(3.6f, 7.2f * (800f / 1080f - 0.5f), 0f), clicMove.NewPosition);
		Game.AssertNear(clicMove.NewPosition, clicMove.transform.position);
		Assert.True(player.MouseMovement);

		// The pointer moves while the button is still held, so the later point has to replace the
		// target before release.
		Input.mousePosition = new Vector3(300f, 200f, 0f);
		Game.Frames(1);
		Host.SetLeftButton(false);
		Game.Frames(300);

		// Exactly one Move trigger is expected over the whole hold, not one per frame.
		Assert.Equal(new[] { "Move" }, clicMove.GetComponent<Animator>().setTriggers);
		Game.AssertNear(new Vector3(-4.4f, 7.2f * (200f / 1080f - 0.5f), 0f), clicMove.NewPosition);
		Game.AssertNear(clicMove.NewPosition, player.transform.position);
		Assert.False(player.MouseMovement);
	}

	[Theory]
	[InlineData(965f, 545f, false, false)] // 0.05 from the player
	[InlineData(1500f, 800f, true, false)]
	[InlineData(1500f, 800f, false, true)]
	public void ClickNearThePlayerOrWhileStoppedOrOverUIDoesNothing(float x, float y, bool isStopped, bool isOverUI)
	{
		Game.Start(1920, 1080);
		ClicMove clicMove = Singleton<ClicMove>.Instance;
		Player player = Singleton<GameManager>.Instance.Player;
		// Each row blocks the move in one way: the point is too close to the player at the origin,
		// the player is stopped, or the pointer is over UI.
		player.IsStopped = isStopped;
		EventSystem.current.pointerOverGameObject = isOverUI;

		Input.mousePosition = new Vector3(x, y, 0f);
		Host.SetLeftButton(true);
		Game.Frames(30);

		Assert.False(clicMove.GetComponent<SpriteRenderer>().enabled);
		Assert.Empty(clicMove.GetComponent<Animator>().setTriggers);
		// After 30 held frames, the target and the player must both still be at the origin.
		Game.AssertNear(Vector3.zero, clicMove.NewPosition);
		Game.AssertNear(Vector3.zero, player.transform.position);
	}
}
