/*
 * Spawns a random pickup from the pool's Items category at this position while play is set, with a
 * random wait between MinTIme and MaxTime before each.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Ez.Pooly;
using System.Collections.Generic;
using UnityEngine;

public class ItemSpawn : MonoBehaviour
{
    [SerializeField]
    private List<Transform> Items;
    private Pooly pool;
    public bool play;

    [SerializeField]
    public ObscuredFloat MinTIme;
    [SerializeField]
    public ObscuredFloat MaxTime;

    private float cdTimerCount;

    private float cdTimer;
    // Use this for initialization
    void Start()
    {
        pool = GameObject.FindGameObjectWithTag("Pooly").GetComponent<Pooly>();
        cdTimer = Random.Range(MinTIme, MaxTime);

        // Adds every pooled prefab in the Items category to the serialized list, keeping any
        // entries set in the inspector.
        foreach (Pooly.Item i in pool.items)
        {
            if (i.category.ToString() == "Items")
            {
                Items.Add(i.prefab);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (play)
        {
            cdTimerCount += Time.deltaTime;
            // Example: with cdTimer at 2.5, the item spawns once 2.5 seconds have built up; then a
            // new wait is drawn and the count restarts at zero.
            if (cdTimerCount >= cdTimer)
            {
                cdTimer = Random.Range(MinTIme, MaxTime);
                // The integer Random.Range excludes its upper bound, so the index stays between 0
                // and Count - 1.
                Pooly.Spawn(Items[Random.Range(0, Items.Count)], transform.position, Quaternion.identity);
                cdTimerCount = 0;
            }
        }

    }

    public void Play()
    {
        play = true;
    }

    public void Dead()
    {
        play = false;
    }


}
