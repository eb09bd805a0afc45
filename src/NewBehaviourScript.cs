using UnityEngine;
using DG.Tweening;

public class NewBehaviourScript : MonoBehaviour {

    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void Update () {

    }

    /// <summary>
    /// Called only when the object has a Collider; it just logs.
    /// </summary>
    void OnMouseDrag () {
        print("onMouseDrag");
    }
}
