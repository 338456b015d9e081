using UnityEngine;

/// <summary>
/// A scene script: the SceneManager sets sceneManager when it opens the scene and calls UpdateScript
/// every frame.
/// </summary>
public class BaseScene : MonoBehaviour
{
	public SceneManager sceneManager;

	public virtual void UpdateScript()
	{
	}

	public virtual void RenderScript()
	{
	}
}
