using UnityEngine;

/// <summary>
/// Walks to the click marker's NewPosition while MouseMovement is set, and stops there.
/// </summary>
public class Player : MonoBehaviour
{
	/// <summary>
	/// World units a second, before ClicMove's ClickMoveScale.
	/// </summary>
	private const float WalkSpeed = 2f;

	public bool IsStopped;
	public bool MouseMovement;

	private void Update()
	{
		if(MouseMovement)
		{
			ClicMove clicMove = Singleton<ClicMove>.Instance;

			transform.position = Vector3.MoveTowards(transform.position, clicMove.NewPosition, WalkSpeed * clicMove.ClickMoveScale * Time.deltaTime);
			MouseMovement = Vector3.Distance(transform.position, clicMove.NewPosition) > 0f;
		}
	}
}
