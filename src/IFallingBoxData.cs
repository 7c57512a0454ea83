/*
 * Settable start state for one falling box: spawn point, source, gravity and initial speed.
 */
using UnityEngine;

public interface IFallingBoxData
{
    Vector3 StartPosition { get; set; }
    BoxSource SourceGO { get; set; }
    float Gravity { get; set; }
    float StartSpeed { get; set; }
}
