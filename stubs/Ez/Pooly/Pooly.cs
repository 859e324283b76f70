// Replacement for the Pooly asset: clones of prefab objects, reused once they are despawned.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Ez.Pooly
{
    public class Pooly : MonoBehaviour
    {
        public class Item
        {
            public string category;
            public Transform prefab;
        }

        private static Pooly instance;
        public List<Item> items = new List<Item>();
        private readonly Dictionary<Transform, List<Transform>> clones = new Dictionary<Transform, List<Transform>>();

        private void Awake()
        {
            instance = this;
        }

        public static Transform Spawn(string itemName, Vector3 position, Quaternion rotation, Transform parent = null)
        {
            return Spawn(instance.items.First(i => i.prefab.name == itemName).prefab, position, rotation, parent);
        }

        /// <summary>
        /// Reuses an inactive clone of the prefab or makes one, places it and activates it.
        /// </summary>
        public static Transform Spawn(Transform prefab, Vector3 position, Quaternion rotation, Transform parent = null)
        {
            if (!instance.clones.TryGetValue(prefab, out List<Transform> list))
                instance.clones[prefab] = list = new List<Transform>();
            Transform clone = list.FirstOrDefault(c => !c.gameObject.activeSelf);
            if (clone == null)
            {
                clone = Instantiate(prefab);
                list.Add(clone);
            }
            clone.parent = parent;
            // The rotation argument is never applied in this stub, unlike the library, which gives
            // the clone that rotation.
            clone.position = position;
            clone.gameObject.SetActive(true);
            return clone;
        }

        public static void Despawn(Transform clone)
        {
            clone.gameObject.SetActive(false);
        }

        public static void DespawnAllClonesInCategory(string category)
        {
            foreach (Item item in instance.items.Where(i => i.category == category))
            {
                if (instance.clones.TryGetValue(item.prefab, out List<Transform> list))
                    list.ForEach(Despawn);
            }
        }
    }
}
