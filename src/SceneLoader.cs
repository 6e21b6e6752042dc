/*
 * Loads the scene named by sceneToLoad when LoadScene is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
    public string sceneToLoad;

    public void LoadScene(int level)
    {
        SceneManager.LoadScene(sceneToLoad);
    }
    
}
