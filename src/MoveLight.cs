/*
 * Slides a 2D light along local X or Y to ToCoord over Duration while tweening its Intensity up
 * from 0.1 to MaxIntensity. With corutine on, MoveL restarts every tween on this transform each
 * Delay seconds; without it, the object deactivates when the move ends. All tweens are kept alive
 * and targeted at the transform, so OnEnable and OnDisable can rewind, restart and pause them
 * together.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class MoveLight : MonoBehaviour
{

    public float MaxIntensity;
    public float Duration;
    public float Delay;
    public float ToCoord = 60f;
    public bool x = true;
    public bool loop=true;
    public bool corutine=true;

	// Use this for initialization
	void Start () {
        if (x)
        {
            transform.DOLocalMoveX(ToCoord, Duration).SetTarget(this.transform).SetAutoKill(false).OnComplete(() =>
            {
                if (corutine == false)
                    gameObject.SetActive(false);
            });
        }
        else
        {
            transform.DOLocalMoveY(ToCoord, Duration).SetTarget(this.transform).SetAutoKill(false).OnComplete(() =>
            {
                if (corutine == false)
                    gameObject.SetActive(false);
            });
        }

        // Two yoyo passes of half Duration each: for Duration 4, intensity rises for 2 seconds and
        // falls back to 0.1 over the next 2.
        if (loop)
            DOTween.To(v => GetComponent<DynamicLight2D.DynamicLight>().Intensity = v, 0.1f, MaxIntensity, Duration / 2).SetTarget(this.transform).SetAutoKill(false).SetLoops(2, LoopType.Yoyo);
        else
            DOTween.To(v => GetComponent<DynamicLight2D.DynamicLight>().Intensity = v, 0.1f, MaxIntensity, Duration).SetTarget(this.transform).SetAutoKill(false);

        if (corutine == true)
            StartCoroutine(MoveL());

    }

    private void OnDisable()
    {
        transform.DOPause();
    }

    private void OnEnable()
    {
        transform.DORewind();
        transform.DORestart();
    }


    IEnumerator MoveL()
    {
        yield return new WaitForSeconds(Delay);
        transform.DORewind();
        transform.DORestart();
        // Each pass starts the next one, so the cycle repeats until the object is disabled.
        StartCoroutine(MoveL());
    }


	// Update is called once per frame
	void Update () {
		
	}
}
