/*
 * Keeps its GameObject alive across scene loads from its first Start on.
 */
using UnityEngine;

public class DontDestroyObj : MonoBehaviour
{
	void Start ()
	{
		DontDestroyOnLoad (gameObject);
	}
}
