/*
 * Base for surfaces that turn a hit's normal, velocity and point into a BounceInformation result.
 */
using UnityEngine;

public abstract class BouncableWall : MonoBehaviour
{
	public abstract BounceInformation GetBounce(Vector2 hitNormal, Vector2 impactVelocity,Vector2 hitPoint);
}
