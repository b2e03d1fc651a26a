/*
 * Controls the game scene: it switches on the play mode chosen through LevelChangeModel.GetModel2,
 * animates the start hint and starts a random background track. It also handles the game-over and
 * pause buttons and the Android back key. Pausing sets Time.timeScale to 0, and GamePause sets it
 * back.
 */
using UnityEngine;
using System;

public class GameMain : MonoBehaviour
{
    public GameObject obj_ExitPanel;
    public GameObject obj_AudiosManage;
    public GameObject obj_ArcadeSchema;
    public GameObject obj_ZanSchema;
    public GameObject obj_StartPrompt;
    public GameObject obj_GameOver;
    public GameObject obj_BtPause;
    public GameObject obj_PausePanel;

    // Use this for initialization
    void Start()
    {
        // Both buttons share OnButtonUpEvent, which tells them apart by comparing the source
        // button.
        obj_GameOver.GetComponent<tk2dButton>().ButtonUpEvent += OnButtonUpEvent;
        obj_BtPause.GetComponent<tk2dButton>().ButtonUpEvent += OnButtonUpEvent;
        int iModel = LevelChangeModel.GetModel2();
        switch (iModel)
        {
            case 1:
                {
                    obj_ArcadeSchema.SetActive(true);
                }
                break;
            case 2:
                {
                    obj_ZanSchema.SetActive(true);
                }
                break;
        }

        // Moves the start hint 48 units along x and back again, easing in and out over 1.5 s each
        // way, repeating.
        iTween.MoveBy(obj_StartPrompt, iTween.Hash("x", 48f, "y", 0f, "LoopType", iTween.LoopType.pingPong, "EaseType", "easeInOutQuad", "time", 1.5f));

        //b 随机背景音乐
        int iRandomBg = UnityEngine.Random.Range(1, 4);
        // The int overload Random.Range(1, 4) returns 1, 2 or 3, choosing among the three tracks.
        switch (iRandomBg)
        {
            case 1:
                obj_AudiosManage.GetComponent<AudiosManage>().Play("Bg1");
                break;
            case 2:
                obj_AudiosManage.GetComponent<AudiosManage>().Play("Bg2");
                break;
            case 3:
                obj_AudiosManage.GetComponent<AudiosManage>().Play("Bg3");
                break;
            case 4:
                obj_AudiosManage.GetComponent<AudiosManage>().Play("Bg3");
                break;
        }
        // When audio is turned off, removing this object's AudioListener means nothing in the
        // scene is heard.
        if (!AudiosManage.GetAudio())
        {
            Destroy(GetComponent("AudioListener"));
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Checked only on Android. The key opens the exit panel, and further presses do nothing
        // while the panel is active.
        if (Application.platform == RuntimePlatform.Android)
        {
            //返回键
            if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
            {
                if (!(obj_ExitPanel.activeInHierarchy))
                {
                    obj_ExitPanel.SetActive(true);
                }
            }
        }
    }

    private void OnButtonUpEvent(tk2dButton source)
    {
        //播放音乐
        obj_AudiosManage.GetComponent<AudiosManage>().Play("BtUI");
        // The click sound plays before the buttons are told apart, so every press gives feedback.
        if (obj_GameOver.GetComponent<tk2dButton>().Equals(source))
        {
            Application.LoadLevelAsync("GameOver");
        }
        else if (obj_BtPause.GetComponent<tk2dButton>().Equals(source))
        {
            // Freezes scaled time, which halts ArcadeSchemaMain's countdown until GamePause sets
            // the scale back to 1.
            Time.timeScale = 0f;
            obj_PausePanel.SetActive(true);
        }
    }
}
