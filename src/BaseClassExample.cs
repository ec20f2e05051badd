/*
 * A three-level override chain in which each Update only calls base, so every frame runs the base
 * square-root and hash arithmetic once.
 */
using UnityEngine;

public class BaseClassExample : MonoBehaviour
{
	protected virtual void Update ()
	{
		float a = Mathf.Sqrt(46);
		a += a * Mathf.Sqrt(68);
		a += a.GetHashCode();
	}
}

public class BaseClassExampleMethodOverridingA : BaseClassExample 
{
	protected override void Update ()
	{
		base.Update();
	}
}

public class BaseClassExampleMethodOverridingB : BaseClassExampleMethodOverridingA 
{
	protected override void Update ()
	{
		base.Update();
	}
}
