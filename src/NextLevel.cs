using UnityEngine;
using UnityEngine.UI;

public class NextLevel : MonoBehaviour {
    public string Level;
    private int myLevel;
    public int levelnum;
    private int myWorld;
    public int World;
    public Text DebugTextField; 

    // Use this for initialization
    void Start()
    {
        if(DebugTextField != null) {

            DebugTextField.text = "LVL"+PlayerPrefs.GetInt("levelUnlocked")+" - W"+PlayerPrefs.GetInt("worldUnlocked");
        }


    }
    /// <summary>
    /// Moves the player to Level and saves progress. Reaching a higher world resets the saved level
    /// to 0, so within the same world the level only ever goes up; an earlier world leaves it.
    /// </summary>
    public void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player") {
            // lets load some temporary data
            myLevel = PlayerPrefs.GetInt("levelUnlocked");
            myWorld = PlayerPrefs.GetInt("worldUnlocked");
            // lets check the world number before we go checking level values
            if (myWorld < World)
            {
                //activate it
                PlayerPrefs.SetInt("worldUnlocked", World);
                PlayerPrefs.SetInt("levelUnlocked", 0);
                Debug.Log("setting world new unlock");
            
            }else if (myWorld == World){
            // lets just double check our level position
            if (myLevel <= levelnum)
            {
                    PlayerPrefs.SetInt("levelUnlocked", levelnum);
            }
            }
            Debug.Log(" my world is " + myWorld);
            Debug.Log(" my level is " + myLevel);
            // Runs on every stay frame until the scene load takes over.
            Application.LoadLevel(Level);
    }
    }
    public void GoToLevel(){
        Application.LoadLevel(Level);
    }
}
