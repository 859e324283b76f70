/*
 * Spins a meteor at a random speed between MinVel and MaxVel degrees per second, and spawns pooled
 * effects when it is hit or destroyed.
 */
using UnityEngine;
using Ez.Pooly;

public class MeteorController : MonoBehaviour {

    [SerializeField]
    private float MinVel;
    [SerializeField]
    private float MaxVel;
    
    [SerializeField]
    private float Speed;
	// Use this for initialization
	void Start ()
    {
        Speed = Random.Range(MinVel, MaxVel);
    }
	
	// Update is called once per frame
	void Update ()
    {
        Rotate();
	}

    private void Rotate()
    {
        transform.Rotate(0, 0, Speed * Time.deltaTime);
    }

    public void Hit()
    {
        Pooly.Spawn("ExplosionMeteor", transform.position, Quaternion.identity);
        // The parent is the object returned to the pool; WeaponHit and Dead only spawn an effect
        // and leave the meteor in place.
        Pooly.Despawn(transform.parent);

    }

    public void WeaponHit()
    {
        Pooly.Spawn("StarFX", transform.position, Quaternion.identity);

    }

    public void Dead()
    {
        Pooly.Spawn("ExplosionMeteor", transform.position, Quaternion.identity);
    }
}
