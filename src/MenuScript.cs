/*
 * Button handlers that load scenes by build index or quit the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuScript : MonoBehaviour
{
    public void playbutton()
    {

        SceneManager.LoadScene(2);

   

    }

    public void quitbutton()
    {
        Application.Quit();
    }

    public void devam()
    {
       


        SceneManager.LoadScene(1);

    }


}
