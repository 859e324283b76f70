/*
 * Makes a pickup pulse in size, and on collection spawns the matching pooled effect at its spot
 * and returns the pickup to the pool.
 */
using Ez.Pooly;
using UnityEngine;
using DG.Tweening;

public class ItemController : MonoBehaviour {

    // Use this for initialization
    void Start () {
        // The tween grows to double scale and back forever; SetAutoKill(false) keeps it alive, and
        // Start runs once per instance even when the pool reuses it.
        transform.DOScale(new Vector3(2, 2, 1), 0.4f).SetLoops(-1, LoopType.Yoyo).SetRecyclable(true).SetAutoKill(false);
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    private void OnEnable()
    {
        
    }

    public void Shield()
    {
        Pooly.Spawn("ShieldFX", transform.position, Quaternion.identity);
        Pooly.Despawn(transform);
    }

    public void Star() {
        Pooly.Spawn("StarFX", transform.position, Quaternion.identity);
        Pooly.Despawn(transform);
    }

    public void Weapon()
    {
        Pooly.Spawn("WeaponFX", transform.position, Quaternion.identity);
        Pooly.Despawn(transform);
    }


}
