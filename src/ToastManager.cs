/*
 * Shows short messages. Each CreatToast copies the toast template under this object, writes the
 * message into its Text and destroys the copy after the wait, with each toast on its own
 * coroutine.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 提示框，挂在tag为toast的物体上
/// </summary>
public class ToastManager : MonoBehaviour {

    //提示框预制体
    public GameObject toastItem;

    //显示提示2秒
    public void CreatToast(string message) {
        StartCoroutine(showToast(message));
    }

    private IEnumerator showToast(string message) {
        GameObject toast = Instantiate(toastItem, transform.position, Quaternion.identity) as GameObject;
        toast.transform.parent = transform;
        toast.GetComponent<Text>().text = message;
        yield return new WaitForSeconds(2f);
        Destroy(toast);
    }
}
