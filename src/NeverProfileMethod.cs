/*
 * A marker attribute with no data, allowed only on methods.
 */
using System;

[AttributeUsage(AttributeTargets.Method)]
public class NeverProfileMethod : Attribute
{
    public NeverProfileMethod()
        : base()
	{}
}
