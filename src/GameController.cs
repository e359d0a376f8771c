using System.Collections;
using UnityEngine;

/// <summary>
/// On the object tagged "GameController": holds the no-bomb sound and shows the no-bomb notice for a
/// moment.
/// </summary>
public class GameController : MonoBehaviour {

    public AudioClip soundNoBoom;
    public GameObject noBoomNotice;
    public float noticeTime = 1f;

    public void BoomUIText()
    {
        StartCoroutine(ShowNotice());
    }

    IEnumerator ShowNotice()
    {
        noBoomNotice.SetActive(true);
        yield return new WaitForSeconds(noticeTime);
        noBoomNotice.SetActive(false);
    }
}
