/*
 * Has no behaviour: Start and Update are both empty.
 */
using UnityEngine;

public class InitControl : MonoBehaviour {

    void Start() {}

    void Update() {}
}
