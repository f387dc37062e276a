using UnityEngine;

public class Stain : MonoBehaviour {
	// Update is called once per frame
	void Update () {
		// Removes the parent, not only this object, once it falls below y -5.
		if(transform.position.y < -5f)
			Destroy (gameObject.transform.parent.gameObject);
	}
}
