/*
 * Passes a scene load, by name or by build index, straight to SceneManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Loading_ : MonoBehaviour
{
	public void LoadScene(string sceneName)
	{
		SceneManager.LoadScene(sceneName);
	}

	public void LoadScene(int sceneIndex)
	{
		SceneManager.LoadScene(sceneIndex);
	}
}
