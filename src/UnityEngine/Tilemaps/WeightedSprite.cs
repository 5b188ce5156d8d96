/*
 * Pairs a sprite with an integer weight as one serializable value.
 */
using System;
using System.Linq.Expressions;
using UnityEngine.Serialization;

namespace UnityEngine.Tilemaps
{
    [Serializable]
    public struct WeightedSprite
    {
        public Sprite Sprite;
        public int Weight;
    }
}
