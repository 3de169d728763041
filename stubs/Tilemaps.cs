// Stand-in for Unity's tile maps, on a square grid of cell size 1: a cell's world point is its corner.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Tilemaps
{
    public class TileBase : Object { }

    public class Tile : TileBase { }

    public class Tilemap : Component
    {
        Dictionary<Vector3Int, TileBase> cells = new Dictionary<Vector3Int, TileBase>();

        public T GetTile<T>(Vector3Int position) where T : TileBase => cells.GetValueOrDefault(position) as T;
        public bool HasTile(Vector3Int position) => cells.ContainsKey(position);

        public void SetTile(Vector3Int position, TileBase tile)
        {
            if (tile == null) cells.Remove(position);
            else cells[position] = tile;
        }

        /// <summary>The painted cells' bounds, as cellBounds.</summary>
        public Vector3Int origin => cells.Count == 0 ? default : new Vector3Int(cells.Keys.Min(c => c.x), cells.Keys.Min(c => c.y), cells.Keys.Min(c => c.z));
        public Vector3Int size => cells.Count == 0 ? default : new Vector3Int(
            cells.Keys.Max(c => c.x) - origin.x + 1, cells.Keys.Max(c => c.y) - origin.y + 1, cells.Keys.Max(c => c.z) - origin.z + 1);

        public Vector3 CellToWorld(Vector3Int cell) => new Vector3(cell.x, cell.y, cell.z);
        public Vector3Int WorldToCell(Vector3 position) =>
            new Vector3Int((int)MathF.Floor(position.x), (int)MathF.Floor(position.y), (int)MathF.Floor(position.z));
    }

    /// <summary>Overlaps another collider when its tile map has a tile at the cell of the other's position.</summary>
    public class TilemapCollider2D : Collider2D
    {
        internal override bool Overlap(Collider2D other)
        {
            Vector3Int cell = GetComponent<Tilemap>().WorldToCell(other.transform.position);
            return !(other is TilemapCollider2D) && GetComponent<Tilemap>().HasTile(new Vector3Int(cell.x, cell.y, 0));
        }
    }
}
