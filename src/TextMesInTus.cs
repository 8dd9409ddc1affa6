/*
 * Copies the inspector-set sorting layer name and order onto this object's MeshRenderer at Start.
 */
using UnityEngine;

public class TextMesInTus : MonoBehaviour
{
	public int SortingOrder;
	public string SortingLayerName = "Default";

	void Start ()
	{
		gameObject.GetComponent<MeshRenderer> ().sortingLayerName = SortingLayerName;
		gameObject.GetComponent<MeshRenderer> ().sortingOrder = SortingOrder;
	}
}
