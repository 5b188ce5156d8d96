/*
 * Counts the path segments a 2D trigger collider crosses between nodes and offers that count as a
 * candidate distance for the next node reached. Touching a visited node shows a prompt, and
 * pressing Space then enters Hold, with the count seeded from that node's distance. While holding,
 * each segment adds one and is recorded. At the next node, the count replaces the node's distance
 * and path list if it is not larger; otherwise the recorded segments are marked abandoned. Hitting
 * a wall returns to Idle and abandons the recorded segments.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PathFinding : MonoBehaviour
{
    public enum EState
    {
        Idle,
        Collide,
        Hold,
    }

    public int Count;
    public EState State;
    public GameObject SuggestUI;
    
    private List<GameObject> PathList = new List<GameObject>();
    private Node PrevNode;
    private Node CurrNode;
    
    // Start is called before the first frame update
    void Start()
    {
        Count = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space) && State == EState.Collide)
        {
            State = EState.Hold;
            // Seeding from the node's distance keeps a running total: distance 2 plus three
            // crossed segments gives 5 at the next node.
            Count = CurrNode.Distance;
            
            SuggestUI.GetComponent<Text>().text = "Picking Node " + CurrNode.Number;
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("NodeTag"))
        {
            PrevNode = CurrNode;
            CurrNode = other.GetComponent<Node>();

            if (PrevNode != null && CurrNode.Number == PrevNode.Number)
            {
                // Re-entering the same node makes the comparison below fail, so the recorded
                // segments are abandoned rather than written as a shorter distance.
                Count = 50000; // arbitrary huge number
            }

            if (State == EState.Hold)
            {
                CurrNode.SetVisited(true);
                
                if (Count <= CurrNode.Distance)
                {
                    CurrNode.Distance = Count;
                    CurrNode.SetPathList(PathList);
                }
                else
                {
                    PathList.ForEach(go => go.GetComponent<Path>().SetState(Path.EState.Abandon));
                }
                
                Count = 0;
                PathList.Clear();
            }

            if (CurrNode.Visited)
            {
                // Suggest UI
                State = EState.Collide;
                SuggestUI.GetComponent<Text>().text = "Press Space to pick Node " + CurrNode.Number;
                SuggestUI.SetActive(true);
            }
            
            CurrNode.PrintNode();
        }
        else if (other.CompareTag("PathTag"))
        {
            if (State == EState.Hold)
            {
                if (other.GetComponent<Path>().State != Path.EState.InProgress) // Already counted
                {
                    Count += 1;
                    PathList.Add(other.gameObject);
                    
                    other.GetComponent<Path>().SetState(Path.EState.InProgress);
                }
            }
        }
        else if (other.CompareTag("WallTag"))
        {
            // Restart
            State = EState.Idle;
            Count = 0;
            foreach(GameObject p in PathList)
            {
                p.GetComponent<Path>().SetState(Path.EState.Abandon);
            }
            
            PathList.Clear();
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("NodeTag"))
        {
            if (State == EState.Collide)
            {
                // Leaving the node before pressing Space cancels the prompt, while Hold is left as
                // it is so counting continues.
                State = EState.Idle;
            }
            
            SuggestUI.SetActive(false);
        }
    }
}
