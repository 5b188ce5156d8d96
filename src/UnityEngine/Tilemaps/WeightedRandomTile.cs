/*
 * A tile that picks one of several weighted sprites per cell, seeding Random from the cell
 * coordinates so the same location and sprite list give the same pick on every redraw.
 */
using UnityEngine;
using System;
using UnityEngine.Tilemaps;

namespace UnityEngine.Tilemaps
{
	[System.Serializable]
	public class WeightedRandomTile : Tile
	{
		[SerializeField]
		public WeightedSprite[] Sprites;

		public override void GetTileData(Vector3Int location, ITilemap tileMap, ref TileData tileData)
		{
			base.GetTileData(location, tileMap, ref tileData);

			if ( Sprites != null && Sprites.Length > 0 )
			{
				long seed = location.x;
				seed = seed + 2882343476L + (seed << 15);
				seed = (seed + 159903659L) ^ (seed >> 11);
				// Reseeding on every call makes the pick independent of earlier Random use, though
				// it also resets the shared Random state.
				seed = seed ^ location.y;
				seed = seed + 1185682173L + (seed << 7);
				seed = (seed + 3197579439L) ^ (seed << 11);

				UnityEngine.Random.InitState((int)seed);
				int totalWeight = 0;
				foreach( var obj in Sprites )
				{
					totalWeight += obj.Weight;
				}

				int result = UnityEngine.Random.Range(0, totalWeight);
				foreach( var obj in Sprites )
				{
					// Example: weights 1 and 3 give a total of 4; a roll of 2 drops to 1, then to
					// -2, so the second sprite is chosen.
					result -= obj.Weight;
					if ( result < 0 )
					{
						tileData.sprite = obj.Sprite;
						break;
					}
				}
			}
		}
	}
}
