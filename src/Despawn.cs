/*
 * Returns any object entering this trigger to its pool; for a collider named Sprite, its parent is
 * returned too.
 */
using UnityEngine;
using Ez.Pooly;

public class Despawn : MonoBehaviour
{
    void Start()
    {
    }
    void Update()
    {
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        Pooly.Despawn(collision.transform);
        if (collision.name == "Sprite")
        {
            Pooly.Despawn(collision.transform.parent);
        }        
    }
}
