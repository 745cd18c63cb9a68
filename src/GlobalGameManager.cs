/*
 * Ends levels. Lose loads scene 5, Win loads scene 6, and clearing every Enemy and MotherShip
 * triggers a win outside scene 4.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class GlobalGameManager : MonoBehaviour
{
    public void Lose()
    {
        PlayerPrefs.SetInt("CurrLevelIndex", SceneManager.GetActiveScene().buildIndex);
        SceneManager.LoadScene(5);

    }
    public void Win()
    {
        // Progress moves only when the newest unlocked level is won. With Mission at 2, winning
        // scene 2 stores 3, while replaying scene 1 changes nothing.
        if (SceneManager.GetActiveScene().buildIndex == PlayerPrefs.GetInt("Mission"))
        {
            PlayerPrefs.SetInt("Mission", PlayerPrefs.GetInt("Mission") + 1);
        }
        SceneManager.LoadScene(6);
    }
    // Update is called once per frame
    void Update()
    {
        if (GameObject.FindGameObjectsWithTag("MotherShip").Length == 0 && GameObject.FindGameObjectsWithTag("Enemy").Length == 0)
        {
            if(SceneManager.GetActiveScene().buildIndex != 4)
                Win();
        }
    }
}
