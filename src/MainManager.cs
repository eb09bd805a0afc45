/*
 * Runs a round of a stacking game. StartScene resets the cameras and flags, queues piece types and
 * spawns the first piece, and pointer events steer the held Unit until release sets GAME_PLAY.
 * Update then waits until every body in sumoContainer sleeps. A piece that left the view leads to
 * the one-time continue popup or to RESULT_WAIT; otherwise the next piece spawns and the cameras
 * scroll up. RESULT_WAIT hands height and piece count to Result once everything is at rest.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class MainManager : BaseManager<MainManager> {

    public enum State {
        GAME_WAIT,
        GAME_PLAY,
        CONTINUE_POPUP,
        RESULT_WAIT,
        RESULT
    }
    /// <summary>
    /// Update dispatches on this value; ContinuePopup also sets it through ChangeState.
    /// </summary>
    public State state;

    //コンテナ
    public GameObject sumoContainer;
    //力士作成地点
    public GameObject sumoPoint;
    //力士用台
    public GameObject stand;

    /// <summary>
    /// Piece currently under player control; the pointer handlers forward input to its Unit.
    /// </summary>
    GameObject currentSumo;

    int score;
    /// <summary>
    /// Top edge of the highest settled piece, rebuilt every frame by GetTop and used by Scroll.
    /// </summary>
    float topY;
    /// <summary>
    /// Two-slot preview queue of piece types, shown in next1 and next2.
    /// </summary>
    int[] nextSumo;

    public Text scoreText;

    public GameObject hitArea;

    public RenderTexture renderTexture;

    public GameObject rotateBtn;

    float height;

    public Camera renderTextureCamera;
    public Text heightText;
    public Text peopleText;

    public GameObject reviewBtn;
    public GameObject leaderboardBtn;
    public GameObject shareBtn;

    public GameObject gameUI;
    public GameObject titleUI;
    public GameObject resultUI;

    public GameObject continuePopupUI;
    /// <summary>
    /// Allows only one continue offer per round; set when the popup opens and cleared only in
    /// StartScene.
    /// </summary>
    bool continueOnce;

    public Image next1;
    public Image next2;

    bool continueFlag;
    /// <summary>
    /// Raised by Unit when a piece leaves the view, and acted on only after the whole stack is at
    /// rest.
    /// </summary>
    bool deadFlag;

    public void OnShareBtn () {
        StartCoroutine("Share");
    }
    /// <summary>
    /// Writes the render-texture snapshot synchronously, waits one frame, then passes the file path
    /// to the share call.
    /// </summary>
    public IEnumerator Share () {
        string mes = " #SumoTower ";
        string imagePath = Application.persistentDataPath + "/image.png";
        BaseManager<MainManager>.Instance.savePng(imagePath);
        yield return null;
        SocialConnector.SocialConnector.Share(mes, string.Empty, imagePath);
    }

    public void savePng (string path) {
        Texture2D textureResult = new Texture2D(renderTexture.width, renderTexture.height, TextureFormat.RGB24, false);

        // ReadPixels copies from the active render target, so the tower texture is made active
        // first.
        RenderTexture.active = renderTexture;

        textureResult.ReadPixels(new Rect(0, 0, renderTexture.width, renderTexture.height), 0, 0);
        textureResult.Apply();

        byte[] bytes = textureResult.EncodeToPNG();
        Destroy(textureResult);
        System.IO.File.WriteAllBytes(path, bytes);
    }

    // Use this for initialization
    void Start () {
        print("Physics2D.velocityThreshold " + Physics2D.velocityThreshold);
        // Global 2D physics settings for all pieces; each old value is printed before it is
        // replaced.
        Physics2D.velocityThreshold = 2f;

        print("Physics2D.baumgarteScale " + Physics2D.baumgarteScale);
        Physics2D.baumgarteScale = 1f;

        print("Physics2D.baumgarteTOIScale " + Physics2D.baumgarteTOIScale);
        Physics2D.baumgarteTOIScale = 1f;

        hitArea.SetActive(false);

        titleUI.SetActive(true);
        resultUI.SetActive(false);
        gameUI.SetActive(false);
        continuePopupUI.SetActive(false);
    }

    //ゲーム開始
    public void StartScene () {
        print("ゲームシーン開始");

        shareBtn.SetActive(true);
        DarkTonic.MasterAudio.MasterAudio.PlaySound("GameStart");

        hitArea.SetActive(false);
        resultUI.SetActive(false);
        gameUI.SetActive(true);
        continuePopupUI.SetActive(false);

        // Scroll raises both cameras and enlarges their size for every piece, so each round
        // restores the starting view.
        Camera.main.orthographicSize = 5;
        Camera.main.transform.position = new Vector3(0, 3.41f, -10);
        // The snapshot camera copies the main camera, so shared images frame the same view.
        renderTextureCamera.orthographicSize = Camera.main.orthographicSize;
        renderTextureCamera.transform.position = Camera.main.transform.position;
        scoreText.gameObject.SetActive(true);

        state = State.GAME_WAIT;

        continueOnce = false;

        continueFlag = false;
        deadFlag = false;

        SumoInit();

        SetHitArea();

        // Preloads ads for this round; whether the rewarded one has loaded later decides if a
        // continue can be offered.
        BaseManager<AdMob>.Instance.RequestInterstitial(false);
        BaseManager<AdMob>.Instance.RequestRectangle(false);
        BaseManager<AdMob>.Instance.RequestReward(false);
    }

    void SumoInit () {
        nextSumo = new int[2];
        // Integer Random.Range excludes its maximum, so SUMO_NUM + 1 yields types 1..SUMO_NUM
        // inclusive.
        nextSumo[0] = Random.Range(1, CommonSettings.SUMO_NUM + 1);
        nextSumo[1] = Random.Range(1, CommonSettings.SUMO_NUM + 1);

        next1.sprite = GetSumoSprite(nextSumo[0]);
        next2.sprite = GetSumoSprite(nextSumo[1]);

        CreateSumo(Random.Range(1, CommonSettings.SUMO_NUM + 1));
    }

    void CreateSumo (int type) {
        var _Unit = Resources.Load<GameObject>("Unit");
        // Viewport (0.5, 0.9) is top centre; depth 0 puts the point on the camera's plane, which
        // is why z is reset to 0 below.
        var pos = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.9f, 0));

        currentSumo = Instantiate(_Unit, pos, Quaternion.identity, sumoContainer.transform);
        var num = type.ToString().PadLeft(2, '0');
        var _obj = Instantiate(Resources.Load<GameObject>("Sumo/sum_" + num), currentSumo.transform, false);
        _obj.transform.localPosition = Vector3.zero;
        // Type 7 is padded to "sum_07". Unit rotates transform.GetChild(0), so the loaded visual
        // must be the first child.
        _obj.transform.SetAsFirstSibling();

        var _pos = currentSumo.transform.position;

        _pos.z = 0;

        currentSumo.transform.position = _pos;

        hitArea.SetActive(true);
        rotateBtn.SetActive(true);
    }

    Sprite GetSumoSprite (int num) {
        var name = num.ToString().PadLeft(2, '0');
        // Preview sprites load as "sum_NN" from the Resources root, not from the Sumo folder.
        return Resources.Load<Sprite>("sum_" + name);
    }

    public void SetDeadFlag () {
        deadFlag = true;
    }

    public void SetContinueFlag () {
        continueFlag = true;
        continueOnce = true;
    }

    /// <summary>
    /// Spawns the front of the queue, shifts the second type forward and draws a fresh one, then
    /// refreshes both previews.
    /// </summary>
    public void NextSumo () {
        deadFlag = false;
        state = State.GAME_WAIT;
        CreateSumo(nextSumo[0]);
        nextSumo[0] = nextSumo[1];
        nextSumo[1] = Random.Range(1, CommonSettings.SUMO_NUM + 1);
        next1.sprite = GetSumoSprite(nextSumo[0]);
        next2.sprite = GetSumoSprite(nextSumo[1]);
    }

    public void OnBackBtn () {
        // The round ends: a piece still falling spawns no next one, and the title takes no drop.
        state = State.GAME_WAIT;
        hitArea.SetActive(false);
        GameReset();
        gameUI.SetActive(false);
        titleUI.SetActive(true);
        BaseManager<Title>.Instance.StartScene();
    }

    public void ChangeState (State _state) {
        state = _state;
    }

    /// <summary>
    /// Only STATE3 (settled) pieces count, so held or falling pieces never raise the height; with
    /// none settled it stays 0, shown as "0.0m".
    /// </summary>
    void GetTop () {
        float top = 0;
        foreach(Transform child in sumoContainer.transform) {
            var _point = child.GetComponentInChildren<SpriteRenderer>().bounds.max;
            if(child.GetComponent<Unit>().state == Unit.State.STATE3 && _point.y > top) {
                top = _point.y;
            }
        }
        topY = top;
        height = top;
        scoreText.text = height.ToString("N1") + "m";

        heightText.text = scoreText.text;
    }

    public void OnPointerDown (BaseEventData e) {
        rotateBtn.SetActive(false);

        // Passes the press point in world units; Unit then reads the pointer itself while
        // dragging.
        currentSumo.GetComponent<Unit>().MouseDown(Camera.main.ScreenToWorldPoint(((PointerEventData)e).pressPosition));
    }
    public void OnDrag (BaseEventData e) {
        currentSumo.GetComponent<Unit>().Drag();
    }
    public void OnPointerUp (BaseEventData e) {
        state = State.GAME_PLAY;

        hitArea.SetActive(false);

        currentSumo.GetComponent<Unit>().MouseUp();
    }



    // Update is called once per frame
    void Update () {
        GetTop();

        if(state == State.GAME_WAIT) {
            //player input
        }
        else if(state == State.GAME_PLAY) {
            //check sleep
            if(AllSleepCheck()) {
                if(deadFlag) {
                    deadFlag = false;
                    // A continue needs an unused offer and a loaded rewarded ad; otherwise the
                    // round goes to RESULT_WAIT. Returning below skips spawning a next piece.
                    if(!continueOnce && BaseManager<AdMob>.Instance.IsRewardLoaded()) {
                        continueOnce = true;
                        continuePopupUI.SetActive(true);
                        state = State.CONTINUE_POPUP;
                    }
                    else {
                        state = State.RESULT_WAIT;
                    }

                    hitArea.SetActive(false);
                    gameUI.SetActive(false);
                    return;
                }

                //next sumo
                DarkTonic.MasterAudio.MasterAudio.PlaySound("OnSumo");
                NextSumo();

                //scroll
                Scroll();
            }
        }
        else if(state == State.RESULT_WAIT) {
            if(AllSleepCheck()) {
                resultUI.SetActive(true);

                // childCount counts only the pieces still in the container, since fallen ones
                // destroy themselves.
                BaseManager<Info.Galneno.Sumo.Result>.Instance.StartScene(height, sumoContainer.transform.childCount);

                state = State.RESULT;
            }
        }
        else if(state == State.CONTINUE_POPUP) {
            // Resumes only after the reward sets continueFlag; a declined or unrewarded ad moves
            // the state to RESULT_WAIT through ChangeState instead.
            if(AllSleepCheck() && continueFlag) {
                continueFlag = false;
                state = State.GAME_PLAY;
                NextSumo();

                Scroll();
            }
        }
        else if(state == State.RESULT) {
        }
    }

    /// <summary>
    /// True when every Rigidbody2D in the container is asleep, and also when the container is
    /// empty.
    /// </summary>
    bool AllSleepCheck () {
        foreach(Transform child in sumoContainer.transform) {
            if(!child.GetComponent<Rigidbody2D>().IsSleeping()) {
                return false;
            }
        }
        return true;
    }

    public void GameReset () {
        foreach(Transform child in sumoContainer.transform) {
            // Destroy takes effect at the end of the frame, so the children remain in place while
            // this loop runs.
            Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// Raises both cameras by 0.3 plus the amount the settled top exceeds the 70% height line. For
    /// example, camY 6.0 and topY 7.2 give sub = 1.5, so the main camera moves up 1.5 and its size
    /// grows by 1.5 over one second.
    /// </summary>
    public void Scroll () {
        float sub = 0.3f;
        float camY = Camera.main.ViewportToWorldPoint(new Vector3(0, 0.7f, 0)).y;
        if(camY < topY) {
            sub += topY - camY;
        }

        Camera.main.transform.DOMoveY(Camera.main.transform.position.y + sub, 1f);
        // The hit area is resized only after the zoom tween completes, so it matches the final
        // view.
        Camera.main.DOOrthoSize(Camera.main.orthographicSize + sub, 1f).OnComplete(() => SetHitArea());

        // The snapshot camera jumps straight to values computed from the main camera's current
        // position and size.
        renderTextureCamera.transform.position = new Vector3(0, Camera.main.transform.position.y + sub, -10);
        renderTextureCamera.orthographicSize = Camera.main.orthographicSize + sub;
    }

    void SetHitArea () {
        hitArea.transform.position = Camera.main.transform.position;
        var _pos = hitArea.transform.position;
        _pos.z = 0;
        hitArea.transform.position = _pos;
        // Orthographic size is half the view height, so size 5 gives a 10 × 10 box.
        hitArea.transform.GetComponent<BoxCollider2D>().size = new Vector2(Camera.main.orthographicSize * 2, Camera.main.orthographicSize * 2);
    }

    //対戦終了
    public void OnFinishBtn () {
        state = State.RESULT;

        // The held piece is removed only at the end of the frame, so it is still a child below,
        // hence childCount - 1.
        Destroy(currentSumo.gameObject);
        gameUI.SetActive(false);

        hitArea.SetActive(false);

        resultUI.SetActive(true);

        //result

        BaseManager<Info.Galneno.Sumo.Result>.Instance.StartScene(height, sumoContainer.transform.childCount - 1);
    }

    public void OnRotateBtn () {
        if(currentSumo == null) {

        }
        else {
            // Rotates the held piece by -SUMO_ROTATE degrees; with no piece, the button does
            // nothing.
            currentSumo.GetComponent<Unit>().OnRightBtn();
        }
    }

    public void OnReviewBtn () {
        Application.OpenURL("https://play.google.com/store/apps/details?id=info.galneno.sumo");
    }
}
