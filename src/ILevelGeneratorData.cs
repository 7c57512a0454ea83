/*
 * Read-only level settings: candidate x positions, source boxes, fall parameters, spawn interval,
 * start height and depth.
 */
using System.Collections.Generic;
using UnityEngine;

public interface ILevelGeneratorData
{
    List<float> XPositions { get;}
    float Grarity { get;}
    float StartSpeed { get;}
    float TimeIntervalToNextBox { get;}
    List<BoxSource> SourceBoxes { get;}
    float StartHeight { get;}
    float Depth{get;}
}
