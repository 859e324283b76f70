using UnityEngine;
using TMPro;

public class ShowVersion : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Shows the application version with a "v" prefix.
        GetComponent<TextMeshProUGUI>().SetText("v" + Application.version);
    }

	// Update is called once per frame
	void Update () {
		
	}
}
