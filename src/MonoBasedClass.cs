using UnityEngine;

public class MonoBasedClass : MonoBehaviour
{
	public TestMethod link;
	NotMonoBased noMono;

	// Use this for initialization
	void Start ()
	{	
		TestAMethodFromUpdate();

		noMono = new NotMonoBased();
	}

	// Update is called once per frame
	void Update ()
	{
		TestAMethodFromUpdate();

		if (link != null)
			link.PublicMethod();

		// noMono is set in Start, which Unity runs before this object's first Update.
		noMono.AMethod();
	}

	void TestAMethodFromUpdate()
	{
		int x = 1;
		x = x * 222;
	}
}

public class NotMonoBased
{
	public void AMethod()
	{	
	}
}
