using UnityEngine;

/// <summary>
/// Lives on the object tagged "SceneManager", which the splash activates: it then reads the settings and
/// opens the main menu. It swaps scene objects, drives the current scene each frame and plays the menu
/// music while music is on.
/// </summary>
public class SceneManager : MonoBehaviour
{
	public enum SCENE { MAINMENU_SCENE, LEVEL_SCENE, GAME_SCENE, TUTORIAL_SCENE }

	private BaseScene currentScene;
	private AudioSource music;

	void Awake()
	{
		music = gameObject.AddComponent<AudioSource>();
		music.clip = Resources.Load<AudioClip>("Music");
		music.loop = true;
		GameManager.ReadUserInfo();
		ChangeScene(SCENE.MAINMENU_SCENE);
	}

	void Update()
	{
		if (GameManager.musicOn && !music.isPlaying)
		{
			music.Play();
		}
		else if (!GameManager.musicOn && music.isPlaying)
		{
			music.Stop();
		}
		currentScene.UpdateScript();
	}

	public void ChangeScene(SCENE scene)
	{
		switch (scene)
		{
		case SCENE.MAINMENU_SCENE:
			OpenScene<MainMenuScene>();
			break;
		case SCENE.LEVEL_SCENE:
			OpenScene<LevelScene>();
			break;
		case SCENE.GAME_SCENE:
			OpenScene<GameScene>();
			break;
		case SCENE.TUTORIAL_SCENE:
			OpenScene<TutorialScript>();
			break;
		}
	}

	public void StartLevel(int level)
	{
		OpenScene<LevelGameScene>().StartLevel(level);
	}

	/// <summary>
	/// Clears the old scene and its canvas elements, except the end panel, which the next scene shrinks away.
	/// </summary>
	private T OpenScene<T>() where T : BaseScene, new()
	{
		if (currentScene != null)
		{
			Destroy(currentScene.gameObject);
		}
		Transform canvas = GameObject.Find("Canvas").transform;
		for (int i = 0; i < canvas.childCount; i++)
		{
			if (!canvas.GetChild(i).CompareTag("EndGamePanel"))
			{
				Destroy(canvas.GetChild(i).gameObject);
			}
		}
		T scene = new GameObject(typeof(T).Name).AddComponent<T>();
		scene.sceneManager = this;
		currentScene = scene;
		return scene;
	}
}
