using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The "LoadScreen" scene's script: it loads the scene that the statics name, -1 being the menu.
/// </summary>
public class LoadSc : MonoBehaviour
{
	public static int worldSelected = -1;
	public static int nextScene;
	public static int prevScene;
	public static bool fromBundle;
	public static bool specialPrevLevelScene;
	public static bool specialNextLevelScene;
	public static float ejeY;

	void Start ()
	{
		if (nextScene == -1) {
			SceneManager.LoadSceneAsync ("Menu");
		} else if (fromBundle) {
			SceneManager.LoadSceneAsync (specialNextLevelScene ? BundleManager.specialScenesList [nextScene] : BundleManager.scenesList [nextScene]);
			fromBundle = specialNextLevelScene = false;
		} else {
			SceneManager.LoadSceneAsync (nextScene);
		}
	}
}
