/*
 * Data holders for the cross-promotion list: each GameWL is one promoted game, and GameWLManager
 * gathers them with the list's screen positions.
 */
using System.Collections.Generic;
using UnityEngine;

// One game of the cross-promotion list.
public class GameWL
{
    public int adtype;
    public string name;
    public string package;
    public string img;
    public string filename;
    public bool bMenuShow;
    public bool bStoreShow;
    public bool bPlayShow;
    public bool bExitShow;
    public int showinterval;
    public int showcount;
}

// The cross-promotion list; id is its version.
public class GameWLManager
{
    public int id;
    public Vector2 menuShowPos;
    public Vector2 storeShowPos;
    public Vector2 playShowPos;
    public Vector2 exitShowPos;
    public List<GameWL> games = new List<GameWL>();

    /// <summary>
    /// Only appends, with no check for a game already in the list.
    /// </summary>
    public void addGameWL(GameWL gameWL)
    {
        games.Add(gameWL);
    }
}
