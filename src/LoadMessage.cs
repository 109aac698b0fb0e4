/*
 * Steps through myMsg on the GameManager's MessageUI panel, one line per MessageAction, blocking
 * player walking while lines remain. Once the index passes the end, it clears and hides the panel
 * and allows walking again.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadMessage : MonoBehaviour {
    public GameObject GMRefMSGSystem;
    public int messageCount;
    public string[] myMsg;

    // Use this for initialization
    void Start()
    {
        GMRefMSGSystem = FindObjectOfType<GameManager>().gameObject;
       
    }
   
        public void MessageAction()
        {
        if(GetComponent<ASSound>() != null)
        {
            GetComponent<ASSound>().Run();
        }
        if (myMsg.Length > messageCount)
         {
             GMRefMSGSystem.GetComponent<GameManager>().MessageUI.GetComponentInChildren<Text>().text = myMsg[messageCount];
           messageCount++;
           GameObject.Find("Player").GetComponent<AgentController>().WalkingAllowed=false;
         }else{
             GMRefMSGSystem.GetComponent<GameManager>().MessageUI.GetComponentInChildren<Text>().text=string.Empty;
             GMRefMSGSystem.GetComponent<GameManager>().MessageUI.SetActive(false);
          GameObject.Find("Player").GetComponent<AgentController>().WalkingAllowed=true;

         }
        }

    }
