/*
 * Test screen for asset-bundle scenes. It waits for BundleManager to initialize before enabling
 * the load button, loads a scene by its index in the normal or special list, and draws the loading
 * progress and both name lists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadAssetBundleScene : MonoBehaviour
{
    public Button loadScene;

    public bool specialLevel;

    IEnumerator Start()
    {
        // The cache is cleared first, so bundles are fetched again rather than taken from Unity's
        // cache.
        Caching.CleanCache();

        loadScene.interactable = false;

        yield return BundleManager.Initialize();

        loadScene.interactable = true;
    }

    public void LoadScene(int index)
    {
        if (this.specialLevel)
        {
            SceneManager.LoadSceneAsync(BundleManager.specialScenesList[index]);
        }
        else
        {
            SceneManager.LoadSceneAsync(BundleManager.scenesList[index]);
        }
    }

    void OnGUI()
    {
        GUILayout.Label("Progression..." + BundleManager.progression.ToString());

        // Labels are 250 px wide and 25 px tall. The second list starts one column to the right,
        // and each number shown is the index plus one.
        Rect pos = new Rect(250, 0, 250, 25);

        if (BundleManager.scenesList != null && BundleManager.scenesList.Count > 0)
        {
            GUI.Label(pos, "Scenes List");

            for (int i = 0; i < BundleManager.scenesList.Count; i++)
            {
                pos.y += 25;
                GUI.Label(pos, (i + 1) + " - " + BundleManager.scenesList[i]);
            }
        }

        pos.x += 250;
        pos.y = 0;

        if (BundleManager.specialScenesList != null && BundleManager.specialScenesList.Count > 0)
        {
            GUI.Label(pos, "Special Scenes List");

            for (int i = 0; i < BundleManager.specialScenesList.Count; i++)
            {
                pos.y += 25;
                GUI.Label(pos, (i + 1) + " - " + BundleManager.specialScenesList[i]);
            }
        }
    }

}
