/*
 * Spawns a random prefab at a random point in a flat disc around the spawner. It either spawns
 * repeatedly on its own or in one burst on request, and self spawners speed up as the transmitter
 * level rises.
 */
using UnityEngine;

namespace GARTADOR
{
    public class Spawner : MonoBehaviour
    {
        public bool SelfSpawner;
        public int MaxSpawnCount;
        public int MinSpawnCount;
        public GameObject[] Prefabs;
        public float Radius;
        public float SpawnTimer;
        private float _lastSpawnTime;

        // Start is called before the first frame update
        void Start()
        {
            if (SelfSpawner)
            {
                Spawn();
                _lastSpawnTime = Time.time;
            }
        }

        // Update is called once per frame
        void Update()
        {
            int currentTransmitterLevel = GameManager.instance.Transmitter.GetComponent<TransmitterController>().CurrentLevel;
            // The interval shrinks with level, e.g. SpawnTimer 10 gives one spawn every 10 s at
            // level 1 and every 5 s at level 2.
            if (Time.time - _lastSpawnTime > SpawnTimer/currentTransmitterLevel && SelfSpawner)
            {
                Spawn();
                _lastSpawnTime = Time.time;
            }

        }

        public void StartMassSpawn()
        {
            // The int overload excludes its maximum, so 1 is added to let MaxSpawnCount come up.
            int enemyCount = Random.Range(MinSpawnCount, MaxSpawnCount + 1);

            for (int i=0;i<enemyCount;i++)
            {
                Spawn();
            }

        }

        public void Spawn()
        {

            int prefabIndex = Random.Range(0, Prefabs.Length);

            // A random point within Radius on the XZ plane, at the spawner's height.
            Vector2 randomPoint = Random.insideUnitCircle * Radius;
            Vector3 newSpawnPos = new Vector3(randomPoint.x, 0, randomPoint.y);

            Instantiate(Prefabs[prefabIndex], transform.position + newSpawnPos, Quaternion.identity);
        }
    }
}
