/*
 * Holds the splash screen until three things finish: loading the next scene's content, the minimum
 * showing time, and the update check. Each completion sets its flag and calls ActivateScene, so
 * the order does not matter; the scene is activated only once all three are done and no new
 * version was reported.
 */
using UnityEngine;

public class SplashGameManager : MonoBehaviour 
{
    public SceneName NextScene;
    public float ShowingTimeMin = 5f;

    private bool isCheckNewVersionFinish;
    private bool hasNewVersion;

    private bool isLoadcontentFinish;
    private bool isShowingTimeFinish;

    public ContentLoader contentLoader;

    public void OnEnable()
    {
        Singleton<UpdateChecker>.Instance.OnFinish += OnCheckingFinish;
    }

	// Use this for initialization
	void Start ()
    {
        contentLoader = GetComponent<ContentLoader>();        
        contentLoader.Load(NextScene, OnLoadContentFinish);

        Invoke("ShowingTimeFinish", ShowingTimeMin);

        AnalyticAPIManager.Instance.LogScreen("Splash Game");
	}

    public void ShowingTimeFinish()
    {
        isShowingTimeFinish = true;
        ActivateScene();
    }

    private void OnLoadContentFinish()
    {
        isLoadcontentFinish = true;
        ActivateScene();
    }

    private void OnCheckingFinish(bool hasNewVersion)
    {
        isCheckNewVersionFinish = true;
        this.hasNewVersion = hasNewVersion;
        ActivateScene();
    }

    private void ActivateScene()
    {
        // With a new version reported, the scene is never activated here.
        if(isLoadcontentFinish && isShowingTimeFinish && isCheckNewVersionFinish && hasNewVersion == false)
        {
            contentLoader.Activate();
        }
    }
}
