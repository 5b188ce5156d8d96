/*
 * Moves the object in fixed steps. Each arrow or WASD press shifts a target point by
 * distanceToMove along one axis, and FixedUpdate glides toward that target at moveSpeed units per
 * second.
 */
using UnityEngine;

public class TileMovementController : MonoBehaviour
{
    [SerializeField] private float distanceToMove = 0;
    [SerializeField] private float moveSpeed = 0;

    private bool moveToPoint = false;
    private Vector3 endPosition;
    // Start is called before the first frame update
    void Start()
    {
        // The target starts at the current position, so the first press steps from here.
        endPosition = transform.position;
    }

    private void FixedUpdate()
    {
        if (moveToPoint)
        {
            transform.position = Vector3.MoveTowards(transform.position, endPosition, moveSpeed * Time.deltaTime);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.LeftArrow))
        {
            // Steps build on the target rather than the current position, so quick presses queue
            // up: two left presses with a distance of 1 aim two units left even while the object
            // is still moving.
            endPosition = new Vector3(endPosition.x - distanceToMove, endPosition.y, endPosition.z);
            moveToPoint = true;
        }
        if (Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.RightArrow))
        {
            endPosition = new Vector3(endPosition.x + distanceToMove, endPosition.y, endPosition.z);
            moveToPoint = true;
        }
        if (Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow))
        {
            endPosition = new Vector3(endPosition.x, endPosition.y + distanceToMove, endPosition.z);
            moveToPoint = true;
        }
        if (Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.DownArrow))
        {
            endPosition = new Vector3(endPosition.x, endPosition.y - distanceToMove, endPosition.z);
            moveToPoint = true;
        }
    }
}
