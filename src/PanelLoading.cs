/*
 * Shows a loading screen with a random tip and drives its fill bar while StartLoadScene loads a
 * scene. The coroutine first plays a fixed fake fill to 0.98 and then starts the async load. It
 * moves the bar toward the real progress in small steps, one per frame. With isstop, scene
 * activation is held and StartPic appears, so JumpScene must be called to let the scene in.
 * Otherwise the panel closes itself at the end unless isLoadingP is set.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;

public class PanelLoading : MonoBehaviour
{
    public Image progressImg;
    public Text progressNum;
    public Text talk;
    public Transform lightTf;
    public Transform particle_load;
    public Transform particle_end;
    public GameObject LoadingPic;
    public GameObject StartPic;
    bool isStartLoad;
    float ProgressShow;

    System.Random ran = new System.Random();



    /// <summary>
    /// Replaced by the LoadSceneAsync result; JumpScene changes this field, so it only acts on a
    /// load started by StartLoadScene.
    /// </summary>
    AsyncOperation SceneAsyncOperation = new AsyncOperation();

    public string[] talks;
    private Vector3 disPoint;
    private Vector3 initPoint;

    public Sprite[] TipsSprite;

    public Image TipsImage;

    void OnEnable()
    {
        StartPic.SetActive(false);
        LoadingPic.SetActive(true);

        progressImg.fillAmount = 0;
        progressNum.text = ((int)(progressImg.fillAmount * 100)).ToString() + "%";
 
        // Next(0, 11) returns 0 to 10, so talks and TipsSprite each need at least 11 entries,
        // paired by index.
        int tipsNum = ran.Next(0, 11);
        talk.text = string.Empty + talks[tipsNum];
        TipsImage.sprite = TipsSprite[tipsNum];

        GameObject cameraManager = GameObject.Find("CameraManager");
        if (cameraManager) cameraManager.SetActive(false);
    }

    void OnDisable()
    {
        GMGSDK.HideBanner();
    }

    void Start()
    {
        initPoint = particle_load.position;
        // Offset from the start to the end particle; updateParticleLoad moves the light along it
        // in step with the fill amount.
        disPoint = particle_end.localPosition - particle_load.localPosition;
        GMGSDK.ResumeBanner();
    }


    public void exitPanel()
    {
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelLoading);
    }


    public IEnumerator StartLoadScene(string sceneStr, bool isstop,bool isLoadingP)
    {
        isStartLoad = false;
        ProgressShow = 0;
        // Fake phase: 0.02 is added each frame until 0.98, which takes about 49 frames before the
        // real load begins.
        while (!isStartLoad)
        {
            ShowDisprogressGress();
            yield return null;
        }

        float DisplayProgress = 0;
        float ToProgress = 0;

        yield return new WaitForEndOfFrame();
        SceneAsyncOperation = SceneManager.LoadSceneAsync(sceneStr);

        if (isstop)
        {
            SceneAsyncOperation.allowSceneActivation = false;
        }


        // The bar follows the real load, a frame at a time, until the scene is in or, when its
        // activation is held (isstop), until the load stops at 0.9.
        while (SceneAsyncOperation.isDone == false && SceneAsyncOperation.progress < 0.9f)
        {
                ToProgress = SceneAsyncOperation.progress;
            // Catch-up steps of 0.01 per frame; going from 0.30 to a real progress of 0.45 takes
            // about 15 frames.
            while (DisplayProgress < ToProgress)
            {
                DisplayProgress += 0.01f;
                progressImg.fillAmount = DisplayProgress;
                updateParticleLoad();
                progressNum.text = ((int)(progressImg.fillAmount * 100)).ToString() + "%";
                yield return null;
            }
            yield return null;

        }

        if (isstop)
        {
            StartPic.SetActive(true);
            LoadingPic.SetActive(false);
        }


        progressNum.text = "100%";

        // This tail loop only spends a few frames raising DisplayProgress; the image already reads
        // "100%" and is not redrawn.
        ToProgress = 1;
        while (DisplayProgress < ToProgress)
        {
            DisplayProgress += 0.02f;



            yield return null;
        }

        if (!isstop && !isLoadingP)
        {
            exitPanel();
        }



    }

    /// <summary>
    /// Used after a held (isstop) load: it lets the waiting scene activate, unpauses and closes the
    /// panel.
    /// </summary>
    public void JumpScene()
    {
        SceneAsyncOperation.allowSceneActivation = true;
        TimeScale.SetPause(false);
        exitPanel();
    }

    void ShowDisprogressGress()
    {
        if (!isStartLoad)
        {
            ProgressShow += 0.02f;
            progressImg.fillAmount = ProgressShow;
            updateParticleLoad();
            progressNum.text = ((int)(progressImg.fillAmount * 100)).ToString() + "%";

            if (ProgressShow >= 0.98f)
            {
                isStartLoad = true;
            }

        }

    }

    void updateParticleLoad()
    {

        // The x position is the start x plus disPoint.x times the fill, so a fill of 0.5 puts the
        // light halfway.
        lightTf.SetLocalPositionX(particle_load.localPosition.x + disPoint.x * progressImg.fillAmount);
    }
}
