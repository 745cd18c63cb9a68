/*
 * Builds the mission select screen. All four buttons start locked, then the stored "Mission" count
 * unlocks buttons and swaps in their sprites from mission 1 upward. The buttons load scenes by
 * build index or quit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MissionUnlock : MonoBehaviour
{
    int missionCount; 
    public Image img1;
    public Image img2;
    public Image img3;
    public Image img4;
    public Button b1;
    public Button b2; 
    public Button b3;
    public Button b4;

    public Sprite s1;
    public Sprite s2;
    public Sprite s3;
    public Sprite s4;
    // Start is called before the first frame update
    void Start()
    {
        b1.interactable = false;
        b2.interactable = false;
        b3.interactable = false;
        b4.interactable = false;
        if(PlayerPrefs.HasKey("Mission"))
        {
            missionCount = PlayerPrefs.GetInt("Mission");
        }
        else
        {
            // A first launch seeds the key at 1, so mission 1 opens and the Win handler has a
            // value to compare against.
            missionCount = 1;
            PlayerPrefs.SetInt("Mission", 1);
        }

        // Counts above 4 unlock all four buttons, and a stored count below 1 leaves every button
        // locked.
        for(int i = 1; i <= missionCount; i++)
        {

            if(i == 1)
            {
               img1.sprite = s1;
                b1.interactable = true;
            }
            else if(i == 2)
            {
                img2.sprite = s2;
                b2.interactable = true;
            }
            else if( i == 3 )
            {
                img3.sprite = s3;
                b3.interactable = true;
            }
            else if(i == 4)
            {
                img4.sprite = s4;
                b4.interactable = true;
            }
        }
    }
    

    public void LoadLevel(int index)
    {
        SceneManager.LoadScene(index);
    }
    public void Quit()
    {
        Application.Quit();
    }
}
