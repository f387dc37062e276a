/*
 * Destroys its GameObject four seconds after Start runs.
 */
using UnityEngine;

public class AutoDestroy : MonoBehaviour
{
	void Start()
	{
		Destroy( gameObject, 4 );
	}
}
