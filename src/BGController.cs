/*
 * Fades the attached Image in to 0.3 alpha one MenuDelay after each enable, and Hide fades it out
 * again.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BGController : MonoBehaviour
{
	void Start()
    {

	}

	void Update()
    {

	}
    private void OnEnable()
    {
        gameObject.GetComponent<Image>().DOFade(0.3f, 1).SetDelay(GameObject.Find("GlobalController").GetComponent<GlobalController>().MenuDelay);
        
    }

    public void Hide()
    {
        // The object is deactivated only after the one-second fade ends, so the fade stays
        // visible.
        gameObject.GetComponent<Image>().DOFade(0, 1).OnComplete(()=> {
            gameObject.SetActive(false);
        });
    }
}
