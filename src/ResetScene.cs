using UnityEngine;
using UnityEngine.SceneManagement;

public class ResetScene : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// The scene named "Test" must be included in the build settings, or this load fails.
    /// </summary>
    public void Restart()
    {
        //Reiniciamos el juego cargando la escena con el nombre Test
        SceneManager.LoadScene("Test");
    }
    /// <summary>
    /// Does nothing when running inside the editor.
    /// </summary>
    public void QuitGame()
    {
        //Se sale del juego
        Application.Quit();
    }
}
