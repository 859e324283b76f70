using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Trigger on a lane point; sets the ship's current lane index when it passes.
/// </summary>
public class PointEvent : MonoBehaviour {

    public int Position;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Ship")
        {
            Debug.Log("Point");
            // The lane value is what GlobalController checks against 0 and 2 at the edges.
            collision.gameObject.GetComponent<ShipController>().position = Position;
        }
    }
}
