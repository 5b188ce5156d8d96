/*
 * Holds one graph node's state for a shortest-path display: its number, its tentative distance, a
 * visited flag and the path objects chosen to reach it. These are shown through the sprite colour
 * and the path states.
 */
using System.Collections.Generic;
using UnityEngine;

public class Node : MonoBehaviour
{
    public List<GameObject> PathList = new List<GameObject>();
    public int Number, Answer;
    public bool Visited;
    public int Distance { get; set; }

    private void Start()
    {
        if (Visited)
            SetColor(Color.green);
        // Nodes numbered above 1 start at 50000, which OutputManager prints as INF. Others keep
        // the default 0, so node 1 acts as the source.
        if (Number > 1)
            Distance = 50000;
    }

    public void PrintNode()
    {
        Debug.Log("Node " + Number + " : Dist " + Distance);
    }

    public void SetVisited(bool val)
    {
        this.Visited = val;
        SetColor(Visited ? Color.green : Color.white);
    }

    public void SetPathList(List<GameObject> newPath)
    {
        // Old paths are marked Abandon before new ones become Selected; every listed object needs
        // a Path component.
        PathList.ForEach((go) => go.GetComponent<Path>().SetState(Path.EState.Abandon));
        PathList.Clear();
        newPath.ForEach(delegate (GameObject go)
        {
            PathList.Add(go);
            go.GetComponent<Path>().SetState(Path.EState.Selected);
        });
    }

    public void SetColor(Color newColor)
    {
        this.gameObject.GetComponent<SpriteRenderer>().color = newColor;
    }
}
