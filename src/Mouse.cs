using UnityEngine;

/// <summary>
/// The left mouse button, read from the engine's Input.
/// </summary>
public static class Mouse
{
	/// <summary>
	/// True only in the frame the left button went down.
	/// </summary>
	public static bool LeftClick => Input.GetMouseButtonDown(0);

	public static bool LeftClickHold => Input.GetMouseButton(0);
}
