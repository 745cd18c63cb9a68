/*
 * Button handlers that load scene 0 or the level index saved in player preferences.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class WinLoseManager : MonoBehaviour
{
    public void BTM()
    {
        SceneManager.LoadScene(0);
    }
    public void Replay()
    {
        SceneManager.LoadScene(PlayerPrefs.GetInt("CurrLevelIndex"));
    }

}
