using System;
using UnityEngine;

namespace GARTADOR
{
    /// <summary>
    /// Takes the hits on its object and hands each to whoever set OnDamageTaken.
    /// </summary>
    public class Damagable : MonoBehaviour
    {
        public Action<float> OnDamageTaken;

        public void TakeDamage(float damage)
        {
            OnDamageTaken(damage);
        }
    }
}
