/*
 * A fill bar whose capacity grows with level and whose sprite width follows the fill fraction.
 */
using UnityEngine;

namespace GARTADOR
{
    public class TransmitterLevelBar : MonoBehaviour
    {
        public float FullAmount;
        public float CurrentAmount;
        public float Percentage;
        private bool isFull;

        public bool IsFull
        {
            get { return isFull; }
        }

        public Transform SpriteParent;
        public Transform FillSprite;
        public GameObject GlowSprite;

        public void Init(int level)
        {
            // Level 1 needs 5 and level 3 needs 15.
            FullAmount = level * 5;
            CurrentAmount = 0;
            isFull = false;
        }

        public void UpdateBar(float amount)
        {
            CurrentAmount += amount;
            CurrentAmount = Mathf.Clamp(CurrentAmount, 0, FullAmount);
            Percentage = CurrentAmount / FullAmount;
            FillSprite.localScale = new Vector3(Percentage, 1, 1);

            // Counts as full above 99 percent, e.g. above 4.95 of 5; at 0.2 a press, level 1 takes
            // about 25 presses before drain.
            isFull = Percentage > 0.99f;


        }
    }
}
