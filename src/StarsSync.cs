/*
 * Shows Config.Stars in this text every frame. Whenever the count differs from the previous
 * frame's, it gives the text a short pop, scaling to 2 and back to 1 over 0.2 seconds each way.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;
using Debug = UnityEngine.Debug;

public class StarsSync : MonoBehaviour
{
    private TextMeshProUGUI Text;
    private Config config;
    public ObscuredInt OldS;
    public ObscuredInt NewS;
    private GameObject HudStars;
    // Start is called before the first frame update
    void Start()
    {
        config = GameObject.Find("Config").GetComponent<Config>();
        Text = gameObject.GetComponent<TextMeshProUGUI>();
        OldS = config.Stars;
        NewS = config.Stars;
        HudStars = GameObject.Find("UIE - Stars");
        Text.SetText(config.Stars.ToString());
    }

    // Update is called once per frame
    void Update()
    {
        NewS = config.Stars;
        // Both gains and spends count. A change on several consecutive frames, such as a stepwise
        // star tween, starts a new pop on each of them.
        if (OldS != NewS)
        {
            OldS = NewS;
            transform.DOScale(2f, 0.2f).OnComplete(() =>
            {
                transform.DOScale(1f, 0.2f);
            });
        }
        Text.SetText(config.Stars.ToString());
    }
}
