using UnityEngine;

/// <summary>
/// What a surface answers to a hit: whether it kills, and the velocity the ball leaves with.
/// </summary>
public struct BounceInformation
{
	public bool LethalImpact;
	public Vector2 ReflectionVelocity;
}
