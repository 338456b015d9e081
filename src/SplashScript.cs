using UnityEngine;

public class SplashScript : MonoBehaviour {

	private int count;
	private bool stop;
	public GameObject sceneManager;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Activates the scene manager on the seventh Update. stop ensures this happens only once.
		if (count++>5 && !stop) {
			stop = true;
			sceneManager.SetActive(true);
		}
	}
}
