/*
 * Each frame, rebuilds a text listing of every assigned node's distance into the Text component
 * fetched in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class OutputManager : MonoBehaviour
{
    Text OutputUI;
    public Node[] NodeList;

    void Start ()
    {
        OutputUI = GetComponent<Text>();
    }

    void Update()
    {
        string strOutput = string.Empty;
        foreach(var node in NodeList)
        {
            // Exactly 50000, Node's starting distance, prints as INF.
            strOutput += "Node " + node.Number + " : "
                + (node.Distance == 50000 ? "INF" : (node.Distance).ToString())
                +" \n";
        }
        OutputUI.text = strOutput;
    }
}
