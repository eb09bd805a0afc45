/*
 * Drives one stacked piece from spawn to rest. It starts as a kinematic trigger (STATE1) that
 * follows the pointer. MouseUp makes it a solid dynamic body (STATE2), and once its Rigidbody2D
 * sleeps it becomes STATE3, the only state MainManager.GetTop counts. In any state, leaving the
 * view destroys it and raises MainManager's dead flag.
 */
using UnityEngine;

public class Unit : MonoBehaviour {

    public enum State {
        STATE1,
        STATE2,
        STATE3,
    }
    public State state;

    public GameObject arrow;

    Vector2 pressPos;
    Vector2 offset;

    public void MouseDown (Vector2 _vec) {
        pressPos = (Vector2)transform.position - _vec;

        // bounds.max minus extents.x is the collider's top centre, so offset is the pivot's
        // position relative to that point.
        offset = (Vector2)transform.position - (Vector2)GetComponentInChildren<PolygonCollider2D>().bounds.max;

        offset.x += GetComponentInChildren<PolygonCollider2D>().bounds.extents.x;

        print(pressPos);

        arrow.SetActive(false);
        transform.Find("Rotation").gameObject.SetActive(false);

        transform.Find("Left").gameObject.SetActive(false);
        transform.Find("Right").gameObject.SetActive(false);

        Drag();
    }

    public void Drag () {
        Vector3 res = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        res.z = 0;

        // Keeps the collider's top centre on the pointer, then lowers the piece by 0.9 units.
        res += (Vector3)offset;
        res.y -= 0.9f;
        transform.position = res;
    }

    public void MouseUp () {
        GetComponentInChildren<PolygonCollider2D>().isTrigger = false;
        GetComponent<Rigidbody2D>().isKinematic = false;

        state = State.STATE2;
    }

    // Use this for initialization
    void Start () {
        state = State.STATE1;

        GetComponentInChildren<PolygonCollider2D>().isTrigger = true;
        // A kinematic body with a trigger collider lets the held piece hang without falling or
        // pushing the stack.
        GetComponent<Rigidbody2D>().isKinematic = true;

        GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        transform.Find("Rotation").gameObject.SetActive(false);
    }

    void OnCollisionEnter2D (Collision2D collision) {
    }

    // Update is called once per frame
    void Update () {
        if(state == State.STATE1) {

        }
        else if(state == State.STATE2) {
            //check sleep
            if(GetComponent<Rigidbody2D>().IsSleeping()) {
                state = State.STATE3;
            }
        }
        else if(state == State.STATE3) {

        }

        //もし自身機が画面外に言ったら
        if(!GetComponentInChildren<SpriteRenderer>().isVisible) {
            // isVisible is false when no camera renders the sprite, so a piece that falls or is
            // dragged out of view counts as lost.
            DarkTonic.MasterAudio.MasterAudio.PlaySound("Scream");
            Destroy(gameObject);
            BaseManager<MainManager>.Instance.SetDeadFlag();
        }
    }

    /// <summary>
    /// Turns the whole unit so that its (-0.5, 0.5) direction points from the pointer toward the
    /// piece.
    /// </summary>
    public void OnRotationDrag () {
        print("OnRotationDrag");
        //ターゲットのワールド座標
        Vector3 targetPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        targetPos.z = 0;

        //ターゲットへのベクトル
        Vector3 diff = transform.position - targetPos;

        //回転角を求める
        transform.rotation = Quaternion.FromToRotation(new Vector3(-0.5f, 0.5f, 0), diff);
    }

    public void OnLeftBtn () {
        // Only child 0, the visual that CreateSumo places first, turns; positive angles turn it
        // counter-clockwise.
        transform.GetChild(0).Rotate(0, 0, CommonSettings.SUMO_ROTATE);
    }
    public void OnRightBtn () {
        transform.GetChild(0).Rotate(0, 0, -CommonSettings.SUMO_ROTATE);
    }
}
