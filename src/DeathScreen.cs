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
        // Runs every frame while the count is under 20, so the scene load is requested on the
        // first frame.
        if (timer < 20)
        {
            SceneManager.LoadScene("_TitleScene");
        }
        
    }
}
