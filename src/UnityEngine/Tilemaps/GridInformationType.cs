/*
 * Lists the kinds of value a grid information entry can hold.
 */
using System;
using UnityEngine;

namespace UnityEngine.Tilemaps
{
    [Serializable]
    internal enum GridInformationType
    {
        Integer,
        String,
        Float,
        Double,
        UnityObject,
        Color,
    }
}
