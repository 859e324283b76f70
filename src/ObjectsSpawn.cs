using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Collects every object tagged "ItemSpawn" at start.
/// </summary>
public class ObjectsSpawn : MonoBehaviour {

    [SerializeField]
    private GameObject[] Spawners;

    


	// Use this for initialization
	void Start () {
        // Replaces any spawners assigned in the inspector.
        Spawners = GameObject.FindGameObjectsWithTag("ItemSpawn");
	}
	
	// Update is called once per frame
	void Update () {
		
	}


}
