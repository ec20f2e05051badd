/*
 * UI hooks that load a scene by build index or by name through SceneManager, or quit the
 * application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChangeScene : MonoBehaviour {

    public void LoadScene (int id){
        SceneManager.LoadScene(id);
    }
    public void LoadScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }
    public void Quit()
    {
        Application.Quit();
    }
}
