using UnityEngine;

/// <summary>
/// Holds the scene's player, and the game status that outlives scenes.
/// </summary>
public class GameManager : MonoBehaviour
{
	public Player Player;

	public static class Status
	{
		public static Weather CurrentWeather;
	}
}
