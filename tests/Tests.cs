/*
 * Builds the example scene through Program and drives it with Program.Play or raw Engine.Frame
 * calls, then checks the player's position, the path-finding state, tile colours, node distances
 * and the output table. The last test draws sprites from a weighted tile directly. The constructor
 * runs Program.Start before each test, and LoadScene clears the engine's objects and overlaps, so
 * every test begins with the player on node 1 and fresh cells. The helpers read cells by map row
 * and column, not by world position.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.UI;
using Xunit;

// One class, so the tests take the stand-in's static scene one at a time.
public class Tests
{
    public Tests()
    {
        Program.Start();
    }

    private static PathFinding Finder => Program.Player.GetComponent<PathFinding>();

    private static void Play(string words)
    {
        foreach (string word in words.Split(' '))
            Program.Play(word);
    }

    /// <summary>
    /// Single throws unless every listed cell has the same colour, so one assert covers a whole run
    /// of tiles.
    /// </summary>
    private static Color ColorAt(int r, params int[] columns)
    {
        var colors = columns.Select(c => Program.Cells[r, c].GetComponent<SpriteRenderer>().color).Distinct();
        return colors.Single();
    }

    /// <summary>
    /// The cell must hold a Node; on a path or wall cell GetComponent gives null and reading
    /// Distance throws.
    /// </summary>
    private static int DistanceAt(int r, int c) => Program.Cells[r, c].GetComponent<Node>().Distance;

    [Fact]
    public void KeyMovesOneTileAndAnEarlyPressQueuesAnother()
    {
        Play("d");
        Assert.Equal(new Vector3(2, -1, 0), Program.Player.transform.position);
        // The key-down frame starts a step towards (3,-1) and the extra frame keeps it under way,
        // so the next "d" lands before that step ends and must still add a second tile, giving
        // column 4.
        Engine.Frame(KeyCode.RightArrow);
        Engine.Frame();
        Play("d");
        Assert.Equal(new Vector3(4, -1, 0), Program.Player.transform.position);
    }

    [Fact]
    public void SpacePicksOnlyAReachedNode()
    {
        // Node 3 at (1,-3) is reached but not yet visited, so space there leaves the state Idle;
        // back on node 1, the only visited node, it holds.
        Play("s s space");
        Assert.Equal(PathFinding.EState.Idle, Finder.State);
        Assert.False(Program.SuggestUI.activeSelf);
        Play("w w space");
        Assert.Equal(PathFinding.EState.Hold, Finder.State);
        Assert.Equal("Picking Node 1", Program.SuggestUI.GetComponent<Text>().text);
    }

    [Fact]
    public void WalkToANodeStoresItsDistance()
    {
        Text table = Program.Output.GetComponent<Text>();
        Assert.Contains("Node 2 : INF", table.text);
        // The walk from node 1 to node 2 crosses the path tiles in columns 2 to 4, so the stored
        // distance is 3.
        Play("space d d d d");
        Assert.Equal(3, DistanceAt(1, 5));
        Assert.True(Program.Cells[1, 5].GetComponent<Node>().Visited);
        Assert.Equal(Color.green, ColorAt(1, 2, 3, 4));
        Assert.Contains("Node 2 : 3", table.text);
    }

    [Fact]
    public void ShorterOrEqualWalkWinsAndLongerLoses()
    {
        // 1-3-4-2 gives node 2 the distance 7 over column 6.
        Play("space s s space d d d d d space w w a");
        Assert.Equal(7, DistanceAt(1, 5));
        // Returns along row 1 to node 1, then walks the direct route of 3, which beats the stored
        // 7 and turns column 6 red.
        Play("a a a a space d d d d");
        Assert.Equal(3, DistanceAt(1, 5));
        Assert.Equal(Color.red, ColorAt(1, 6));
        Assert.Equal(Color.green, ColorAt(1, 2, 3, 4));
        // 1-2-4 ties 1-3-4 at 5 and replaces it.
        Play("space d s s");
        Assert.Equal(5, DistanceAt(3, 6));
        Assert.Equal(Color.red, ColorAt(3, 2, 3, 4, 5));
        Assert.Equal(Color.green, ColorAt(1, 6));
        // From node 4, whose distance is 5, the walk over column 6 gives 5 + 2 = 7, longer than 3,
        // so it loses and turns red.
        Play("space w w a");
        Assert.Equal(3, DistanceAt(1, 5));
        Assert.Equal(Color.red, ColorAt(1, 6));
        // Back onto the picked node without passing another.
        Play("space a d");
        Assert.Equal(3, DistanceAt(1, 5));
        Assert.Equal(Color.red, ColorAt(1, 4));
    }

    [Fact]
    public void WallDropsTheWalk()
    {
        // The step up from (2,-1) runs into row 0, which is all wall.
        Play("space d w");
        Assert.Equal(PathFinding.EState.Idle, Finder.State);
        Assert.Equal(Color.red, ColorAt(1, 2));
    }

    [Fact]
    public void ResetRestoresTheScene()
    {
        Play("space d d d d reset");
        // Each row ends in a space before the newline; after reset only node 1, visited from the
        // start, reads 0.
        Assert.Equal("Node 1 : 0 \nNode 2 : INF \nNode 3 : INF \nNode 4 : INF \n", Program.Output.GetComponent<Text>().text);
        Assert.Equal(Color.white, ColorAt(1, 2, 3, 4));
        Assert.Equal(new Vector3(1, -1, 0), Program.Player.transform.position);
    }

    [Fact]
    public void WeightedRandomTileKeepsEachCellsSprite()
    {
        Sprite never = new Sprite(), one = new Sprite(), other = new Sprite(), fallback = new Sprite();
        var tile = new WeightedRandomTile
        {
            sprite = fallback,
            Sprites = new[]
            {
                new WeightedSprite { Sprite = never, Weight = 0 },
                new WeightedSprite { Sprite = one, Weight = 1 },
                new WeightedSprite { Sprite = other, Weight = 1 },
            },
        };
        var drawn = Draw(tile);
        // Drawing the same cells twice must match, so a cell's sprite depends on its position and
        // not on the draw order.
        Assert.Equal(drawn, Draw(tile));
        Assert.DoesNotContain(never, drawn);
        Assert.Contains(one, drawn);
        Assert.Contains(other, drawn);
        tile.Sprites = new[] { new WeightedSprite { Sprite = one, Weight = 0 } };
        // With no positive weight left, every cell falls back to the tile's own sprite.
        Assert.All(Draw(tile), sprite => Assert.Same(fallback, sprite));
    }

    // The sprites of a row of cells, drawn one after another.
    private static List<Sprite> Draw(Tile tile)
    {
        return Enumerable.Range(0, 50).Select(x =>
        {
            var data = new TileData();
            // The row is fixed at y = 7 and runs x from 0 to 49.
            tile.GetTileData(new Vector3Int(x, 7), null, ref data);
            return data.sprite;
        }).ToList();
    }
}
