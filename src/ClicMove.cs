using UnityEngine;

/// <summary>
/// Moves a destination marker to the mouse's world point while the left button is held, and sends
/// the player toward it.
/// </summary>
public class ClicMove : MonoBehaviour
{
    public Vector3 NewPosition;

    SpriteRenderer spriteRenderer;
    Animator animator;

    public float ClickMoveScale = 1;

    // Start is called before the first frame update
    void Start()
    {
        // By default the position of arrow is placed where the player spawned
        NewPosition = transform.position;
        spriteRenderer = GetComponent<SpriteRenderer>();
        animator = GetComponent<Animator>();
    }
    private void Update()
    {
        // Dont do anything if player is in UI menu
        if (!Singleton<GameManager>.Instance.Player.IsStopped)
        {
            // Dont do anything if player is over ui (menu/submenu)
            if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
                return;

            // The virtual camera does this mapping because it is the one that shows the scaled
            // image.
            var Pos = NewCamera.ScreenToWorldPoint(Input.mousePosition);

            // Z is flattened so the distance check only measures the 2D plane.
            Pos.z = 0;        
            // Only show arrow if distance between player and where mouse was clicked is greater than the distance needed
            if (Vector3.Distance(Pos, Singleton<GameManager>.Instance.Player.transform.position) > .12f) 
            {
             
                // Left mouse button down
                if (Mouse.LeftClick)
                {
                    // Makes arrow visible
                    if (!spriteRenderer.enabled)
                    {
                        spriteRenderer.enabled = true;
                        animator.SetTrigger("Move");
                    }
                }
                
                // Left mouse button hold
                if (Mouse.LeftClickHold)
                { 
                    NewPosition = Pos;
                    transform.position = NewPosition;

                    // Polls mouse movement every frame while button is held 
                    Singleton<GameManager>.Instance.Player.MouseMovement = true;
                }
            }
        }
    }
}
