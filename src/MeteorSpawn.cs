/*
 * Spawns a random meteor from the pool's Meteors category at this position while play is set, with
 * a random wait between MinTIme and MaxTime before each.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Ez.Pooly;
using System.Collections.Generic;
using UnityEngine;

public class MeteorSpawn : MonoBehaviour
{
    [SerializeField]
    private List<Transform> Meteors;
    private Pooly pool;
    public bool play;

    [SerializeField]
    public ObscuredFloat MinTIme;
    [SerializeField]
    public ObscuredFloat MaxTime;

    private float cdTimerCount;

    private float cdTimer;
	// Use this for initialization
	void Start ()
    {
        pool = GameObject.FindGameObjectWithTag("Pooly").GetComponent<Pooly>();
        cdTimer = Random.Range(MinTIme, MaxTime);

        // Adds every pooled prefab in the Meteors category to the serialized list, keeping any
        // inspector entries.
        foreach (Pooly.Item i in pool.items)
        {
            if (i.category.ToString() == "Meteors")
            {
                Meteors.Add(i.prefab);
            }
        }
       
    }
	
	// Update is called once per frame
	void Update () {
        if (play)
        {
            cdTimerCount += Time.deltaTime;
            // Example: with cdTimer at 1.2, a meteor spawns once 1.2 seconds have built up; then a
            // new wait is drawn and the count restarts.
            if (cdTimerCount >= cdTimer)
            {
                cdTimer = Random.Range(MinTIme,MaxTime);
                // The integer Random.Range excludes its upper bound, so the index stays within the
                // list.
                Pooly.Spawn(Meteors[Random.Range(0, Meteors.Count)], transform.position, Quaternion.identity);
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
