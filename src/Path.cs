/*
 * Records a path segment's state and shows it by tinting the sprite on the same GameObject: white
 * for idle, yellow for in progress, red for abandoned and green for selected.
 */
using UnityEngine;

public class Path : MonoBehaviour
{
    public enum EState
    {
        Idle,
        InProgress,
        Abandon,
        Selected,
    }

    public EState State;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Stores the state before picking the tint, and any value outside the four named states falls
    /// back to white.
    /// </summary>
    public void SetState(EState val)
    {
        State = val;
        
        switch (State)
        {
            case EState.Idle:
                SetColor(Color.white);
                break;
            case EState.InProgress:
                SetColor(Color.yellow);
                break;
            case EState.Abandon:
                SetColor(Color.red);
                break;
            case EState.Selected:
                SetColor(Color.green);
                break;
            default:
                SetColor(Color.white);
                break;
        }
    }

    public void SetColor(Color newColor)
    {
        this.gameObject.GetComponent<SpriteRenderer>().color = newColor;
    }
}
