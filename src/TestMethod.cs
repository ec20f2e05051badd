using UnityEngine;

public class TestMethod : MonoBehaviour
{
	// Called every frame by MonoBasedClass through its link.
	public void PublicMethod()
	{
		float a = Mathf.Sqrt(12);
		a = a * 2.5f;
	}
}
