/*
 * Title screen. StartScene shows demo, rogo, playBtn and reviewBtn and hides MainManager's share
 * and leaderboard buttons. Start runs it once, and MainManager's back button and Result's return
 * button call it again. OnPlayBtn starts a round, then hides the title elements.
 */
using UnityEngine;
using UnityEngine.UI;

public class Title : BaseManager<Title> {

    public GameObject rogo;

    public Button playBtn;
    public Button howToBtn;

    public GameObject demo;

    public GameObject reviewBtn;

    public void StartScene () {
        demo.SetActive(true);
        rogo.SetActive(true);

        playBtn.gameObject.SetActive(true);
        reviewBtn.SetActive(true);

        BaseManager<MainManager>.Instance.shareBtn.SetActive(false);
        BaseManager<MainManager>.Instance.leaderboardBtn.SetActive(false);
    }

    public void OnPlayBtn () {
        BaseManager<MainManager>.Instance.StartScene();
        demo.SetActive(false);
        rogo.SetActive(false);
        playBtn.gameObject.SetActive(false);
        reviewBtn.SetActive(false);
    }

    // Use this for initialization
    void Start () {
        StartScene();
    }

    // Update is called once per frame
    void Update () {

    }
}
