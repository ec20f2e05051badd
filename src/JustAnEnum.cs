/*
 * Colour flags as powers of two, plus two ORed combinations.
 */
using System;

[Flags]
public enum JustAnEnum
{
	Red = 1,
	Yellow = 2,
	Orange = 4,
	Blue = 8,
	RedOrBlue = Red | Blue,
	AnythingButYellow = Red | Orange | Blue
}
