// Example host: plays the Unity host's part. It builds SampleScene, runs frames from typed keys and
// prints what the screen would show.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

/// <summary>
/// Holds the scene's objects in static fields, so Show and the tests read the same objects; each
/// load of SampleScene runs BuildScene, which assigns them anew.
/// </summary>
public static class Program
{
    // Row r, column c stands at (c, -r): a digit is a node, '.' a path tile, '#' a wall.
    private static readonly string[] Map = { "########", "#1...2.#", "#.####.#", "#3....4#", "########" };

    // The wall tilemap's look, which the engine's renderer would draw.
    private static readonly WeightedRandomTile WallTile = new WeightedRandomTile
    {
        Sprites = new[]
        {
            new WeightedSprite { Sprite = new Sprite { name = "#" }, Weight = 3 },
            new WeightedSprite { Sprite = new Sprite { name = "%" }, Weight = 1 },
        },
    };

    public static GameObject[,] Cells;
    public static GameObject Player, SuggestUI, Output, ResetButton;

    /// <summary>
    /// Prints the starting screen, then plays each space-separated word of an input line and prints
    /// again; it ends when ReadLine returns null at end of input.
    /// </summary>
    public static void Main()
    {
        Start();
        Show();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
                Play(word);
            Show();
        }
    }

    // Registers SampleScene, loads it and runs its first frame.
    public static void Start()
    {
        // Register must come before LoadScene, which looks the name up; the frame then runs Start
        // on every script before any key is read.
        SceneManager.Register("SampleScene", BuildScene);
        SceneManager.LoadScene("SampleScene");
        Engine.Frame();
    }

    private static void BuildScene()
    {
        // Sized from the first row, so every row must be as long as the first; all five rows have
        // 8 characters.
        Cells = new GameObject[Map.Length, Map[0].Length];
        var nodes = new List<Node>();
        for (int r = 0; r < Map.Length; r++)
        {
            for (int c = 0; c < Map[r].Length; c++)
            {
                char ch = Map[r][c];
                GameObject cell = Cells[r, c] = new GameObject(ch.ToString());
                cell.tag = ch == '#' ? "WallTag" : ch == '.' ? "PathTag" : "NodeTag";
                cell.transform.position = new Vector3(c, -r, 0);
                cell.AddComponent<SpriteRenderer>();
                cell.AddComponent<Collider2D>();
                if (ch == '.')
                    cell.AddComponent<Path>();
                else if (ch != '#')
                {
                    Node node = cell.AddComponent<Node>();
                    // The digit's character code minus '0' gives its number, so '3' becomes 3;
                    // only node 1 begins as visited.
                    node.Number = ch - '0';
                    node.Visited = node.Number == 1;
                    nodes.Add(node);
                }
            }
        }

        SuggestUI = new GameObject("SuggestUI");
        SuggestUI.AddComponent<Text>();
        SuggestUI.SetActive(false);
        Output = new GameObject("Output");
        Output.AddComponent<Text>();
        // The scan adds nodes row by row; ordering by Number keeps the list in node order whatever
        // the map's layout.
        Output.AddComponent<OutputManager>().NodeList = nodes.OrderBy(n => n.Number).ToArray();
        ResetButton = new GameObject("ResetButton");
        ResetButton.AddComponent<ResetManager>();

        Player = new GameObject("Player");
        // The player starts on node 1's cell, so the first frame's overlap check sends
        // OnTriggerEnter2D for that cell to the player's scripts.
        Player.transform.position = new Vector3(1, -1, 0);
        Player.AddComponent<Collider2D>();
        // The inspector sets the private serialized fields.
        var mover = Player.AddComponent<TileMovementController>();
        // The field names must match exactly, or GetField returns null and SetValue throws.
        var flags = BindingFlags.NonPublic | BindingFlags.Instance;
        typeof(TileMovementController).GetField("distanceToMove", flags).SetValue(mover, 1f);
        typeof(TileMovementController).GetField("moveSpeed", flags).SetValue(mover, 5f);
        Player.AddComponent<PathFinding>().SuggestUI = SuggestUI;
    }

    // A key word is one frame with that key down, then frames until the player's step ends.
    public static void Play(string word)
    {
        // Matches the word to a KeyCode name ignoring case, so "d" gives D and "space" gives
        // Space.
        string key = Enum.GetNames<KeyCode>().FirstOrDefault(n => n.Equals(word, StringComparison.OrdinalIgnoreCase));
        if (word == "reset")
        {
            ResetButton.GetComponent<ResetManager>().TaskOnClick();
            Engine.Frame();
        }
        else if (key == null)
            Console.WriteLine("Unknown key: " + word);
        else
        {
            // After the key-down frame, frames run until one leaves the position unchanged, so a
            // key that starts no step costs one extra frame.
            Engine.Frame(Enum.Parse<KeyCode>(key));
            Vector3 before;
            do
            {
                before = Player.transform.position;
                Engine.Frame();
            }
            while (Player.transform.position != before);
        }
    }

    private static void Show()
    {
        Vector3 at = Player.transform.position;
        for (int r = 0; r < Map.Length; r++)
        {
            var row = new char[Map[r].Length];
            for (int c = 0; c < row.Length; c++)
                row[c] = Math.Round(at.x) == c && Math.Round(at.y) == -r ? '@' : Look(r, c);
            Console.WriteLine(new string(row));
        }
        if (SuggestUI.activeSelf)
            Console.WriteLine(SuggestUI.GetComponent<Text>().text);
        Console.Write(Output.GetComponent<Text>().text);
    }

    private static char Look(int r, int c)
    {
        char ch = Map[r][c];
        if (ch == '#')
        {
            var data = new TileData();
            // The wall glyph depends on what WallTile returns for the cell's position (c, -r).
            WallTile.GetTileData(new Vector3Int(c, -r), null, ref data);
            return data.sprite.name[0];
        }
        if (ch != '.')
            return ch;
        Color color = Cells[r, c].GetComponent<SpriteRenderer>().color;
        // A path tile in any colour other than yellow, green or red, such as the starting white,
        // shows as '.'.
        return color == Color.yellow ? 'y' : color == Color.green ? 'g' : color == Color.red ? 'r' : '.';
    }
}
