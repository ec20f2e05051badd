/*
 * Start passes six JustAnEnum values in turn to Test, whose body is empty.
 */
using UnityEngine;

public class EnumTest : MonoBehaviour
{
	void Start() 
	{
		Test(JustAnEnum.Red);
		Test(JustAnEnum.Yellow);
		Test(JustAnEnum.Orange);
		Test(JustAnEnum.Blue);
		Test(JustAnEnum.RedOrBlue);
		Test(JustAnEnum.AnythingButYellow);
	}

	void Test(JustAnEnum color)
	{
	}
}
