using UnityEngine;
using Ez.Pooly;

public class ThisDespawn : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void Despawn()
    {
        // Hands this object back to the pool, for use from events.
        Pooly.Despawn(transform);
    }
}
