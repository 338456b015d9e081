/*
 * Holds a deltaTime field; its Update and OnGUI bodies are empty.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{
	float deltaTime = 0;
		
	void Update()
	{
	}

	void OnGUI()
	{
	}
}
