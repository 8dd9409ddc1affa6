/*
 * Grows the object from MinScale to MaxScale over timeDown, and Complete then shrinks it back over
 * timeComplete, while Update spins it about the z axis by Speed degrees each frame.
 */
using UnityEngine;

public class MonterHealthTaget : MonoBehaviour {

	public float MaxScale;
	public float MinScale;
	public float timeDown;
	public float timeComplete;
	public float Speed;

	void OnEnable()
	{
		Common.ValueFromTo (gameObject, MinScale, MaxScale, timeDown, "LoacalScale", "Complete", iTween.EaseType.easeInOutQuart);
	}

	void Update()
	{
		transform.eulerAngles = new Vector3 (transform.eulerAngles.x,
			transform.eulerAngles.y, transform.eulerAngles.z + Speed);
	}


	void LoacalScale(float a)
	{
		transform.localScale = new Vector3 (a, a, a);
	}

	void Complete(){		
		Common.ValueFromTo (gameObject, MaxScale, MinScale, timeComplete, "LoacalScale", iTween.EaseType.easeInOutQuart);
	}
}
