using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;
using System;

public class GridFunctions : MonoBehaviour
{
    [SerializeField] private Tilemap groundMap;
    [SerializeField] private Tilemap navMap;

    public static GridFunctions Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Returns only the four orthogonal cells that have ground; e.g. a tile with ground on its left
    /// and right only yields two entries.
    /// </summary>
    public List<Vector3Int> getNeighbors(Vector3Int coords)
    {
        List<Vector3Int> neighbors = new List<Vector3Int>();
        for (int i = -1; i <= 1; i++)
        {
            for (int j = -1; j <= 1; j++)
            {
                if (i == 0 && j == 0) continue;  //if the neighbor is this block, skip it.
                if (Math.Abs(i) + Math.Abs(j) > 1) continue;    //no diagonals
                Vector3Int neighborGridPos = new Vector3Int(coords.x + i, coords.y + j, 0);
                if (groundMap.HasTile(neighborGridPos)) neighbors.Add(neighborGridPos);
            }
        }
        return neighbors;
    }

    /// <summary>
    /// Scans x from -range to range on the centre row, plus only the cells directly above and
    /// below, since the diagonal filter drops every other cell with j of 1 or -1. For range 2 that
    /// checks up to six cells, only those with ground.
    /// </summary>
    public List<Vector3Int> getRange(Vector3Int coords, int range)
    {
        List<Vector3Int> neighbors = new List<Vector3Int>();
        for (int i = -range; i <= range; i++)
        {
            for (int j = -1; j <= 1; j++)
            {
                if (i == 0 && j == 0) continue;  //if the neighbor is this block, skip it.
                if (i != 0 && j != 0) continue;    //no diagonals
                Vector3Int neighborGridPos = new Vector3Int(coords.x + i, coords.y + j, 0);
                if (groundMap.HasTile(neighborGridPos)) neighbors.Add(neighborGridPos);
            }
        }
        return neighbors;
    }

    /// <summary>
    /// True when at least two orthogonal ground neighbours exist.
    /// </summary>
    public bool hasAtLeastTwoNeighbors(Vector3Int coords)
    {
        if (getNeighbors(coords).Count > 1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// True only when all four orthogonal neighbours have ground.
    /// </summary>
    public bool hasFourNeighbors(Vector3Int coords)
    {
        if (getNeighbors(coords).Count > 3)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Returns the first ground cell from getRange that has no nav tile, widening i from 1 up to
    /// 199; if none is found it shows a message and returns the origin cell.
    /// </summary>
    public Vector3Int getNearestWalkableTile(Vector3Int coords)
    {
        bool found = false;
        //increase the distance from the given coordinate until a point is found, or we exceed a range of 200 and give up
        for (int i = 1; !found && i < 200; i++)
        {
            List<Vector3Int> possibleCoords = getRange(coords, i);
            foreach (Vector3Int pointCoords in possibleCoords)
            {
                if (!navMap.HasTile(pointCoords))
                {
                    found = true;
                    return pointCoords;
                }
            }
        }
        // Reached only when every searched ring failed.
        MessageManager.Instance.ShowMessage("exiled from area");
        return new Vector3Int(0, 0, 0);
    }
}
