// Stand-in for the Damage class of the Asset Store melee scripts: who dealt a hit and where.
using System;
using UnityEngine;

[Serializable]
public class Damage
{
    public Transform sender;
    public Vector3 hitPosition;
}
