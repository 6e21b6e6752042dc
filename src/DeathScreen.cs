using UnityEngine;
using UnityEngine.SceneManagement;

public class DeathScreen : MonoBehaviour
{
    /// <summary>
    /// Counts frames, not seconds, so its pace follows the frame rate.
    /// </summary>
    private int timer;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        timer++;
        // Once the count passes 20, the scene load is requested.
        if (timer > 20)
        {
            SceneManager.LoadScene("_TitleScene");
        }
        
    }
}
