/*
 * Picks two spawners at random and has each one mass-spawn.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GARTADOR
{
    public class SpawnerController : MonoBehaviour
    {
        public List<Spawner> Spawners;

        public void StartSpawning()
        {
            int firstIndex = Random.Range(0, Spawners.Count);
            int secondIndex = firstIndex;

            // Redraws up to 30 times for a different second spawner. With a single spawner, or if
            // every draw matches, the same one mass-spawns twice.
            for(int i=0;i<30;i++)
            {
                secondIndex = Random.Range(0, Spawners.Count);

                if(firstIndex != secondIndex)
                {
                    break;
                }
            }



            Spawners[firstIndex].StartMassSpawn();
            Spawners[secondIndex].StartMassSpawn();
        }
    }
}
