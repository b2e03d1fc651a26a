/*
 * Handles the pause panel's three buttons: the first resumes and hides the panel, the second
 * reloads the Game scene and the third loads HomePage. Each one first restores Time.timeScale to
 * 1, because the value set by the pause button is global and persists across scene loads.
 */
using UnityEngine;

public class GamePause : MonoBehaviour
{

    public GameObject obj_AudiosManage;

    public GameObject obj_BtPause1;
    public GameObject obj_BtPause2;
    public GameObject obj_BtPause3;

    // Use this for initialization
    void Start()
    {
        // All three buttons share one handler, which picks the action by comparing the source
        // button.
        obj_BtPause1.GetComponent<tk2dButton>().ButtonUpEvent += OnButtonUpEvent;
        obj_BtPause2.GetComponent<tk2dButton>().ButtonUpEvent += OnButtonUpEvent;
        obj_BtPause3.GetComponent<tk2dButton>().ButtonUpEvent += OnButtonUpEvent;
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnButtonUpEvent(tk2dButton source)
    {
        //播放音乐
        obj_AudiosManage.GetComponent<AudiosManage>().Play("BtUI");
        if (obj_BtPause1.GetComponent<tk2dButton>().Equals(source))
        {
            Time.timeScale = 1f;
            this.gameObject.SetActive(false);
        }
        else if (obj_BtPause2.GetComponent<tk2dButton>().Equals(source))
        {
            Time.timeScale = 1f;
            Application.LoadLevelAsync("Game");
        }
        else if (obj_BtPause3.GetComponent<tk2dButton>().Equals(source))
        {
            Time.timeScale = 1f;
            Application.LoadLevelAsync("HomePage");
        }
    }
}
