/*
 * Fades this object's Image to fully transparent shortly after the scene starts, then deactivates
 * the object.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class StartGameFade : MonoBehaviour
{
    private void Start()
    {
        StartCoroutine(WaitThenFade());
        
    }
    IEnumerator WaitThenFade() {
        // A 0.2 second pause comes before the 0.5 second fade begins.
        yield return new WaitForSeconds(0.2f);
        
        // An Image on the same object is needed here, and deactivation waits for the tween's
        // completion callback.
        GetComponent<Image>().DOFade(0, 0.5f).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }
    

    // Update is called once per frame
    void Update()
    {

    }
}
