/*
 * Turns the ship's physics contacts into game events and messages. A meteor collision raises a Hit
 * UI event and sends Hit to both the meteor and the parent ShipController. Shield, star and weapon
 * triggers each raise their matching event and send the same message to the item. Each frame it
 * also checks Config.Health and, at zero or below, raises Dead and calls the parent's Dead.
 */
using Ez.Pooly;
using TMPro;
using UnityEngine;
using DoozyUI;
using I2.Loc;
using UnityEngine.SceneManagement;
using DG.Tweening;
using Debug = UnityEngine.Debug;
public class ShipEvents : MonoBehaviour
{
    private Config conf;
    void Start()
    {
        conf = GameObject.Find("Config").GetComponent<Config>();
    }
    // Update is called once per frame
    void Update()
    {
        // The check repeats on every frame that health stays at or below zero.
        if (conf.Health <= 0f)
        {
            UIManager.SendGameEvent("Dead");
            transform.parent.GetComponent<ShipController>().SendMessage("Dead");
        }
    }
    void OnCollisionEnter2D(Collision2D collision)
    {
        // Meteors arrive as solid collisions, while pickups below arrive as triggers, so the two
        // are handled by different callbacks.
        if (collision.gameObject.tag == "Meteor")
        {
            UIManager.SendGameEvent("Hit");
            collision.gameObject.GetComponentInChildren<MeteorController>().SendMessage("Hit");
            transform.parent.GetComponent<ShipController>().SendMessage("Hit");
        }
    }
    
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "ItemShield")
        {
            UIManager.SendGameEvent("Shield");
            collision.gameObject.SendMessage("Shield");
        }
        if (collision.gameObject.tag == "ItemStar")
        {
            UIManager.SendGameEvent("Star");
            collision.gameObject.SendMessage("Star");
        }
        if (collision.gameObject.tag == "ItemWeapon")
        {
            UIManager.SendGameEvent("Weapon");
            collision.gameObject.SendMessage("Weapon");
        }
    }
}
