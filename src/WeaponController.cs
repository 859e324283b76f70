using DG.Tweening;
using Ez.Pooly;
using UnityEngine;
using DoozyUI;
using CodeStage.AntiCheat.ObscuredTypes;
using Debug = UnityEngine.Debug;

public class WeaponController : MonoBehaviour
{

    public ObscuredFloat Speed;
    public ObscuredFloat starsMod;
    private ObscuredInt DestroyedAsteroids;
    
    private Config Config;
    private Services Services;
    private VoxelBusters.NativePlugins.CloudSave CloudSave;
    // Start is called before the first frame update
    void Start()
    {
        Config = GameObject.Find("Config").GetComponent<Config>();
        CloudSave =  GameObject.Find("Config").GetComponent<VoxelBusters.NativePlugins.CloudSave>();
        Services =  GameObject.Find("Config").GetComponent<Services>();
        // The count is reloaded from cloud storage on each hit so several shots in flight add to
        // the same stored total.
        DestroyedAsteroids = int.Parse(CloudSave.GetDouble("DestroyedAsteroids").ToString());
    }

    // Update is called once per frame
    void Update()
    {
        Move();
    }
    void Move()
    {
        transform.Translate(0, Speed * Time.deltaTime, 0);
    }
    // Destroy or BLOW 
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Meteor")
        {
            DestroyedAsteroids =  int.Parse(CloudSave.GetDouble("DestroyedAsteroids").ToString());
            collision.gameObject.GetComponentInChildren<MeteorController>().SendMessage("WeaponHit");
            collision.gameObject.GetComponentInChildren<MeteorController>().SendMessage("Hit");
            DestroyedAsteroids = DestroyedAsteroids + 1;
            CloudSave.SetDouble("DestroyedAsteroids", DestroyedAsteroids);
            Services.ReportLeaderboardScore("DESTROYED_ASTEROIDS", DestroyedAsteroids);
            // The star counter is tweened upward over half a second by adding each step, so overlapping
            // tweens and pickups all count, and saved only when the tween ends; 15 stars at starsMod 1,
            // 30 at starsMod 2.
            int added = 0;
            DOTween.To(() => added, x => { Config.Stars += x - added; added = x; }, Mathf.RoundToInt(15f * starsMod), 0.5f).OnComplete(() =>
            {
                Config.SaveStars();
            });
        }
    }
}
