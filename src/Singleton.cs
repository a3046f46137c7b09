using System.Linq;
using UnityEngine;

/// <summary>
/// Gives the scene's one T, looked up again once the one it gave is destroyed with its scene.
/// </summary>
public static class Singleton<T> where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if(instance == null)
			{
				instance = Object.FindObjectsOfType<T>().FirstOrDefault();
			}

			return instance;
		}
	}
}
