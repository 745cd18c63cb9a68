using UnityEngine;
using TMPro;
public class Gem : MonoBehaviour
{
    public TextMeshProUGUI text;
    private float time;
    private float timerLength = 60;
    private bool movedUp;
    public GameObject gem;
    // Start is called before the first frame update
    void Start()
    {
      
    }

    // Update is called once per frame
    void Update()
    {
        text.text = Mathf.RoundToInt(time).ToString();
        // After 60 seconds the gem is shown once; the timer then stops and the displayed value
        // stays at about 60.
        if (time > timerLength)
        {
            if (!movedUp)
            {
                gem.SetActive(true);

                movedUp = true;


            }
        }
        else if (time < timerLength)
        {
            time += Time.deltaTime;
            print(time);
        }
    }
}
