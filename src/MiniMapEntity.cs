/*
 * Holds per-object minimap settings in public fields with no logic of its own; showDetails starts
 * off and rotateWithObject on.
 */
using System.Collections.Generic;
using UnityEngine;

public class MiniMapEntity
{
    public bool showDetails = false;
    public Sprite icon;
    public Vector3 upAxis;
    public float rotation;
    public Vector2 size;
    public bool clampInBorder;
    public float clampDist;
    public List<GameObject> mapObjects;

    public bool rotateWithObject = true;
}
